/*
 * Scatters pickups over the surface of a child collider and places enemies on it according to a
 * stored difficulty level. Start picks the enemy count from PlayerPrefs and then runs the spawn
 * coroutine. The coroutine casts rays from points on a 20-unit circle back toward the centre and
 * spawns objects at the hit points, offset outward along the normal.
 */
using UnityEngine;
using System.Collections;

public class SpawnFat : MonoBehaviour
{
	public GameObject fatObject;
	public GameObject enemyObject;
	int minSpawn = 15;
	int maxSpawn = 30;
	float spawnRadius = 20;
	public bool enemyOn = true;
	int proDiff;
	int amntToSpwn;
	// Use this for initialization



	void Start ()
	{
		proDiff = PlayerPrefs.GetInt ("rrDifficultyIncrease", 0);

		// Integer Random.Range excludes its upper bound: level 1 gives 0 to 2 enemies, level 4
		// gives 2 to 4, and any level above 5 gives 4 to 6.
		switch (proDiff) {
		case 0:
			amntToSpwn = 0;
			break;
		case 1:
			amntToSpwn = Random.Range(0,3);
			break;
		case 2:
			amntToSpwn = Random.Range(1,3);
			break;
		case 3:
			amntToSpwn = Random.Range(1,4);
			break;
		case 4:
			amntToSpwn = Random.Range(2,5);
			break;
		case 5:
			amntToSpwn = Random.Range(3,6);
			break;
		default:
			amntToSpwn = Random.Range(4,7);
			break;
		}
		StartCoroutine(SpawnStuff());
	}
	
	IEnumerator SpawnStuff()
	{
		int bitsToSpawn = Random.Range(minSpawn,maxSpawn);
		Vector3 spawnVector = Quaternion.Euler(0,0,Random.Range(0,360))*transform.up*spawnRadius;
		float checkAngle = 360/bitsToSpawn;
		RaycastHit hit = new RaycastHit();
		int layerMask = 1<<8;
		Ray ray = new Ray();
		GameObject newBit = null;
		float randomScale;

		// First pass sends 20 rays at random 20–90 degree steps to scatter pickups around the
		// shape; only i = 0 meets i % 20 == 0 here, so this pass pauses once.
		for(int i = 0; i <20; i++)
		{
			ray.origin = transform.position + spawnVector;
			ray.direction = -spawnVector;
			
			if(GetComponentInChildren<Collider>().Raycast(ray,out hit,layerMask))
			{
				newBit = (GameObject)Instantiate(fatObject,hit.point+hit.normal*Random.Range(0.2f,0.5f),Quaternion.identity);
				randomScale = Random.Range(0.5f,1.2f);
				newBit.transform.localScale = new Vector3(randomScale,randomScale,1);
			}
			spawnVector = Quaternion.Euler(0,0,Random.Range(20,90))*spawnVector;
			if(i%20 == 0) { yield return new WaitForSeconds(0.05f); }
		}

		spawnVector = Quaternion.Euler(0,0,Random.Range(0,360))*transform.up*spawnRadius;
		// Second pass walks a narrow arc in 1–3 degree steps, clustering 15 to 29 pickups and
		// pausing 0.05 s every 20 rays.
		for(int i = 0; i < bitsToSpawn; i++)
		{
			ray.origin = transform.position + spawnVector;
			ray.direction = -spawnVector;
			
			if(GetComponentInChildren<Collider>().Raycast(ray,out hit,layerMask))
			{
				newBit = (GameObject)Instantiate(fatObject,hit.point+hit.normal*Random.Range(0.0f,.7f),Quaternion.identity);
				randomScale = Random.Range(0.5f,1.2f);
				newBit.transform.localScale = new Vector3(randomScale,randomScale,1);
			}
			spawnVector = Quaternion.Euler(0,0,Random.Range(1,4))*spawnVector;
			if(i%20 == 0) { yield return new WaitForSeconds(0.05f); }
		}
		
		if(enemyOn)
		{
			// Enemies stand on the surface normal. The angle advances by 360 / count in integer
			// degrees (120 for 3), and only after a hit; a count of 0 skips the loop.
			for(int i = 0; i < amntToSpwn; i++)
			{
				ray.origin = transform.position + spawnVector;
				ray.direction = -spawnVector;
				
				if(GetComponentInChildren<Collider>().Raycast(ray,out hit,layerMask))
				{
					newBit = (GameObject)Instantiate(enemyObject,hit.point+hit.normal,Quaternion.identity);
					newBit.transform.up = hit.normal;
					spawnVector = Quaternion.Euler(0,0,360/amntToSpwn)*spawnVector;
				}
			}
		}
	}
}
