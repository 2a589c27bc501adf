/*
 * Places the object at the left or right screen edge once at start: aspect times orthoCamHeight
 * gives the half-width, e.g. 16:9 with 5 gives 8.89, and offset moves it inward.
 */
using UnityEngine;

public class InputGUI_align : MonoBehaviour
{
	public float offset;
	public enum Alignment {LEFT, RIGHT} ;
	public Alignment alignment;

	public float orthoCamHeight = 5f;

	// Use this for initialization
	void Start ()
	{
		float cameraAspect = (float)Screen.width / (float)Screen.height; 
		if(alignment == Alignment.LEFT)
		{
			transform.position = new Vector3(-cameraAspect * orthoCamHeight + offset, transform.position.y, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(cameraAspect * orthoCamHeight - offset, transform.position.y, transform.position.z);
		}
	}
}
