/*
 * Builds an endless chain of random, rotated, slightly shrunk platforms ahead of this object,
 * sometimes with an enemy beside one. Start places the first platform 5 units right of
 * startTrigger, and Update chains each new one from lastPlatform.
 */
using UnityEngine;

[System.Serializable] public class Platforms : MonoBehaviour {
	public GameObject[] platform;
	public GameObject[] enemy;
	public GameObject startTrigger;
	GameObject lastPlatform;
	GameObject lastEnemy;
	float platScale;
	float platformYVariance = 5;

	public virtual void Start () {
		lastPlatform = (GameObject)Instantiate(
		platform[Random.Range(0, platform.Length)], startTrigger.transform.position + 
		new Vector3(5, 0, 0), Quaternion.identity);
	}

	public virtual void Update () {
		// Adds at most one platform per frame while the newest is less than 75 units ahead.
		if(lastPlatform.transform.position.x < transform.position.x +75) {
			// Platforms at or above y 0 step down by up to platformYVariance and lower ones step
			// up, keeping heights near zero; the integer gap runs 14 to 21, since integer
			// Random.Range excludes its max.
			if (lastPlatform.transform.position.y >= 0)
				lastPlatform = (GameObject)Instantiate(
					platform[Random.Range(0, platform.Length)],
					lastPlatform.transform.position + new Vector3(Random.Range(14, 22), Random.Range(-platformYVariance, 0f), 0),
					Quaternion.identity);
			else
				lastPlatform = (GameObject)Instantiate(
					platform[Random.Range(0, platform.Length)],
					lastPlatform.transform.position + new Vector3(Random.Range(14, 22), Random.Range(platformYVariance, 0f), 0),
					Quaternion.identity);
				
				
			// One factor scales both width and height, keeping proportions at 80–100% of the
			// current scale.
			platScale = Random.Range(0.8f, 1f);
				
			lastPlatform.transform.Rotate(0, 0, Random.Range(0, 360));
				
			//Width
			float widths = lastPlatform.transform.localScale.x * platScale;
			Vector3 scaleWidth = lastPlatform.transform.localScale;
			scaleWidth.x = widths;
			lastPlatform.transform.localScale = scaleWidth;
				
			//Height
			float heights = lastPlatform.transform.localScale.y * platScale;
			Vector3 scaleHeight = lastPlatform.transform.localScale;
			scaleHeight.y = heights;
			lastPlatform.transform.localScale = scaleHeight;
				
				
			//Spawn some enemies!
			if (Random.Range(0, 8) == 0) {
				// Integer Random.Range(0, 8) gives a one-in-eight chance per platform; negating
				// the whole localScale mirrors all three axes.
				lastEnemy = (GameObject)Instantiate(enemy[Random.Range(0, enemy.Length)],
				lastPlatform.transform.position + new Vector3(Random.Range(7, 11), Random.Range(-3, 3), 0),
				Quaternion.identity);
					
				//Flip his body
				if(Random.Range(0, 2) != 0)
		   			lastEnemy.transform.localScale = lastEnemy.transform.localScale * -1;
			}
		} 
	}
}
