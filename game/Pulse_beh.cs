using UnityEngine;

/// <summary>
/// Slides left at 15 units per second and destroys itself 80 units left of where it started.
/// </summary>
public class Pulse_beh : MonoBehaviour
{
	float startPos;
	// Use this for initialization
	void Awake () {
		startPos = transform.position.x;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = new Vector3(transform.position.x - 15*Time.deltaTime,transform.position.y,transform.position.z);
		
		if(transform.position.x < startPos-80)
			Destroy(gameObject);
	}
}
