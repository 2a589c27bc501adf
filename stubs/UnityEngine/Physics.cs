// Stand-in for the Unity engine: sphere colliders, rays, triggers and rigidbodies that move by their velocity.
// There is no gravity and no contact response.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual float Radius => 0;

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Hit(ray.origin, ray.direction, maxDistance, out hitInfo);

		/// <summary>A ray that starts inside the collider does not hit it.</summary>
		internal bool Hit(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
		{
			hit = default;
			Vector3 centre = transform.position, offset = origin - centre;
			float b = Vector3.Dot(offset, direction), c = Vector3.Dot(offset, offset) - Radius * Radius;
			float distance = -b - System.MathF.Sqrt(System.MathF.Max(b * b - c, 0));
			if (c <= 0 || b * b - c < 0 || distance < 0 || distance > maxDistance)
			{
				return false;
			}
			hit.point = origin + direction * distance;
			hit.normal = (hit.point - centre).normalized;
			hit.distance = distance;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>Scaled by the object's largest scale.</summary>
		internal override float Radius => radius * transform.MaxScale;
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		/// <summary>
		/// The mode is ignored and the force is added straight to the velocity, as if the body's
		/// mass were 1, while Unity divides an impulse by the mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
			{
				velocity += force;
			}
		}
	}

	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin;
		public Vector3 direction { get => dir; set => dir = value.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest hit among the enabled colliders of active objects on the mask's layers.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			foreach (GameObject o in Engine.objects)
			{
				if ((layerMask >> o.layer & 1) != 0 && o.activeInHierarchy)
				{
					foreach (Component c in o.components)
					{
						if (c is Collider collider && collider.enabled && collider.Hit(origin, direction.normalized, maxDistance, out RaycastHit hit) && (!found || hit.distance < hitInfo.distance))
						{
							hitInfo = hit;
							found = true;
						}
					}
				}
			}
			return found;
		}

		/// <summary>Kept; there is no contact response for it to change.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
		}

		/// <summary>Moves bodies, then sends OnTriggerEnter to both objects of each pair that began to overlap.</summary>
		internal static void Step(float dt)
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject o in Engine.objects.ToArray())
			{
				if (o.activeInHierarchy)
				{
					foreach (Component c in o.components)
					{
						if (c is Rigidbody body)
						{
							body.velocity = body.isKinematic ? Vector3.zero : body.velocity;
							body.transform.position += body.velocity * dt;
						}
						if (c is Collider collider && collider.enabled)
						{
							colliders.Add(collider);
						}
					}
				}
			}
			Vector3[] centres = colliders.ConvertAll(c => c.transform.position).ToArray();
			float[] radii = colliders.ConvertAll(c => c.Radius).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> began = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Vector3 gap = centres[i] - centres[j];
					float reach = radii[i] + radii[j];
					// Any two overlapping colliders count once either is a trigger, with or
					// without a rigidbody, while Unity needs a rigidbody on one of them. Only
					// OnTriggerEnter is sent, never a stay or exit message.
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && Vector3.Dot(gap, gap) < reach * reach && now.Add((colliders[i], colliders[j])) && !touching.Contains((colliders[i], colliders[j])))
					{
						began.Add((colliders[i], colliders[j]));
					}
				}
			}
			touching = now;
			foreach ((Collider a, Collider b) in began)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}
	}
}
