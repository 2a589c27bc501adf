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
        // Each enabled axis copies the target's world position exactly each frame; disabled axes
        // keep their own value.
        if (followX)
        {
        	float x;
            Vector3 v = transform.position;
            x = targetObject.transform.position.x;
            v.x = x;
            transform.position = v;

        }

        if (followY)
        {
            float y;
            Vector3 v = transform.position;
            y = targetObject.transform.position.y;
            v.y = y;
            transform.position = v;
        }
        if (followZ)
        {
            float z;
            Vector3 v = transform.position;
            z = targetObject.transform.position.z;
            v.z = z;
            transform.position = v;
        }
    }
}
