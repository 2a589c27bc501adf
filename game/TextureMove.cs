using UnityEngine;

public class TextureMove : MonoBehaviour
{
	public Vector2 moveVector;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Accessing material creates a per-renderer instance, so scrolling does not affect other
		// objects sharing it.
		GetComponent<Renderer>().material.mainTextureOffset = GetComponent<Renderer>().material.mainTextureOffset + moveVector*Time.deltaTime;
	}
}
