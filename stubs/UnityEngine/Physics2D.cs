// Stand-in for the Unity engine's 2D physics: bodies that move by their velocity and slow by their drag,
// circle and box colliders (axis-aligned, scaled by their transform, rotation ignored), bounces off solid
// colliders, trigger and collision messages, and raycasts. No gravity, rotation dynamics or joints.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode2D { Force, Impulse }
	public partial class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag, mass = 1f, angularVelocity;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		/** A force changes the velocity by one fixed step's worth at once; an impulse by itself. */
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime; }
		public void AddTorque(float torque) { angularVelocity += torque / mass; }
	}
	public partial class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
	}
	public partial class CircleCollider2D : Collider2D { public float radius = 0.5f; }
	public partial class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
	public struct ContactPoint2D { public Vector2 point; public Vector2 normal; }
	public partial class Collision2D {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}
	public struct RaycastHit2D {
		public Vector2 point;
		public Collider2D collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	/**
	 * Each fixed step: every body on an active object is slowed by its drag (v *= 1/(1+drag*dt)) and moved by its
	 * velocity in sub-steps no longer than a quarter of its smallest collider; after each sub-step a body's colliders
	 * that overlap a solid collider are pushed out along the contact normal and the velocity is reflected on it.
	 * Then the messages go out: OnCollisionEnter2D for a new solid contact, OnTriggerEnter2D / Stay2D / Exit2D for
	 * overlaps with triggers, to the scripts of both objects (the body's first). Bodies on inactive objects stand still.
	 */
	public static partial class Physics2D {
		const float Skin = 0.01f;
		static Dictionary<(Collider2D, Collider2D), ContactPoint2D> touching = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();

		internal static void Simulate(float step) {
			Still();
			var colliders = (Collider2D[])Engine.FindObjects(typeof(Collider2D), false);
			var now = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();
			foreach (Rigidbody2D body in (Rigidbody2D[])Engine.FindObjects(typeof(Rigidbody2D), false)) {
				body.velocity *= 1f / (1f + step * body.drag);
				Collider2D[] own = Array.FindAll(colliders, c => c.gameObject == body.gameObject);
				float extent = float.MaxValue;
				foreach (Collider2D c in own) { Shape(c, out _, out Vector2 half, out bool circle); extent = Mathf.Min(extent, circle ? half.x : Mathf.Min(half.x, half.y)); }
				float length = body.velocity.magnitude * step;
				int n = own.Length == 0 || extent <= 0 ? 1 : Mathf.Clamp(Mathf.CeilToInt(Mathf.Min(length / (extent * 0.25f), 200f)), 1, 200);
				for (int i = 0; i < n; i++) {
					body.position += body.velocity * (step / n);
					foreach (Collider2D a in own) foreach (Collider2D b in colliders) {
						if (b.gameObject == body.gameObject) continue;
						float depth = Contact(a, b, out Vector2 normal, out Vector2 point);
						bool trigger = a.isTrigger || b.isTrigger;
						if (!Has(now, a, b) && (depth > 0 || (!trigger && depth > -Skin && Has(touching, a, b)))) now[(a, b)] = new ContactPoint2D { point = point, normal = normal };
						if (trigger || depth <= 0) continue;
						body.position += normal * depth;
						float into = Vector2.Dot(body.velocity, normal);
						if (into < 0) body.velocity -= normal * (2 * into);
					}
				}
			}
			foreach (var pair in now) {
				Collider2D a = pair.Key.Item1, b = pair.Key.Item2;
				if (a.isTrigger || b.isTrigger) {
					string message = Has(touching, a, b) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Tell(a, message, b);
					Tell(b, message, a);
				}
				else if (!Has(touching, a, b)) {
					ContactPoint2D c = pair.Value;
					Tell(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, collider = b, contacts = new[] { c } });
					Tell(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, collider = a, contacts = new[] { new ContactPoint2D { point = c.point, normal = -c.normal } } });
				}
			}
			foreach (var pair in touching) {
				Collider2D a = pair.Key.Item1, b = pair.Key.Item2;
				if ((a.isTrigger || b.isTrigger) && !Has(now, a, b)) { Tell(a, "OnTriggerExit2D", b); Tell(b, "OnTriggerExit2D", a); }
			}
			touching = now;
			Still();
		}

		/** Bodies on inactive objects are not simulated and stand still. */
		static void Still() {
			foreach (Rigidbody2D body in (Rigidbody2D[])Engine.FindObjects(typeof(Rigidbody2D), true))
				if (!body.gameObject.activeInHierarchy) { body.velocity = Vector2.zero; body.angularVelocity = 0f; }
		}

		static bool Has(Dictionary<(Collider2D, Collider2D), ContactPoint2D> pairs, Collider2D a, Collider2D b) {
			return pairs.ContainsKey((a, b)) || pairs.ContainsKey((b, a));
		}

		/** Sends a message to every script on the collider's object, if it is still there and active. */
		static void Tell(Collider2D to, string message, object arg) {
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour script in to.GetComponents<MonoBehaviour>()) Engine.Send(script, message, arg);
		}

		/** The collider in world space: its centre and its half size (for a circle, half.x is the radius). */
		static void Shape(Collider2D c, out Vector2 center, out Vector2 half, out bool circle) {
			Vector3 s = c.transform.lossyScale;
			Vector2 scale = new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
			center = (Vector2)c.transform.position + Vector2.Scale(new Vector2(s.x, s.y), c.offset);
			circle = c is CircleCollider2D;
			half = circle ? Vector2.one * (((CircleCollider2D)c).radius * Mathf.Max(scale.x, scale.y)) : Vector2.Scale(scale, ((BoxCollider2D)c).size) / 2;
		}

		/**
		 * How deep a overlaps b (negative when apart), the normal that pushes a out of b,
		 * and the contact point (on b's surface).
		 */
		static float Contact(Collider2D a, Collider2D b, out Vector2 normal, out Vector2 point) {
			Shape(a, out Vector2 ca, out Vector2 ha, out bool circleA);
			Shape(b, out Vector2 cb, out Vector2 hb, out bool circleB);
			if (circleA && circleB) {
				Vector2 d = ca - cb;
				float dist = d.magnitude;
				normal = dist > 1e-6f ? d / dist : Vector2.up;
				point = cb + normal * hb.x;
				return ha.x + hb.x - dist;
			}
			if (!circleA && circleB) {
				float depth = CircleBox(cb, hb.x, ca, ha, out Vector2 n, out point);
				normal = -n;
				return depth;
			}
			if (circleA) return CircleBox(ca, ha.x, cb, hb, out normal, out point);
			Vector2 delta = ca - cb;
			float ox = ha.x + hb.x - Mathf.Abs(delta.x), oy = ha.y + hb.y - Mathf.Abs(delta.y);
			normal = ox < oy ? new Vector2(Mathf.Sign(delta.x), 0) : new Vector2(0, Mathf.Sign(delta.y));
			Vector2 min = new Vector2(Mathf.Max(ca.x - ha.x, cb.x - hb.x), Mathf.Max(ca.y - ha.y, cb.y - hb.y));
			Vector2 max = new Vector2(Mathf.Min(ca.x + ha.x, cb.x + hb.x), Mathf.Min(ca.y + ha.y, cb.y + hb.y));
			point = (min + max) / 2;
			return Mathf.Min(ox, oy);
		}

		/** A circle against a box: depth, the normal from the box to the circle, and the point on the box. */
		static float CircleBox(Vector2 c, float r, Vector2 bc, Vector2 bh, out Vector2 normal, out Vector2 point) {
			Vector2 local = c - bc;
			Vector2 q = new Vector2(Mathf.Clamp(local.x, -bh.x, bh.x), Mathf.Clamp(local.y, -bh.y, bh.y));
			Vector2 d = local - q;
			float dist = d.magnitude;
			if (dist > 1e-6f) {
				normal = d / dist;
				point = bc + q;
				return r - dist;
			}
			// the centre is inside the box: out through the nearest face
			float fx = bh.x - Mathf.Abs(local.x), fy = bh.y - Mathf.Abs(local.y);
			normal = fx < fy ? new Vector2(Mathf.Sign(local.x), 0) : new Vector2(0, Mathf.Sign(local.y));
			point = bc + (fx < fy ? new Vector2(normal.x * bh.x, local.y) : new Vector2(local.x, normal.y * bh.y));
			return r + Mathf.Min(fx, fy);
		}

		/**
		 * The nearest active, enabled collider (triggers too) on a layer of layerMask with its z within [minDepth, maxDepth]
		 * that the ray meets within distance; a ray starting inside a collider hits it at the origin.
		 */
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth) {
			var hit = new RaycastHit2D();
			Vector2 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider2D c in (Collider2D[])Engine.FindObjects(typeof(Collider2D), false)) {
				float z = c.transform.position.z;
				if ((layerMask & 1 << c.gameObject.layer) == 0 || z < minDepth || z > maxDepth) continue;
				float t = Enter(c, origin, dir);
				if (t >= 0 && t <= distance && t < best) { best = t; hit.point = origin + dir * t; hit.collider = c; }
			}
			return hit;
		}

		/** Where along the ray it enters the collider, or -1. */
		static float Enter(Collider2D c, Vector2 o, Vector2 d) {
			Shape(c, out Vector2 center, out Vector2 half, out bool circle);
			if (circle) {
				Vector2 m = o - center;
				float b = Vector2.Dot(m, d), cc = m.sqrMagnitude - half.x * half.x;
				if (cc <= 0) return 0;
				float disc = b * b - cc;
				return b > 0 || disc < 0 ? -1 : -b - Mathf.Sqrt(disc);
			}
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 2; i++) {
				float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = (i == 0 ? center.x : center.y) - (i == 0 ? half.x : half.y), hi = lo + 2 * (i == 0 ? half.x : half.y);
				if (Mathf.Abs(di) < 1e-6f) { if (oi < lo || oi > hi) return -1; continue; }
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
				if (tmin > tmax) return -1;
			}
			return tmin;
		}
	}
}
