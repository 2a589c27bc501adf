/*
 * Eases the camera toward a target each physics step, switching between a far wide shot and a
 * close zoomed shot through SetZoom. Each FixedUpdate sets the x, y and z goal in camTargetPos,
 * then moves a fixed fraction of the remaining gap, so motion slows as it nears the goal.
 */
using UnityEngine;
[System.Serializable]
public class FollowCamera_beh : MonoBehaviour
{
    
    public GameObject target;
    public float moveDamping = 0.5f;
    public Vector3 camTargetPos;
    

    float defaultZ = -20;
    float zoomedZ = -8;
    float defaultFOV = 60;
    float zoomedFOV = 90;
    bool isZoomed = false;
    
    float zoomSpeed = 0.08f;
    float trackSpeed = 0.025f;

    //Use this for initialization
	public virtual void Start () 
	{
	}

	public virtual void FixedUpdate()
	{
		camTargetPos.x = target.transform.position.x;

		// When zoomed, x tracks at zoomSpeed and the field of view eases toward 90; otherwise x
		// tracks at the slower trackSpeed, the y goal is 0 and the field of view eases back to 60.
		if(isZoomed == true)
		{
        	camTargetPos.z = zoomedZ;
			camTargetPos.y = target.transform.position.y;
			
	        Vector3 v = transform.position;
	        v.x = transform.position.x + zoomSpeed * (camTargetPos.x - transform.position.x);
	        transform.position = v;
	        GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView + (zoomSpeed * (zoomedFOV - GetComponent<Camera>().fieldOfView));
		}
		else
		{
			camTargetPos.z = defaultZ;
			camTargetPos.y = 0;

            Vector3 v = transform.position;
            v.x = transform.position.x + (trackSpeed * (camTargetPos.x - transform.position.x));
            transform.position = v;
            GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView + (zoomSpeed * (defaultFOV - GetComponent<Camera>().fieldOfView));
		}
        
        Vector3 v1 = transform.position;
        v1.y = transform.position.y + zoomSpeed * (camTargetPos.y - transform.position.y);
        transform.position = v1;

        Vector3 v2 = transform.position;
        v2.z = transform.position.z + zoomSpeed * (camTargetPos.z - transform.position.z);
        transform.position = v2;
	}

	public virtual void SetZoom(bool status)
	{
		isZoomed = status;
	}
}
