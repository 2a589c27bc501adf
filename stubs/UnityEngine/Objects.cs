// Stand-in for the Unity engine: objects, components, behaviours and the copy that Instantiate makes.
// Only what the game's scripts and the example call; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) => o is null || o.destroyed;
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || b is null) && Dead(a) && Dead(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals compares references only, so a destroyed object is not Equals(null) here; Unity's
		/// Equals treats it as null, as its == does.
		/// </summary>
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Takes effect at the end of the frame; a GameObject goes with its children.</summary>
		public static void Destroy(Object obj) => Engine.destroying.Add(obj);

		/// <summary>
		/// Only a GameObject can be copied here, any other Object failing the cast; Unity's
		/// Instantiate also copies a component together with its object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Serializer.Instantiate((GameObject)original, position, rotation);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		bool active = true;
		internal bool inScene = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T));
			component.gameObject = this;
			components.Add(component);
			Serializer.Fill(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

		/// <summary>
		/// This object and its children are searched whether active or not; Unity's
		/// GetComponentInChildren skips inactive ones by default.
		/// </summary>
		public Component GetComponentInChildren(Type type)
		{
			Component found = GetComponent(type);
			foreach (Transform child in transform.children)
			{
				if (found != null)
				{
					break;
				}
				found = child.gameObject.GetComponentInChildren(type);
			}
			return found;
		}

		public void SendMessage(string methodName, params object[] args)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Engine.Call(c, methodName, args);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Timer { owner = this, routine = routine });
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { owner = this, due = Engine.time + time, invoke = methodName });
		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>What Unity's serializer does when a component is added or an object copied.</summary>
	static class Serializer
	{
		/// <summary>
		/// Only public fields are filled and copied; Unity's serializer also copies private fields
		/// marked SerializeField.
		/// </summary>
		const BindingFlags Fields = BindingFlags.Public | BindingFlags.Instance;
		static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

		// A [Serializable] class of the game's own: the serializer makes and copies its instances.
		static bool Serialized(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)
			&& !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

		/// <summary>Every slot of a public array of a [Serializable] class holds an instance, its strings "".</summary>
		internal static void Fill(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(Fields))
			{
				if (f.GetValue(c) is Array a && Serialized(a.GetType().GetElementType()))
				{
					for (int i = 0; i < a.Length; i++)
					{
						if (a.GetValue(i) == null)
						{
							object item = Activator.CreateInstance(a.GetType().GetElementType());
							foreach (FieldInfo s in item.GetType().GetFields(Fields))
							{
								if (s.FieldType == typeof(string))
								{
									s.SetValue(item, "");
								}
							}
							a.SetValue(item, i);
						}
					}
				}
			}
		}

		/// <summary>Copies the object with its components' public fields and its children; references inside it point at the copy.</summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Clone(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component from)
				{
					foreach (FieldInfo f in from.GetType().GetFields(Fields))
					{
						if (!f.IsInitOnly)
						{
							f.SetValue(pair.Value, Value(f.GetValue(from), map));
						}
					}
				}
			}
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (object made in map.Values)
			{
				if (made is Component c)
				{
					Engine.Added(c);
				}
			}
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.FindAll(c => !(c is Transform)))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static object Value(object v, Dictionary<object, object> map)
		{
			if (v is Object && map.TryGetValue(v, out object mapped))
			{
				return mapped;
			}
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(Value(a.GetValue(i), map), i);
				}
				return copy;
			}
			return v != null && Serialized(v.GetType()) ? clone.Invoke(v, null) : v;
		}
	}
}
