/*
 * Moves the object forward along its local up axis at moveSpeed while it turns about Z. Each frame
 * CheckRotationStuff casts a fan of rays against layer 8 only. Any hit pushes angular velocity one
 * way and no hit pushes it the other. Update then clamps it to ±maxAngularVelocity before
 * rotating.
 */
using UnityEngine;

public class Jellyfish : MonoBehaviour
{
	public float rockOffset = 3f;
	public int rays = 3;
	
	public float moveSpeed = 1f;
	
	public float rotateAcceleration = 90f;//degrees per second squared
		public float maxAngularVelocity = 90f;//degrees per second
	
	private float angularVelocity = 90f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		CheckRotationStuff();
		
		angularVelocity = Mathf.Clamp(angularVelocity, -maxAngularVelocity, maxAngularVelocity);
		transform.Rotate(new Vector3(0f, 0f, angularVelocity* Time.deltaTime));
		transform.position += transform.up * moveSpeed * Time.deltaTime;
	}
	
	private void CheckRotationStuff()
	{
		Vector3 tempVec = transform.up;
		RaycastHit hit;
		// With rays = 3 the step is 30 degrees over rays + 1 casts, at 0, 30, 60 and 90 degrees
		// from up.
		float offset = 90f/ rays;
		int layerMask = 1 << 8;
		bool foundAHit = false;
		for(int i = 0; i <= rays; i++)
		{
			if(Physics.Raycast(transform.position, tempVec, out hit, rockOffset, layerMask))
			{
				Debug.DrawRay(transform.position, tempVec * rockOffset, Color.green);
				foundAHit = true;
			}
			else
			{
				Debug.DrawRay(transform.position, tempVec * rockOffset, Color.red);
			}
			tempVec = Quaternion.Euler(0f, 0f, offset) * tempVec;
		}
		
		if(foundAHit)
		{
			angularVelocity -= rotateAcceleration * Time.deltaTime;
		}
		else
		{
			angularVelocity += rotateAcceleration * Time.deltaTime;
		}
	}
}
