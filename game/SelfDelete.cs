/*
 * Destroys this object once it lies more than deleteDistance units behind the main camera on x,
 * but only while the player's Lives reports a true health status.
 */
using UnityEngine;

public class SelfDelete : MonoBehaviour {
	
	public int deleteDistance;
	GameObject mainCam;
	private Lives playerLivesScript;
	private bool deleteActive = false;

	// Use this for initialization
	void Awake () {
		mainCam = GameObject.Find("Main Camera");
		playerLivesScript = GameObject.Find("Player").GetComponent("Lives") as Lives;
	}

	void Start () {
	}
	
	
	void Update ()
	{
		if(deleteActive) {
			if(transform.position.x < mainCam.transform.position.x - deleteDistance)
			{
				Destroy(gameObject);
			}
		}
		// The status is read after the check, so each frame acts on the previous frame's value.
		deleteActive = playerLivesScript.GetHealthStatus ();
	}
}
