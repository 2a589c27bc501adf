/*
 * Gives the object a random look at start, with a spin, an optional mirror and a small depth
 * offset. When the Player enters its trigger, it plays the FatFade animation on a child and turns
 * off its collider.
 */
using UnityEngine;
[System.Serializable]
public class Fat_beh : MonoBehaviour
{
	public GameObject singleBitObject;
	private int bitsToSpawn = 3;
    //Use this for initialization
    public virtual void Start()
    {
	    transform.Rotate(0, 0, Random.Range(0, 360));
	    if(Random.Range(0,2) != 0)
	    {
        Vector3 v = transform.localScale;
        v.x = transform.localScale.x * -1;
        transform.localScale = v;
	    }
        Vector3 v1 = transform.position;
        v1.z = Random.Range(-0.5f, 0.5f);
        transform.position = v1;
    }

    //Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Animation a = GetComponentInChildren<Animation>();
            a.Play("FatFade");
            // Turning off the collider stops further trigger hits while the fade plays.
            GetComponent<Collider>().enabled = false;
        }
    }
    public virtual void DestroySelf()
    {
        Object.Destroy(this);
    }
}
