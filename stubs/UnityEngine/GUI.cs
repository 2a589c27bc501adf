// Stand-in for the Unity engine: immediate-mode GUI, screen and input. Each box and button is recorded
// for the host; a button is pressed by a tap that the host delivered for the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		/// <summary>An unknown name gives a plain style.</summary>
		public GUIStyle GetStyle(string styleName) => Array.Find(customStyles, s => s.name == styleName) ?? new GUIStyle { name = styleName };
	}

	public static class GUI
	{
		static GUISkin current;
		static readonly GUISkin plain = new GUISkin();
		/// <summary>Null means the default skin.</summary>
		public static GUISkin skin { get => current ?? plain; set => current = value; }
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		/// <summary>Each OnGUI begins with the default state.</summary>
		internal static void Reset()
		{
			current = null;
			matrix = Matrix4x4.identity;
			color = Color.white;
		}

		/// <summary>
		/// The style argument is ignored here, so every box and button is recorded the same way,
		/// while Unity draws each with the given style.
		/// </summary>
		public static void Box(Rect position, string text, GUIStyle style = null) => Draw(position, text, null, false);
		public static void Box(Rect position, Texture image, GUIStyle style = null) => Draw(position, null, image, false);
		public static bool Button(Rect position, string text, GUIStyle style = null) => Draw(position, text, null, true);
		public static bool Button(Rect position, Texture image, GUIStyle style = null) => Draw(position, null, image, true);

		static bool Draw(Rect position, string text, Texture image, bool button)
		{
			Vector3 min = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0)), max = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			Rect onScreen = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
			Engine.drawn.Add(new Drawn { rect = onScreen, text = text, texture = image?.name, color = color, button = button });
			int tap = button ? Engine.taps.FindIndex(onScreen.Contains) : -1;
			if (tap >= 0)
			{
				Engine.taps.RemoveAt(tap);
			}
			return tap >= 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1920 by 1080 in this stub, while Unity reports the real
		/// window size.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public int fingerId;
		/// <summary>In pixels from the bottom left.</summary>
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<Touch> touches = new List<Touch>();
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		public string text;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default) => open = new TouchScreenKeyboard { text = text };
	}
}
