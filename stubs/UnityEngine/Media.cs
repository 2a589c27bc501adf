// Stand-in for the Unity engine: art, sound, camera, particles, animation and the log. Nothing is drawn
// or played: art and sounds are named blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) => this.name = name;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Engine.Out.WriteLine("sound " + clip?.name);
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public int particleCount;
		public void Emit(int count) => particleCount += count;
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) => events.Add(evt);
	}

	/// <summary>Plays one clip at a time; an event's method is sent to the object when the clip reaches its time.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip playing;
		float clipTime;
		int nextEvent;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.Add(clip);
		}

		public void Play(string animation)
		{
			playing = clips.Find(c => c.name == animation);
			clipTime = 0;
			nextEvent = 0;
		}

		public void CrossFade(string animation, float fadeLength) => Play(animation);

		void Update()
		{
			clipTime += Time.deltaTime;
			while (playing != null && nextEvent < playing.events.Count && playing.events[nextEvent].time <= clipTime)
			{
				gameObject.SendMessage(playing.events[nextEvent++].functionName);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Out.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
