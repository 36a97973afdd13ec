// Stand-in for the Unity engine's physics, kept plain: every collider is its world-space box
// (no rotation); character controllers move without solid collisions and rest on the floor at
// y = 0; rigidbodies move by velocity and gravity; movers overlapping triggers or solids get the
// trigger and collision messages.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal Vector3 Min { get { return WorldCenter - Half; } }
		internal Vector3 Max { get { return WorldCenter + Half; } }
		Vector3 WorldCenter { get { return transform.position + Vector3.Scale(transform.lossyScale, center); } }
		Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			}
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		internal bool Overlaps(Collider o)
		{
			Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
			return a.x < d.x && b.x > c.x && a.y < d.y && b.y > c.y && a.z < d.z && b.z > c.z;
		}
		/// <summary>Distance along the ray to where it enters the box, or -1; a ray starting inside
		/// or only grazing a face does not hit.</summary>
		internal float Enter(Ray ray)
		{
			float tmin = 0f, tmax = float.MaxValue;
			Vector3 a = Min, b = Max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f) { if (o <= a[i] || o >= b[i]) return -1; continue; }
				float t1 = (a[i] - o) / d, t2 = (b[i] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin >= tmax) return -1;
			}
			bool inside = ray.origin.x > a.x && ray.origin.x < b.x && ray.origin.y > a.y && ray.origin.y < b.y && ray.origin.z > a.z && ray.origin.z < b.z;
			return inside ? -1 : tmin;
		}
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		/// <summary>
		/// The box here sits on the feet with center (0, 1, 0); Unity's CharacterController starts
		/// with its center at zero and height 2.
		/// </summary>
		public CharacterController() { size = new Vector3(1, 2, 1); center = new Vector3(0, 1, 0); }
		/// <summary>
		/// Setting height here also moves center.y to half of it, which Unity's height setter does
		/// not do.
		/// </summary>
		public float height { get { return size.y; } set { size.y = value; center.y = value / 2; } }
		/// <summary>Moves by the motion; the floor at y = 0 stops a fall.</summary>
		public void Move(Vector3 motion)
		{
			// Returns nothing here, where Unity's Move returns CollisionFlags; grounding comes
			// only from the y = 0 floor, and velocity is the step actually taken divided by
			// deltaTime, or zero when deltaTime is 0.
			Vector3 from = transform.position, to = from + motion;
			isGrounded = false;
			if (to.y <= 0f) { to.y = 0f; isGrounded = motion.y <= 0f; }
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
			Physics.Touches(this);
		}
		/// <summary>Moves at a speed per second, with gravity; the y of the speed is ignored.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			speed.y = 0;
			Move((speed + Physics.gravity) * Time.deltaTime);
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add(new KeyValuePair<Collider, Collider>(a, b)); ignored.Add(new KeyValuePair<Collider, Collider>(b, a)); }
			else { ignored.Remove(new KeyValuePair<Collider, Collider>(a, b)); ignored.Remove(new KeyValuePair<Collider, Collider>(b, a)); }
		}

		static IEnumerable<Collider> All()
		{
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) if (c.Live) yield return c;
		}

		/// <summary>Every layer but 2, "Ignore Raycast".</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		/// <summary>The nearest enabled collider of an active object in the layer mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Enter(ray);
				if (t < 0 || t > distance || t >= best) continue;
				best = t;
				hit = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
			}
			return hit.collider != null;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
		{
			return Raycast(new Ray(start, end - start), out hit, Vector3.Distance(start, end), layerMask);
		}

		/// <summary>Moves the rigidbodies and sends the messages of every mover.</summary>
		internal static void Step()
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if (!rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity += gravity * Time.deltaTime;
					rb.transform.position += rb.velocity * Time.deltaTime;
				}
			}
			foreach (Collider c in All())
				if (c is CharacterController || c.rigidbody != null) Touches(c);
		}

		/// <summary>Starts and ends the contacts of one mover with the other colliders.</summary>
		internal static void Touches(Collider mover)
		{
			foreach (Collider other in All())
			{
				if (other == mover || other.transform.root == mover.transform.root) continue;
				var pair = new KeyValuePair<Collider, Collider>(mover, other);
				var back = new KeyValuePair<Collider, Collider>(other, mover);
				bool was = touching.Contains(pair) || touching.Contains(back);
				bool now = mover.Live && mover.Overlaps(other) && !ignored.Contains(pair);
				if (now == was) continue;
				if (now) touching.Add(pair); else { touching.Remove(pair); touching.Remove(back); }
				bool trigger = mover.isTrigger || other.isTrigger;
				// Only enter and exit messages come from this stub; Unity also sends OnTriggerStay
				// for each frame of contact, and OnCollisionStay and OnCollisionExit for solids,
				// none of which are sent here.
				if (trigger)
				{
					string msg = now ? "OnTriggerEnter" : "OnTriggerExit";
					Engine.SendTo(other.gameObject, msg, mover);
					if (!mover.destroyed) Engine.SendTo(mover.gameObject, msg, other);
				}
				else if (now && (mover.rigidbody != null || other.rigidbody != null))
				{
					Engine.SendTo(mover.gameObject, "OnCollisionEnter", new Collision { collider = other });
					if (!other.destroyed) Engine.SendTo(other.gameObject, "OnCollisionEnter", new Collision { collider = mover });
				}
			}
			foreach (var p in new List<KeyValuePair<Collider, Collider>>(touching))
				if (p.Key.destroyed || p.Value.destroyed) touching.Remove(p);
		}
	}
}
