// Stand-in for the Unity engine's physics, written for this project: plain but real. Every collider is
// measured by its world bounds (an axis-aligned box); rigidbodies integrate velocity and gravity, the
// character controller moves until it touches solid colliders, and casts test those bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126 }

	[Serializable]
	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		static LayerMask () { SetLayerName (0, "Default"); SetLayerName (1, "TransparentFX"); SetLayerName (2, "Ignore Raycast"); SetLayerName (4, "Water"); SetLayerName (5, "UI"); }
		/// <summary>Names a layer, as the project's tag and layer settings do.</summary>
		public static void SetLayerName (int layer, string name) { names[layer] = name; }

		[SerializeField] int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int (LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask (int value) { return new LayerMask { m_Mask = value }; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public ContactPoint GetContact (int index) { return contacts[index]; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody> (); } }
		internal virtual Bounds LocalBox { get { return new Bounds (Vector3.zero, Vector3.one); } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		/// <summary>The world axis-aligned box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox;
				Vector3 e = local.extents;
				Bounds b = new Bounds (transform.TransformPoint (local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate (transform.TransformPoint (local.center + new Vector3 ((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds (center, size); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBox { get { return new Bounds (center, Vector3.one * radius * 2f); } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Bounds LocalBox
		{
			get
			{
				Vector3 s = Vector3.one * radius * 2f;
				s[direction] = Mathf.Max (height, radius * 2f);
				return new Bounds (center, s);
			}
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		/// <summary>
		/// stepOffset is stored but never read: this stub's Move stops at any blocker in the way,
		/// unlike Unity's controller, which climbs onto obstacles no higher than stepOffset.
		/// </summary>
		public float radius = 0.5f, height = 2f, stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public Vector3 velocity { get; private set; }
		internal override Bounds LocalBox { get { return new Bounds (center, new Vector3 (radius * 2f, Mathf.Max (height, radius * 2f), radius * 2f)); } }

		/// <summary>Moves axis by axis (x, z, then y), stopping each at the first solid collider in the way;
		/// records the sides touched and sends OnControllerColliderHit for each collider hit, whose
		/// moveDirection is that of the pass that met it, as in the engine: sideways or up/down.</summary>
		public CollisionFlags Move (Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit> ();
			foreach (int axis in new[] { 0, 2, 1 })
			{
				float d = motion[axis];
				if (d == 0f) continue;
				Bounds me = bounds;
				Collider blocker = null;
				foreach (Collider c in Physics.Solids (this))
				{
					Bounds o = c.bounds;
					if (!Overlaps (me, o, axis)) continue;
					float gap = d > 0 ? o.min[axis] - me.max[axis] : o.max[axis] - me.min[axis];
					if (d > 0 ? gap < -1e-4f || gap >= d : gap > 1e-4f || gap <= d) continue;
					d = d > 0 ? Mathf.Max (gap, 0f) : Mathf.Min (gap, 0f);
					blocker = c;
				}
				Vector3 step = Vector3.zero;
				step[axis] = d;
				transform.position += step;
				if (blocker == null) continue;
				Vector3 normal = Vector3.zero;
				normal[axis] = motion[axis] > 0 ? -1f : 1f;
				flags |= axis != 1 ? CollisionFlags.Sides : motion[axis] > 0 ? CollisionFlags.Above : CollisionFlags.Below;
				hits.Add (new ControllerColliderHit {
					controller = this, collider = blocker, normal = normal, moveDirection = axis == 1 ? new Vector3 (0f, Mathf.Sign (motion.y), 0f) : new Vector3 (motion.x, 0f, motion.z).normalized, moveLength = motion.magnitude,
					point = blocker.bounds.ClosestPoint (bounds.center),
				});
			}
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			float dt = Time.deltaTime;
			velocity = dt > 0f ? (transform.position - start) / dt : Vector3.zero;
			foreach (ControllerColliderHit h in hits) gameObject.SendMessage ("OnControllerColliderHit", h, SendMessageOptions.DontRequireReceiver);
			return flags;
		}
		static bool Overlaps (Bounds a, Bounds b, int axis)
		{
			for (int i = 0; i < 3; i++)
				if (i != axis && (a.max[i] <= b.min[i] + 1e-4f || a.min[i] >= b.max[i] - 1e-4f)) return false;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f, drag;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;

		public void AddForce (Vector3 force) { AddForce (force, ForceMode.Force); }
		/// <summary>
		/// This stub changes velocity at once, scaling Force and Acceleration by
		/// Time.fixedDeltaTime, whereas Unity queues the force and applies it during the next
		/// physics step, so velocity read right after the call differs from Unity's.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		internal void Integrate (float dt)
		{
			if (isKinematic || !gameObject.activeInHierarchy) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01 (1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			transform.position += velocity * dt;
			foreach (Collider mine in gameObject.GetComponentsInChildren<Collider> ())
			{
				if (!mine.Live || mine.isTrigger) continue;
				foreach (Collider c in Physics.Solids (mine))
				{
					if (c.attachedRigidbody == this) continue;
					Bounds a = mine.bounds, b = c.bounds;
					if (!a.Intersects (b)) continue;
					int axis = 0; float push = float.MaxValue;
					for (int i = 0; i < 3; i++)
					{
						float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
						if (up < Mathf.Abs (push)) { push = up; axis = i; }
						if (down < Mathf.Abs (push)) { push = -down; axis = i; }
					}
					if (Mathf.Abs (push) < 1e-5f) continue;
					Vector3 shift = Vector3.zero; shift[axis] = push;
					transform.position += shift;
					if (velocity[axis] * push < 0f) { Vector3 v = velocity; v[axis] = 0f; velocity = v; }
				}
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0f, -9.81f, 0f);
		public static bool queriesHitTriggers = true;
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = ~0;

		static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool> ();
		internal static void Reset () { contacts.Clear (); gravity = new Vector3 (0f, -9.81f, 0f); queriesHitTriggers = true; }

		static List<Collider> All ()
		{
			List<Collider> list = new List<Collider> ();
			foreach (Object o in Engine.FindAll (typeof (Collider)))
				if (((Collider)o).Live) list.Add ((Collider)o);
			return list;
		}
		/// <summary>The solid colliders that block the given one (not itself, nor those of its own body).</summary>
		internal static IEnumerable<Collider> Solids (Collider self)
		{
			Transform root = self.attachedRigidbody != null ? self.attachedRigidbody.transform : self.transform;
			foreach (Collider c in All ())
				if (!c.isTrigger && c != self && !c.transform.IsChildOf (root)) yield return c;
		}

		// ---- the simulation step --------------------------------------------------------------------------

		internal static void Step (float dt)
		{
			foreach (Object o in Engine.FindAll (typeof (Rigidbody))) ((Rigidbody)o).Integrate (dt);
			List<Collider> all = All ();
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool moving = trigger
						? ra != null || rb != null || a is CharacterController || b is CharacterController
						: (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
					if (!moving) continue;
					Bounds ba = a.bounds, bb = b.bounds;
					if (!trigger) { ba.Expand (0.002f); }
					if (!ba.Intersects (bb)) continue;
					now[(a, b)] = trigger;
				}
			foreach (var pair in now)
				Send (pair.Key.Item1, pair.Key.Item2, pair.Value, contacts.ContainsKey (pair.Key) ? "Stay" : "Enter");
			foreach (var pair in contacts)
				if (!now.ContainsKey (pair.Key) && pair.Key.Item1 && pair.Key.Item2 && pair.Key.Item1.Live && pair.Key.Item2.Live)
					Send (pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
			contacts.Clear ();
			foreach (var pair in now) contacts[pair.Key] = pair.Value;
		}
		static void Send (Collider a, Collider b, bool trigger, string phase)
		{
			Deliver (a, b, trigger, phase);
			Deliver (b, a, trigger, phase);
		}
		static void Deliver (Collider self, Collider other, bool trigger, string phase)
		{
			if (!self || !other) return;
			object arg = other;
			if (!trigger)
			{
				Vector3 point = other.bounds.ClosestPoint (self.bounds.center);
				Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
				arg = new Collision {
					collider = other,
					contacts = new[] { new ContactPoint { point = point, normal = (self.bounds.center - point).normalized, thisCollider = self, otherCollider = other } },
					relativeVelocity = (ro != null ? ro.velocity : Vector3.zero) - (rs != null ? rs.velocity : Vector3.zero),
				};
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			self.gameObject.SendMessage (message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject)
				body.gameObject.SendMessage (message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// ---- queries ----------------------------------------------------------------------------------------

		static bool Hits (Collider c, int mask, QueryTriggerInteraction q)
		{
			if ((mask & (1 << c.gameObject.layer)) == 0) return false;
			return !c.isTrigger || q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
		}
		internal static bool Cast (Collider c, Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			Bounds b = c.bounds;
			if (radius > 0f) b.Expand (radius * 2f);
			if (b.Contains (ray.origin) || !b.IntersectRay (ray, out float d) || d > maxDistance) return false;
			Vector3 p = ray.GetPoint (d);
			Vector3 n = Vector3.zero;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs (p[i] - b.min[i]) < best) { best = Mathf.Abs (p[i] - b.min[i]); n = Vector3.zero; n[i] = -1f; }
				if (Mathf.Abs (p[i] - b.max[i]) < best) { best = Mathf.Abs (p[i] - b.max[i]); n = Vector3.zero; n[i] = 1f; }
			}
			hit = new RaycastHit { point = radius > 0f ? p - n * radius : p, normal = n, distance = d, collider = c };
			return true;
		}
		static List<RaycastHit> CastAll (Ray ray, float radius, float maxDistance, int mask, QueryTriggerInteraction q)
		{
			List<RaycastHit> hits = new List<RaycastHit> ();
			if (ray.direction == Vector3.zero) return hits;
			foreach (Collider c in All ())
				if (Hits (c, mask, q) && Cast (c, ray, radius, maxDistance, out RaycastHit h)) hits.Add (h);
			hits.Sort ((x, y) => x.distance.CompareTo (y.distance));
			return hits;
		}
		static bool First (Ray ray, float radius, float maxDistance, int mask, QueryTriggerInteraction q, out RaycastHit hit)
		{
			List<RaycastHit> hits = CastAll (ray, radius, maxDistance, mask, q);
			hit = hits.Count > 0 ? hits[0] : new RaycastHit ();
			return hits.Count > 0;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return First (new Ray (origin, direction), 0f, maxDistance, layerMask, q, out _);
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return First (new Ray (origin, direction), 0f, maxDistance, layerMask, q, out hitInfo);
		}
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return First (ray, 0f, maxDistance, layerMask, q, out hitInfo);
		}
		public static bool Linecast (Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return Linecast (start, end, out _, layerMask, q);
		}
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return First (new Ray (start, end - start), 0f, (end - start).magnitude, layerMask, q, out hitInfo);
		}
		public static bool SphereCast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return First (new Ray (origin, direction), radius, maxDistance, layerMask, q, out hitInfo);
		}
		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return All ().FindAll (c => Hits (c, layerMask, q) && (c.bounds.ClosestPoint (position) - position).sqrMagnitude <= radius * radius).ToArray ();
		}
	}

	// ---- 2D: colliders in the x/y plane ---------------------------------------------------------------------

	public class Collider2D : Behaviour
	{
		public Vector2 offset, size = Vector2.one;
		public Bounds bounds { get { return new Bounds (transform.TransformPoint (offset), Vector3.Scale (transform.lossyScale, new Vector3 (size.x, size.y, 1f))); } }
	}

	public struct RaycastHit2D
	{
		public Vector2 point, normal;
		public float distance;
		public Collider2D collider;
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = Physics.DefaultRaycastLayers)
		{
			RaycastHit2D best = new RaycastHit2D ();
			Ray ray = new Ray (new Vector3 (origin.x, origin.y, 0f), new Vector3 (direction.x, direction.y, 0f));
			foreach (Object o in Engine.FindAll (typeof (Collider2D)))
			{
				Collider2D c = (Collider2D)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				b.center = new Vector3 (b.center.x, b.center.y, 0f);
				// A collider whose box holds the ray origin is skipped here, unlike Unity's
				// Physics2D, which by default (queriesStartInColliders) reports that collider as a
				// hit.
				if (b.Contains (ray.origin) || !b.IntersectRay (ray, out float d) || d > distance) continue;
				if (best.collider == null || d < best.distance)
					best = new RaycastHit2D { point = ray.GetPoint (d), distance = d, collider = c, normal = -direction.normalized };
			}
			return best;
		}
	}
}
