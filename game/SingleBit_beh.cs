/*
 * Homes a pickup onto the player by adding an impulse toward it every frame, easing speed back
 * once it exceeds 15. It destroys itself on entering a Player-tagged collider.
 */
using UnityEngine;

public class SingleBit_beh : MonoBehaviour {
	GameObject playerRef;
	float seekSpeed = 1;
	float seekSpeedCap = 15;
	// Use this for initialization
	void Start () {
		playerRef = GameObject.Find("Player");
		// The collider stays off for 0.5 s after spawn, so no trigger fires as it appears.
		GetComponent<Collider>().enabled = false;
		Invoke("EnableCollider",0.5f);
	}
	
	void EnableCollider()
	{
		GetComponent<Collider>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 moveVector = playerRef.transform.position - transform.position;
		GetComponent<Rigidbody>().AddForce(seekSpeed*moveVector.normalized,ForceMode.Impulse);
		if(GetComponent<Rigidbody>().velocity.magnitude > seekSpeedCap)
			GetComponent<Rigidbody>().velocity -= GetComponent<Rigidbody>().velocity.normalized*(seekSpeedCap-seekSpeed)*0.5f*Time.deltaTime; 
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Destroy(gameObject);
		}
	}
}
