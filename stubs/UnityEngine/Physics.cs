// Part of the plain stand-in for the Unity engine: plain physics. Each fixed step moves non-kinematic
// rigidbodies (forces, gravity, drag), keeps them above the ground plane y = 0, and sends trigger and
// collision messages for colliders whose axis-aligned world bounds overlap. No collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		bool kinematic;
		[NonSerialized] Vector3 accel, dv, angAccel, angDv;

		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
		}
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// Applied at the next physics step, as in Unity.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) accel += force / m;
			else if (mode == ForceMode.Acceleration) accel += force;
			else if (mode == ForceMode.Impulse) dv += force / m;
			else dv += force;
		}
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) angAccel += torque / m;
			else if (mode == ForceMode.Acceleration) angAccel += torque;
			else if (mode == ForceMode.Impulse) angDv += torque / m;
			else angDv += torque;
		}

		internal void Step(float dt)
		{
			if (kinematic) { accel = dv = angAccel = angDv = Vector3.zero; return; }
			velocity += accel * dt + dv;
			angularVelocity += angAccel * dt + angDv;
			accel = dv = angAccel = angDv = Vector3.zero;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if (angularVelocity.magnitude > 7f) angularVelocity = angularVelocity.normalized * 7f;
			var t = transform;
			t.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
			// ground plane: the lowest collider bottom stays at y >= 0
			float bottom = float.MaxValue;
			Lowest(gameObject, ref bottom);
			if (bottom == float.MaxValue) bottom = t.position.y;
			// Bodies are pushed back up to y = 0, and a fall faster than 2 units a second bounces
			// at 0.3 of its speed. Unity has no built-in ground and lets bodies fall without end.
			if (bottom < 0f)
			{
				t.position += new Vector3(0f, -bottom, 0f);
				if (velocity.y < 0f) velocity.y = velocity.y < -2f ? -velocity.y * 0.3f : 0f;
			}
		}

		static void Lowest(GameObject go, ref float bottom)
		{
			foreach (var c in go.comps)
				if (c is Collider col && col.enabled && !col.isTrigger) bottom = Math.Min(bottom, col.bounds.min.y);
			foreach (var ch in go.transform.children) Lowest(ch.gameObject, ref bottom);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.zero); } }

		// World bounds of a local box of half size `half` around center, rotated and scaled with the transform.
		protected Bounds Box(Vector3 half)
		{
			var t = transform;
			Vector3 s = t.lossyScale;
			Quaternion r = t.rotation;
			Vector3 ax = r * new Vector3(half.x * s.x, 0, 0), ay = r * new Vector3(0, half.y * s.y, 0), az = r * new Vector3(0, 0, half.z * s.z);
			var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Bounds(t.TransformPoint(center), ext * 2f);
		}
		protected float MaxScale() { var s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return Box(size * 0.5f); } }
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { float r = radius * MaxScale(); return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); } }
	}

	public sealed class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public int direction = 1; // 0 X, 1 Y, 2 Z
		public override Bounds bounds
		{
			get
			{
				float h = Math.Max(height * 0.5f, radius);
				return Box(new Vector3(direction == 0 ? h : radius, direction == 1 ? h : radius, direction == 2 ? h : radius));
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	// What a receiver learns about the other side of a collision.
	public sealed class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// Only the built-in layer names are known here, so any layer name defined by the project
		/// gives -1. In Unity such a name gives its layer index.
		/// </summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly Dictionary<long, KeyValuePair<Collider, Collider>> contacts = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static Dictionary<long, KeyValuePair<Collider, Collider>> current = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static readonly List<Collider> live = new List<Collider>();
		static readonly List<Bounds> boxes = new List<Bounds>();

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.go.activeInHierarchy; }

		// Against the axis-aligned bounds of enabled non-trigger colliders; a ray starting inside one does not hit it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool hit = false;
			foreach (var c in Engine.colliders)
			{
				if (!Live(c) || c.isTrigger || (layerMask & (1 << c.go.layer)) == 0) continue;
				// Each collider is hit as its axis-aligned world box, so spheres, capsules and
				// rotated boxes are hit where their box is rather than at their exact shape as in
				// Unity. Triggers are always skipped, whereas Unity's default query setting hits
				// them.
				var b = c.bounds;
				if (b.Contains(ray.origin) || !Slab(ray, b.min, b.max, out float d, out Vector3 n) || d > best) continue;
				best = d; hit = true;
				hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
			}
			return hit;
		}

		static bool Slab(Ray r, Vector3 min, Vector3 max, out float dist, out Vector3 normal)
		{
			float tmin = 0f, tmax = float.MaxValue;
			dist = 0f; normal = Vector3.zero;
			for (int a = 0; a < 3; a++)
			{
				float o = a == 0 ? r.origin.x : a == 1 ? r.origin.y : r.origin.z;
				float d = a == 0 ? r.direction.x : a == 1 ? r.direction.y : r.direction.z;
				float lo = a == 0 ? min.x : a == 1 ? min.y : min.z, hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float sign = -1f;
				if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
				if (t1 > tmin) { tmin = t1; normal = new Vector3(a == 0 ? sign : 0, a == 1 ? sign : 0, a == 2 ? sign : 0); }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			dist = tmin;
			return true;
		}

		// One fixed step: move bodies, then send Enter/Stay/Exit for overlapping pairs.
		internal static void Step(float dt)
		{
			var bodies = Engine.bodies;
			for (int i = 0, n = bodies.Count; i < n; i++)
			{
				var rb = bodies[i];
				if (!rb.destroyed && rb.go.activeInHierarchy) rb.Step(dt);
			}
			live.Clear(); boxes.Clear();
			foreach (var c in Engine.colliders)
				if (Live(c)) { live.Add(c); boxes.Add(c.bounds); }
			current.Clear();
			for (int i = 0; i < live.Count; i++)
			{
				Vector3 amin = boxes[i].min, amax = boxes[i].max;
				for (int j = i + 1; j < live.Count; j++)
				{
					Vector3 bmin = boxes[j].min, bmax = boxes[j].max;
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					Collider a = live[i], b = live[j];
					if (a.go == b.go) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ReferenceEquals(ra, rb)) continue;
					// Unity's rule: triggers need a rigidbody on one side, collisions a non-kinematic one.
					if (a.isTrigger || b.isTrigger ? ra == null && rb == null : (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					long key = Key(a, b);
					current[key] = new KeyValuePair<Collider, Collider>(a, b);
					bool stay = contacts.ContainsKey(key);
					if (!Live(a) || !Live(b)) continue;
					if (a.isTrigger || b.isTrigger) Trigger(a, b, stay ? 1 : 0);
					else Collide(a, b, boxes[i], boxes[j], stay ? 4 : 3);
				}
			}
			foreach (var kv in contacts)
			{
				if (current.ContainsKey(kv.Key)) continue;
				Collider a = kv.Value.Key, b = kv.Value.Value;
				if (!Live(a) || !Live(b)) continue;
				if (a.isTrigger || b.isTrigger) Trigger(a, b, 2);
				else Collide(a, b, a.bounds, b.bounds, 5);
			}
			contacts.Clear();
			foreach (var kv in current) contacts[kv.Key] = kv.Value;
		}

		static long Key(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | y : (y << 32) | x;
		}

		static void Trigger(Collider a, Collider b, int kind)
		{
			Send(a, kind, b);
			if (Live(b)) Send(b, kind, a);
		}

		static void Collide(Collider a, Collider b, Bounds ba, Bounds bb, int kind)
		{
			// Each pair gets exactly one contact, set at the centre of the overlap of the two
			// boxes. Its normal is either a world axis or the line between the centres, not the
			// surface contacts Unity reports.
			Vector3 lo = Vector3.Max(ba.min, bb.min), hi = Vector3.Min(ba.max, bb.max);
			Vector3 point = (lo + hi) * 0.5f;
			// normal toward a: along the smallest overlap for boxes, between centers otherwise
			Vector3 n;
			if (a is BoxCollider || b is BoxCollider)
			{
				Vector3 o = hi - lo, d = ba.center - bb.center;
				if (o.x <= o.y && o.x <= o.z) n = new Vector3(d.x >= 0 ? 1 : -1, 0, 0);
				else if (o.z <= o.y) n = new Vector3(0, 0, d.z >= 0 ? 1 : -1);
				else n = new Vector3(0, d.y >= 0 ? 1 : -1, 0);
			}
			else
			{
				n = (ba.center - bb.center).normalized;
				if (n == Vector3.zero) n = Vector3.up;
			}
			if (Wants(a, kind)) Send(a, kind, new Collision { collider = b, rigidbody = b.attachedRigidbody, contacts = new[] { new ContactPoint { point = point, normal = n } } });
			if (Live(b) && Wants(b, kind)) Send(b, kind, new Collision { collider = a, rigidbody = a.attachedRigidbody, contacts = new[] { new ContactPoint { point = point, normal = -n } } });
		}

		static bool Wants(Collider c, int kind)
		{
			var rb = c.attachedRigidbody;
			return Has(c.go, kind) || (rb != null && Has(rb.go, kind));
		}
		static bool Has(GameObject go, int kind)
		{
			foreach (var x in go.comps) if (x is MonoBehaviour mb && mb.cb != null && mb.cb.phys[kind] != null) return true;
			return false;
		}

		// To the MonoBehaviours on the collider's object and, when it differs, on its rigidbody's object.
		static void Send(Collider c, int kind, object arg)
		{
			var go = c.go;
			Deliver(go, kind, arg);
			var rb = c.attachedRigidbody;
			if (rb != null && rb.go != go) Deliver(rb.go, kind, arg);
		}

		static void Deliver(GameObject go, int kind, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			var comps = go.comps;
			for (int i = 0; i < comps.Count; i++)
			{
				if (!(comps[i] is MonoBehaviour mb) || mb.destroyed || mb.cb == null) continue;
				var m = mb.cb.phys[kind];
				if (m != null) Engine.Call(m, mb, arg);
			}
		}
	}
}
