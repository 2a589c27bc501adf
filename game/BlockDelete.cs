/*
 * Destroys its own game object once it falls more than 45 units behind the Main Camera on the x
 * axis.
 */
using UnityEngine;
[System.Serializable]
public class BlockDelete : MonoBehaviour
{
    GameObject mainCam;

    public virtual void Awake()
    {
        mainCam = GameObject.Find("Main Camera");
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (transform.position.x < (mainCam.transform.position.x - 45))
        {
            Destroy(gameObject);
        }
    }    
}
