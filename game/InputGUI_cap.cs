using UnityEngine;

public class InputGUI_cap : MonoBehaviour
{
	public float baseRadius = 3f;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves the stick cap by the left stick value scaled to the base radius; a stick magnitude
		// of 1 reaches the rim.
		transform.localPosition = TouchInput.GetStick("Left") * baseRadius;
	}
}
