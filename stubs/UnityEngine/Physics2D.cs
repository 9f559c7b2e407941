// Plain stand-in for the Unity engine, written for this project from its callers.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// Axis-aligned boxes only: rotation is ignored, circles use their bounding box.
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 WorldSize(Vector3 scale) => Vector2.zero;
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale, p = transform.position;
				Vector2 size = WorldSize(s);
				return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z), new Vector3(size.x, size.y, 0f));
			}
		}
		// the nearest Rigidbody2D on this object or above it
		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D b = t.GetComponent<Rigidbody2D>();
					if (b) return b;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal override Vector2 WorldSize(Vector3 s) => new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y));
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override Vector2 WorldSize(Vector3 s) {
			float d = 2f * radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return new Vector2(d, d);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		/// <summary>
		/// Step never reads fixedAngle or angularDrag, since this stub moves bodies without
		/// rotation. Unity turns bodies and damps their spin with angularDrag.
		/// </summary>
		public bool isKinematic, fixedAngle;
		public float gravityScale = 1f, drag, angularDrag = 0.05f, mass = 1f;
		internal Vector2 force;
		public void AddForce(Vector2 f) { force += f; }
	}

	public struct Ray2D {
		Vector2 o, d;
		public Ray2D(Vector2 origin, Vector2 direction) { o = origin; d = direction.normalized; }
		public Vector2 origin { get => o; set => o = value; }
		public Vector2 direction { get => d; set => d = value.normalized; }
	}

	public struct RaycastHit2D {
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
		// the body's transform when the collider has one
		public Transform transform {
			get {
				if (collider == null) return null;
				Rigidbody2D b = rigidbody;
				return b != null ? b.transform : collider.transform;
			}
		}
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {
		internal Collider2D other;
		internal ContactPoint2D[] points;
		public Collider2D collider => other;
		public ContactPoint2D[] contacts => points;
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		static readonly bool[] ignored = new bool[32 * 32];
		const float Eps = 1e-4f, TouchTolerance = 0.02f;

		public static void IgnoreLayerCollision(int a, int b, bool ignore) { ignored[a * 32 + b] = ignored[b * 32 + a] = ignore; }
		static bool Ignored(Collider2D a, Collider2D b) => ignored[a.gameObject.layer * 32 + b.gameObject.layer];

		internal static void Reset() {
			Array.Clear(ignored);
			gravity = new Vector2(0f, -9.81f);
			ClearContacts();
		}

		// enabled colliders on active objects
		static List<Collider2D> Live() {
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject g in Host.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D col && col.enabled) list.Add(col);
			return list;
		}

		// Nearest hit; triggers count; a ray starting inside a box hits it at distance 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D best = new RaycastHit2D();
			Vector2 d = direction.normalized;
			if (d.sqrMagnitude == 0f) return best;
			float bestT = float.MaxValue;
			foreach (Collider2D c in Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!Slab(c.bounds, origin, d, out float t, out Vector2 n) || t > distance || t >= bestT) continue;
				bestT = t;
				best = new RaycastHit2D { collider = c, point = origin + d * t, normal = n };
			}
			return best;
		}

		static bool Slab(Bounds b, Vector2 o, Vector2 d, out float t, out Vector2 n) {
			Vector3 lo = b.min, hi = b.max;
			t = 0f;
			n = -d;
			if (o.x >= lo.x && o.x <= hi.x && o.y >= lo.y && o.y <= hi.y) return true;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			for (int axis = 0; axis < 2; axis++) {
				float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
				float l = axis == 0 ? lo.x : lo.y, h = axis == 0 ? hi.x : hi.y;
				if (da == 0f) {
					if (oa < l || oa > h) return false;
					continue;
				}
				float t1 = (l - oa) / da, t2 = (h - oa) / da;
				if (Math.Min(t1, t2) > tNear) {
					tNear = Math.Min(t1, t2);
					float s = da > 0f ? -1f : 1f;
					n = axis == 0 ? new Vector2(s, 0f) : new Vector2(0f, s);
				}
				tFar = Math.Min(tFar, Math.Max(t1, t2));
			}
			t = tNear;
			return tNear <= tFar && tNear >= 0f;
		}

		// overlap on each axis (negative: gap)
		static void Overlap(Bounds p, Bounds q, out float ox, out float oy) {
			ox = Math.Min(p.max.x, q.max.x) - Math.Max(p.min.x, q.min.x);
			oy = Math.Min(p.max.y, q.max.y) - Math.Max(p.min.y, q.min.y);
		}

		internal static void Step() {
			float dt = Time.fixedDeltaTime;
			List<Collider2D> cols = Live();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (GameObject g in Host.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Rigidbody2D rb) bodies.Add(rb);
			foreach (Rigidbody2D b in bodies) {
				// A kinematic body is never moved in this stub. Unity still moves a kinematic
				// Rigidbody2D by its velocity each physics step and only skips gravity and forces
				// for it.
				if (!b.isKinematic) {
					float m = Math.Max(b.mass, 1e-4f);
					b.velocity += (gravity * b.gravityScale + b.force / m) * dt;
					b.velocity *= 1f / (1f + b.drag * dt);
					Move(b, cols, dt);
				}
				b.force = Vector2.zero;
			}
			SendMessages(cols);
		}

		// moves x then y; an overlap this move caused is undone along that axis, any other along the shallower one
		static void Move(Rigidbody2D b, List<Collider2D> cols, float dt) {
			List<Collider2D> own = cols.FindAll(c => !c.isTrigger && c.attachedRigidbody == b);
			for (int axis = 0; axis < 2; axis++) {
				float d = (axis == 0 ? b.velocity.x : b.velocity.y) * dt;
				Shift(b, axis, d);
				foreach (Collider2D c in own) {
					foreach (Collider2D o in cols) {
						if (o.isTrigger || Ignored(c, o) || o.attachedRigidbody == b) continue;
						Bounds p = c.bounds, q = o.bounds;
						Overlap(p, q, out float ox, out float oy);
						if (ox <= Eps || oy <= Eps) continue;
						int ax;
						float sign;
						if (d != 0f && (axis == 0 ? ox : oy) <= Math.Abs(d) + Eps) {
							ax = axis;
							sign = d > 0f ? -1f : 1f;
						} else {
							ax = ox < oy ? 0 : 1;
							sign = (ax == 0 ? p.center.x < q.center.x : p.center.y < q.center.y) ? -1f : 1f;
						}
						Shift(b, ax, sign * (ax == 0 ? ox : oy));
						Vector2 v = b.velocity;
						if (ax == 0 && v.x * sign < 0f) v.x = 0f;
						if (ax == 1 && v.y * sign < 0f) v.y = 0f;
						b.velocity = v;
					}
				}
			}
		}
		static void Shift(Rigidbody2D b, int axis, float amount) {
			if (amount != 0f) b.transform.position += axis == 0 ? new Vector3(amount, 0f, 0f) : new Vector3(0f, amount, 0f);
		}

		class Pair {
			public Collider2D a, b;
			public bool trigger;
			public ContactPoint2D[] contacts;
		}
		static Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();
		internal static void ClearContacts() { pairs = new Dictionary<long, Pair>(); }

		static void SendMessages(List<Collider2D> cols) {
			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			foreach (Collider2D a in cols) {
				Rigidbody2D ra = a.attachedRigidbody;
				if (ra == null) continue;
				foreach (Collider2D o in cols) {
					Rigidbody2D ro = o.attachedRigidbody;
					if (ro == ra || Ignored(a, o)) continue;
					bool trigger = a.isTrigger || o.isTrigger;
					// kinematic bodies collide only with dynamic ones
					if (!trigger && ra.isKinematic && (ro == null || ro.isKinematic)) continue;
					int ia = a.GetInstanceID(), io = o.GetInstanceID();
					long key = ((long)Math.Min(ia, io) << 33) | ((long)(uint)Math.Max(ia, io) << 1) | (trigger ? 1L : 0L);
					if (now.ContainsKey(key)) continue;
					Bounds p = a.bounds, q = o.bounds;
					Overlap(p, q, out float ox, out float oy);
					bool hit = trigger ? ox > 0f && oy > 0f : (ox >= -TouchTolerance && oy > 0f) || (oy >= -TouchTolerance && ox > 0f);
					if (hit) now[key] = new Pair { a = a, b = o, trigger = trigger, contacts = trigger ? null : Contacts(p, q, ox, oy) };
				}
			}
			Dictionary<long, Pair> before = pairs;
			pairs = now;
			// exits first: a collider swapped for another in one frame leaves the object inside
			foreach (KeyValuePair<long, Pair> kv in before) {
				if (now.ContainsKey(kv.Key)) continue;
				if (kv.Value.trigger) Trigger(kv.Value, "OnTriggerExit2D");
				else Collide(kv.Value, "OnCollisionExit2D");
			}
			foreach (KeyValuePair<long, Pair> kv in now) {
				bool stay = before.ContainsKey(kv.Key);
				Pair pr = kv.Value;
				if (pr.trigger) Trigger(pr, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D");
				else Collide(pr, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D");
			}
		}

		// two points at the ends of the touching face
		static ContactPoint2D[] Contacts(Bounds p, Bounds q, float ox, float oy) {
			Vector2 p1, p2;
			if (ox >= oy) {
				float y = p.center.y > q.center.y ? (p.min.y + q.max.y) * 0.5f : (p.max.y + q.min.y) * 0.5f;
				float x1 = Math.Max(p.min.x, q.min.x), x2 = Math.Min(p.max.x, q.max.x);
				p1 = new Vector2(x1, y);
				p2 = new Vector2(x2, y);
			} else {
				float x = p.center.x > q.center.x ? (p.min.x + q.max.x) * 0.5f : (p.max.x + q.min.x) * 0.5f;
				float y1 = Math.Max(p.min.y, q.min.y), y2 = Math.Min(p.max.y, q.max.y);
				p1 = new Vector2(x, y1);
				p2 = new Vector2(x, y2);
			}
			return new[] { new ContactPoint2D { point = p1 }, new ContactPoint2D { point = p2 } };
		}

		static void Collide(Pair pr, string message) {
			Send(pr.a, message, new Collision2D { other = pr.b, points = pr.contacts });
			Send(pr.b, message, new Collision2D { other = pr.a, points = (ContactPoint2D[])pr.contacts.Clone() });
		}
		static void Trigger(Pair pr, string message) {
			Send(pr.a, message, pr.b);
			Send(pr.b, message, pr.a);
		}
		// to the collider's object and to its body's object
		static void Send(Collider2D c, string message, object arg) {
			if (ReferenceEquals(c.gameObject, null)) return;
			Host.Message(c.gameObject, message, arg);
			Rigidbody2D b = c.destroyed ? null : c.attachedRigidbody;
			if (b != null && b.gameObject != c.gameObject) Host.Message(b.gameObject, message, arg);
		}
	}
}
