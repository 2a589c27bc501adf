/*
 * Waits three seconds after start, then loads the scene at build index levelIndex.
 */
using UnityEngine;
using System.Collections;

public class Splash_Screen_Beh : MonoBehaviour
{

	public int levelIndex;
	
	void Start()
	{
		StartCoroutine("LoadNext");
	}
	private IEnumerator LoadNext()
	{
		yield return new WaitForSeconds(3f);
		Application.LoadLevel(levelIndex);
	}
}
