// Stand-in for UnityEngine (the Unity engine): boxes for colliders, velocity for rigidbodies, raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { Sides = 1, Above = 2, Below = 4 }

	public struct LayerMask
	{
		int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal bool Live { get { return enabled && Alive && gameObject.activeInHierarchy; } }
		internal Vector3 Center { get { return transform.position; } }
		/// <summary>
		/// The box is the object's position and lossy scale in x and y only, with a z half-extent
		/// of 0, unlike Unity, whose colliders have their own 3D size and center.
		/// </summary>
		internal Vector3 Half
		{
			get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2); }
		}
		internal bool Body
		{
			get
			{
				if (this is CharacterController) return true;
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return true;
				return false;
			}
		}
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		public CollisionFlags collisionFlags { get; private set; }

		// Axis by axis; does not pass into enabled non-trigger colliders outside its own hierarchy.
		public void Move(Vector3 motion)
		{
			CollisionFlags flags = 0;
			var hits = new List<Collider>();
			Collider[] blockers = Physics.Live().Where(c => !c.isTrigger && !Physics.Related(c.gameObject, gameObject)
				&& !Physics.GetIgnoreLayerCollision(c.gameObject.layer, gameObject.layer)).ToArray();
			// Only x and y move and motion.z is dropped, unlike Unity's CharacterController, which
			// moves in all three axes.
			for (int a = 0; a < 2; a++)
			{
				float d = motion[a];
				if (d == 0) continue;
				Vector3 c = Center, h = Half;
				int o = 1 - a;
				Collider hit = null;
				foreach (Collider b in blockers)
				{
					Vector3 cb = b.Center, hb = b.Half;
					if (Math.Abs(c[o] - cb[o]) >= h[o] + hb[o] - 1e-4f) continue;
					float lo = c[a] - h[a], hi = c[a] + h[a], blo = cb[a] - hb[a], bhi = cb[a] + hb[a];
					if (d > 0 && hi <= blo + 1e-4f && hi + d > blo) { d = Math.Max(0, blo - hi); hit = b; }
					if (d < 0 && lo >= bhi - 1e-4f && lo + d < bhi) { d = Math.Min(0, bhi - lo); hit = b; }
				}
				if (hit != null)
				{
					hits.Add(hit);
					flags |= a == 0 ? CollisionFlags.Sides : motion[a] > 0 ? CollisionFlags.Above : CollisionFlags.Below;
				}
				Vector3 p = transform.position;
				p[a] += d;
				transform.position = p;
			}
			collisionFlags = flags;
			foreach (Collider b in hits) Engine.Message(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = b });
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3 accel;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// Mass 1.
		public void AddForce(Vector3 force) { accel += force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	}

	public static class Physics
	{
		static readonly HashSet<int> ignored = new HashSet<int>();
		static HashSet<KeyValuePair<Collider, Collider>> pairs = new HashSet<KeyValuePair<Collider, Collider>>();

		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		static int Key(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignored.Add(Key(layer1, layer2)); else ignored.Remove(Key(layer1, layer2));
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Key(layer1, layer2)); }

		internal static void Reset()
		{
			ignored.Clear();
			pairs.Clear();
			gravity = new Vector3(0, -9.81f, 0);
		}

		internal static IEnumerable<Collider> Live()
		{
			return Engine.objects.ToArray().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live);
		}

		internal static bool Related(GameObject a, GameObject b)
		{
			for (Transform t = a.transform; t != null; t = t.parent) if (t == b.transform) return true;
			for (Transform t = b.transform; t != null; t = t.parent) if (t == a.transform) return true;
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool any = false;
			foreach (Collider c in Live())
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				Vector3 cc = c.Center, h = c.Half;
				double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
				bool miss = false;
				for (int a = 0; a < 2 && !miss; a++)
				{
					if (Math.Abs(d[a]) < 1e-9) miss = origin[a] < cc[a] - h[a] || origin[a] > cc[a] + h[a];
					else
					{
						double t1 = (cc[a] - h[a] - origin[a]) / d[a], t2 = (cc[a] + h[a] - origin[a]) / d[a];
						tmin = Math.Max(tmin, Math.Min(t1, t2));
						tmax = Math.Min(tmax, Math.Max(t1, t2));
					}
				}
				if (miss || tmin > tmax) continue;
				// The hit distance is where the ray reaches the collider's z plane, not where it
				// enters a 3D box as in Unity.
				double t = d.z != 0 ? (cc.z - origin.z) / d.z : tmin;
				if (t < 0 || t < tmin || t > tmax || t > best) continue;
				best = (float)t;
				any = true;
				hitInfo = new RaycastHit { point = origin + d * best, distance = best, collider = c };
			}
			return any;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				Rigidbody rb = g.GetComponent<Rigidbody>();
				if (rb == null) continue;
				rb.velocity += ((rb.useGravity ? gravity : Vector3.zero) + rb.accel) * dt;
				rb.position += rb.velocity * dt;
				rb.accel = Vector3.zero;
			}
			// Overlaps are only reported and never pushed apart, and only enter and stay messages
			// go out, unlike Unity, which resolves contacts and also sends OnCollisionStay,
			// OnCollisionExit and OnTriggerExit.
			Collider[] cols = Live().ToArray();
			var boxes = cols.Select(c => new[] { c.Center, c.Half }).ToArray();
			var now = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					Vector3[] ba = boxes[i], bb = boxes[j];
					if (Math.Abs(ba[0].x - bb[0].x) >= ba[1].x + bb[1].x || Math.Abs(ba[0].y - bb[0].y) >= ba[1].y + bb[1].y) continue;
					if (!a.Body && !b.Body || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || Related(a.gameObject, b.gameObject)) continue;
					now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			var old = pairs;
			pairs = new HashSet<KeyValuePair<Collider, Collider>>(now);
			foreach (var p in now)
			{
				Collider a = p.Key, b = p.Value;
				if (!a.Live || !b.Live) continue;
				bool entered = !old.Contains(p);
				if (a.isTrigger || b.isTrigger)
				{
					if (entered)
					{
						Engine.Message(a.gameObject, "OnTriggerEnter", b);
						Engine.Message(b.gameObject, "OnTriggerEnter", a);
					}
					Engine.Message(a.gameObject, "OnTriggerStay", b);
					Engine.Message(b.gameObject, "OnTriggerStay", a);
				}
				else if (entered)
				{
					Engine.Message(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					Engine.Message(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}
	}
}
