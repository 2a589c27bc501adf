using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Touch controls: the left half of the screen is a virtual stick, the right half the jump button.
/// A finger belongs to the half where it first touched.
/// </summary>
public static class TouchInput
{
	// Where each finger first touched, by fingerId.
	static Dictionary<int, Vector2> touchStart = new Dictionary<int, Vector2>();

	public static bool IsTouching(string side)
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Side(Input.GetTouch(i)) == side)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The finger's offset from where it first touched, over the stick icon's radius on the screen
	/// (0.3 of its height), capped at length 1; zero with no finger on that half.
	/// </summary>
	public static Vector2 GetStick(string side)
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if(Side(touch) == side)
			{
				Vector2 stick = (touch.position - touchStart[touch.fingerId]) / (0.3f * Screen.height);
				if(stick.magnitude > 1)
					stick.Normalize();
				return stick;
			}
		}
		return Vector2.zero;
	}

	// A lifted finger is on neither half.
	static string Side(Touch touch)
	{
		if(touch.phase == TouchPhase.Began || !touchStart.ContainsKey(touch.fingerId))
			touchStart[touch.fingerId] = touch.position;
		if(touch.phase == TouchPhase.Ended)
			return "";
		return touchStart[touch.fingerId].x < Screen.width / 2f ? "Left" : "Right";
	}
}
