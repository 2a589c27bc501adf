/*
 * Copies chosen axes of the target's position onto this object every frame and leaves axes whose
 * flag is false untouched. With only followX set, the object slides along x with the target but
 * keeps its own y and z.
 */
using UnityEngine;
[System.Serializable]
public class FollowPosition : MonoBehaviour
{
    public GameObject targetObject;
    public bool followX;
    public bool followY;
    public bool followZ;

    //Use this for initialization
    public virtual void Start()
    {
    }

    //Update is called once per frame
    public virtual void Update()
    {
        if (followX)
        {
            Vector3 v = transform.position;
            v.x = targetObject.transform.position.x;
            transform.position = v;

        }

        if (followY)
        {
            Vector3 v = transform.position;
            v.y = targetObject.transform.position.y;
            transform.position = v;
        }
        if (followZ)
        {
            Vector3 v = transform.position;
            v.z = targetObject.transform.position.z;
            transform.position = v;
        }
    }
}
