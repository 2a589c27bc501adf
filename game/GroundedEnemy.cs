/*
 * Rolls the object along the ground surface beneath it, following slopes. A hidden position and up
 * vector advance sideways each frame. Three downward raycasts then find the ground, average its
 * normals and snap the hidden position to groundedHeight above the hit. The visible transform
 * eases a quarter of the way toward that point and spins in proportion to the distance moved.
 */
using UnityEngine;
[System.Serializable]
public class GroundedEnemy : MonoBehaviour
{
    float groundPushAmount = 3.0f; // amount to push toward ground
    float groundedHeight = 0.6f; // distance above ground to stay positioned
    float rotateSpeed = 40.0f; // amount to rotate while moving
    
    private Vector3 actualUp = new Vector3(0, 1, 0);
    private Vector3 actualPosition = new Vector3(0, 0, 0);

    private bool clockwise; // whether to roll clockwise or counter-clockwise

    //Use this for initialization
    public virtual void Start()
    {
        actualPosition = transform.position;
        actualUp = transform.up;
        // A coin flip picks the rolling direction, and for clockwise the sign of rotateSpeed is
        // flipped as well.
        clockwise = Random.value < 0.5f;
        if (clockwise)
            rotateSpeed = -rotateSpeed;
    }

    //Update is called once per frame
    public virtual void Update()
    {
        Vector3 v2 = transform.position;
        v2.z = 0.0f;
        transform.position = v2;
        Vector3 lastActualPosition = actualPosition;
        Vector3 right = Quaternion.Euler(0, 0, -90) * actualUp;
        Debug.DrawRay(actualPosition, right, Color.red);
        if (clockwise)
            actualPosition += right.normalized * groundPushAmount * Time.deltaTime;
        else
            actualPosition += -right.normalized * groundPushAmount * Time.deltaTime;

        RaycastHit hit = new RaycastHit();
        int layerMask = 256;
        Vector3 averageNormal = new Vector3();
        int normalCount = 0;
        // This is the fallback contact point if the centre ray misses. Only the centre ray updates
        // it, while the side rays, 0.15 units to either side, only add normals.
        Vector3 collidePos = actualPosition - (groundedHeight * actualUp);
        if (Physics.Raycast(actualPosition - 1 * right * 0.15f, -actualUp, out hit, groundedHeight * 2, layerMask))
        {
            averageNormal += hit.normal;
            normalCount++;
        }
        if(Physics.Raycast(actualPosition, -actualUp, out hit, groundedHeight * 2, layerMask))
        {
            collidePos = hit.point;
            averageNormal += hit.normal;
            normalCount++;
        }
	    if (Physics.Raycast(actualPosition + right * 0.15f, -actualUp, out hit, groundedHeight * 2, layerMask))
        {
            averageNormal += hit.normal;
            normalCount++;
        }


        // check for slopes
        if (normalCount > 0)
        {
            averageNormal /= normalCount;

            // align to terrain normal
            actualUp = averageNormal;
            actualPosition = collidePos + averageNormal * groundedHeight;

            // If no ray hits, the hidden position still advances, but the visible transform does
            // not follow that frame.
            transform.position = transform.position + 0.25f * (actualPosition - transform.position);

            Vector3 relativePosition = actualPosition - lastActualPosition;
            transform.Rotate(new Vector3(0, 0, relativePosition.magnitude * rotateSpeed));
        }
    }
}
