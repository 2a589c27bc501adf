/*
 * Keeps a floor strip growing ahead of this object by placing randomly chosen blocks end to end.
 */
using UnityEngine;

public class SpawnTopBot : MonoBehaviour
{
	public GameObject[] block;
	GameObject lastBlockBot;
	// Use this for initialization
	void Start ()
	{
		lastBlockBot = (GameObject)Instantiate(block[Random.Range(0,block.Length)],transform.position-new Vector3(28,11,-20),Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Whenever the newest block is less than 25 units ahead on x, one new block goes 17.929
		// units to its right, at most one per frame.
		if(lastBlockBot.transform.position.x < transform.position.x + 25)
			lastBlockBot = (GameObject)Instantiate(block[Random.Range(0,block.Length)],lastBlockBot.transform.position + new Vector3(17.929f,0,0),Quaternion.identity);
	}
}
