/*
 * When a WaveStart trigger is entered, it turns that trigger off, activates the linked
 * BlockingWall and starts a repeating spawn of the wave prefab 40 units ahead every 10 to 14
 * seconds.
 */
using UnityEngine;
[System.Serializable]
public class HeartPulse : MonoBehaviour
{
    public GameObject wave;
	public GameObject bWallRef;
	public BlockingWall bWallScript;
	
	public virtual void Start()
	{
        bWallScript = bWallRef.GetComponent("BlockingWall") as BlockingWall;
	}
    public virtual void OnTriggerEnter(Collider other)
    {
    	if(other.GetComponent<Collider>().tag == "WaveStart")
    	{
			other.GetComponent<Collider>().enabled = false;
			bWallScript.MakeActive();
    		Invoke("Wave", Random.Range(10, 15));
    	}
    }

    public virtual void Wave()
    {
        Object.Instantiate(wave, transform.position + new Vector3(40, 0, 0), Quaternion.identity);
        Invoke("Wave", Random.Range(10, 15));
    }

}
