// Stand-in for the Unity engine: the scene and the frame loop, which the host drives. Not a Unity API:
// the host registers scenes, makes prefabs, steps frames, delivers taps, touches, axes and typing,
// and reads what the GUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where log lines, opened addresses, sounds, scene loads and quit are printed.</summary>
		public static TextWriter Out = Console.Out;
		public static float step = 0.02f;
		public static bool quit;
		public static int loadedLevel;
		/// <summary>What the GUI drew in the last frame.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();

		internal static double time;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static List<Vector2> taps = new List<Vector2>();
		static List<Vector2> queuedTaps = new List<Vector2>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<Component> toAwake = new List<Component>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int? pendingLevel;
		static bool building;

		internal class Timer
		{
			public MonoBehaviour owner;
			public double due;
			public string invoke;
			public IEnumerator routine;
		}

		/// <summary>The scene's active objects.</summary>
		public static List<GameObject> Scene() => objects.FindAll(o => o.activeInHierarchy);

		public static void RegisterScene(int index, Action build) => scenes[index] = build;

		/// <summary>Builds the scene at once, as the player's start does, with no input held.</summary>
		public static void Start(int index)
		{
			quit = false;
			Input.touches.Clear();
			Input.axes.Clear();
			queuedTaps.Clear();
			Load(index);
		}

		/// <summary>Takes an object, with its children, out of the scene: it is not found or updated, only copied.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.inScene = false;
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
			{
				Prefab(child.gameObject);
			}
			return g;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step) && !quit; i++)
			{
				Frame();
			}
		}

		/// <summary>A tap at a point of the screen, from its top left, for the next frame's GUI.</summary>
		public static void Tap(Vector2 point) => queuedTaps.Add(point);
		public static void Axis(string name, float value) => Input.axes[name] = value;
		/// <summary>The open on-screen keyboard's text, as the player edits it.</summary>
		public static void Type(string text)
		{
			if (TouchScreenKeyboard.open != null)
			{
				TouchScreenKeyboard.open.text = text;
			}
		}

		/// <summary>Puts a finger down, or moves it, at a pixel from the bottom left.</summary>
		public static void Touch(int finger, Vector2 position)
		{
			int i = Input.touches.FindIndex(t => t.fingerId == finger);
			Touch touch = new Touch { fingerId = finger, position = position, phase = i < 0 ? TouchPhase.Began : TouchPhase.Moved };
			if (i < 0)
			{
				Input.touches.Add(touch);
			}
			else
			{
				Input.touches[i] = touch;
			}
		}

		public static void Lift(int finger)
		{
			int i = Input.touches.FindIndex(t => t.fingerId == finger);
			if (i >= 0)
			{
				Input.touches[i] = new Touch { fingerId = finger, position = Input.touches[i].position, phase = TouchPhase.Ended };
			}
		}

		public static void Frame()
		{
			time += step;
			taps = queuedTaps;
			queuedTaps = new List<Vector2>();
			Starts();
			Each("FixedUpdate");
			Physics.Step(step);
			Each("Update");
			foreach (Timer t in timers.ToArray())
			{
				if (t.due <= time + 1e-4 && timers.Remove(t) && !t.owner.destroyed)
				{
					if (t.invoke != null)
					{
						Call(t.owner, t.invoke);
					}
					else
					{
						Resume(t);
					}
				}
			}
			drawn.Clear();
			Each("OnGUI");
			foreach (Object o in destroying.ToArray())
			{
				Remove(o);
			}
			destroying.Clear();
			for (int i = Input.touches.Count - 1; i >= 0; i--)
			{
				Touch t = Input.touches[i];
				if (t.phase == TouchPhase.Ended)
				{
					Input.touches.RemoveAt(i);
				}
				else
				{
					t.phase = TouchPhase.Stationary;
					Input.touches[i] = t;
				}
			}
			if (pendingLevel is int level)
			{
				Load(level);
			}
		}

		internal static void LoadLevel(int index) => pendingLevel = index;

		static void Load(int index)
		{
			pendingLevel = null;
			foreach (GameObject o in objects.ToArray())
			{
				Remove(o);
			}
			destroying.Clear();
			timers.Clear();
			Physics.touching.Clear();
			TouchScreenKeyboard.open = null;
			loadedLevel = index;
			Out.WriteLine("scene " + index + " loaded");
			building = true;
			scenes[index]();
			building = false;
			foreach (Component c in toAwake.ToArray())
			{
				if (c.gameObject.inScene && !c.destroyed)
				{
					Call(c, "Awake");
				}
			}
			toAwake.Clear();
		}

		/// <summary>Awake: at once during play, once the whole scene exists while it is built; never on a prefab.</summary>
		internal static void Added(Component c)
		{
			if (building)
			{
				toAwake.Add(c);
			}
			else if (c.gameObject.inScene)
			{
				Call(c, "Awake");
			}
		}

		static void Remove(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				g.transform.parent = null;
				Gone(g);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
			}
		}

		static void Gone(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components)
			{
				c.destroyed = true;
			}
			foreach (Transform child in g.transform.children)
			{
				Gone(child.gameObject);
			}
		}

		internal static IEnumerable<Behaviour> Behaviours()
		{
			foreach (GameObject o in objects.ToArray())
			{
				if (o.activeInHierarchy && !o.destroyed)
				{
					foreach (Component c in o.components.ToArray())
					{
						if (c is Behaviour b && b.enabled && !b.destroyed)
						{
							yield return b;
						}
					}
				}
			}
		}

		static void Starts()
		{
			foreach (Behaviour b in Behaviours())
			{
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Behaviours())
			{
				if (b.started)
				{
					GUI.Reset();
					Call(b, message);
				}
			}
		}

		internal static void Resume(Timer t)
		{
			if (t.routine.MoveNext())
			{
				// A null yield resumes next frame.
				t.due = time + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 1e-3);
				timers.Add(t);
			}
		}

		/// <summary>Sends a message by name, at any access level, as Unity does.</summary>
		internal static object Call(object target, string name, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(Object); t = t.BaseType)
				{
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && m.GetParameters().Length == args.Length);
				}
				methods[(type, name)] = method;
			}
			try
			{
				return method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	/// <summary>A box or button that the GUI drew, on the screen.</summary>
	public class Drawn
	{
		public Rect rect;
		public string text;
		public string texture;
		public Color color;
		public bool button;
		public override string ToString() => (button ? "button " : "box ") + rect + " " + (texture ?? "\"" + text?.Replace("\n", "\\n") + "\"") + " " + color;
	}
}
