/*
 * Spawns a chain of randomly chosen, rotated and scaled platforms ahead of this object. Start
 * places the first one. Each Update adds one more, 14 to 21 units further along x, whenever the
 * newest is less than 50 units ahead, so the chain keeps pace as this object moves. Only the
 * newest platform is tracked.
 */
using UnityEngine;
[System.Serializable]
public class Platelets : MonoBehaviour
{
    public GameObject[] platform;
    GameObject lastPlatform;
    float platScale;
    float randomNear = 8;
    float randomFar = 20;

    //Use this for initialization
    public virtual void Start()
    {

        // Subtracting the vector places the first platform 15 units back on x and at a z offset of
        // 28 to 40 from this object.
        lastPlatform = (GameObject)Object.Instantiate(platform[Random.Range(0, platform.Length)], transform.position - new Vector3(15, 0, -20 - Random.Range(randomNear, randomFar)), Quaternion.identity);
        lastPlatform.transform.Rotate(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
    }

    //Update is called once per frame
    public virtual void Update()
    {
        if (lastPlatform.transform.position.x < (transform.position.x + 50))
        {
            // A platform at or above y=0 sends the next one 1 to 6 units lower.
            if (lastPlatform.transform.position.y >= 0)
            {
                lastPlatform = (GameObject)Object.Instantiate(platform[Random.Range(0, platform.Length)], lastPlatform.transform.position + new Vector3(Random.Range(14, 22), Random.Range(-6, 0), 0), Quaternion.identity);
                Vector3 v = lastPlatform.transform.position;
                // Depth is set to an absolute value from 8 to 20, not relative to the previous
                // platform.
                v.z = Random.Range(randomNear, randomFar);
                lastPlatform.transform.position = v;
				lastPlatform.transform.Rotate(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
                // One factor scales all three axes, so the shape is kept; 0.5 turns a prefab of
                // scale (2,2,2) into (1,1,1).
                platScale = Random.Range(0.5f, 1);
                
                Vector3 v2 = lastPlatform.transform.localScale;
                v2.x = lastPlatform.transform.localScale.x * platScale;
                lastPlatform.transform.localScale = v2;
                
                Vector3 v3 = lastPlatform.transform.localScale;
                v3.y = lastPlatform.transform.localScale.y * platScale;
                lastPlatform.transform.localScale = v3;
	            
                Vector3 v4 = lastPlatform.transform.localScale;
                v4.z = lastPlatform.transform.localScale.z * platScale;
                lastPlatform.transform.localScale = v4;
            }
            else
            {
                lastPlatform = (GameObject)Object.Instantiate(platform[Random.Range(0, platform.Length)], lastPlatform.transform.position + new Vector3(Random.Range(14, 22), Random.Range(6, 0), 0), Quaternion.identity);
                Vector3 v = lastPlatform.transform.position;
                v.z = Random.Range(randomNear, randomFar);
                lastPlatform.transform.position = v;
                // Platforms below zero get a narrower size range, 0.8 to 1, and spin only about z.
                platScale = Random.Range(0.8f, 1);
                lastPlatform.transform.Rotate(0, 0, Random.Range(0, 360));
                
                Vector3 v2 = lastPlatform.transform.localScale;
                v2.x = lastPlatform.transform.localScale.x * platScale;
                lastPlatform.transform.localScale = v2;
                
                Vector3 v3 = lastPlatform.transform.localScale;
                v3.y = lastPlatform.transform.localScale.y * platScale;
                lastPlatform.transform.localScale = v3;
	            
                Vector3 v4 = lastPlatform.transform.localScale;
                v4.z = lastPlatform.transform.localScale.z * platScale;
                lastPlatform.transform.localScale = v4;
            }
        }
    }
}
