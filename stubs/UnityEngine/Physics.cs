// Stand-in for the engine's physics: plain axis-aligned boxes, Rigidbody, triggers, collisions, raycasts and the camera ray.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		bool kinematic;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		public float mass { get; set; } = 1;
		public float drag { get; set; }

		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) { velocity = Vector3.zero; angularVelocity = Vector3.zero; } }
		}

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector3 newPosition) { transform.position = newPosition; }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
			else velocity += force / (mode == ForceMode.Force ? mass : 1) * Time.deltaTime;
		}

		internal Vector3 Frozen(Vector3 v)
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			return v;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		// The body on this object or on a parent.
		public new Rigidbody rigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}

		/// <summary>
		/// A collider that is not a box is a single point at its position here, unlike Unity, where
		/// each shape has its own extent.
		/// </summary>
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>
		/// The box stays aligned with the world axes whatever the rotation, unlike Unity, where a
		/// BoxCollider turns with its transform.
		/// </summary>
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = c - half;
			max = c + half;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> triggersBefore = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contactsBefore = new HashSet<(Collider, Collider)>();
		const float contactSlop = 1e-3f;

		internal static void Reset() { triggersBefore.Clear(); contactsBefore.Clear(); }

		static bool Moving(Rigidbody b) { return b && !b.isKinematic; }

		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			Rigidbody[] attached = colliders.Select(c => c.rigidbody).ToArray();
			Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>().Where(Moving).ToArray();
			float fastest = 0;
			foreach (Rigidbody b in bodies)
			{
				Vector3 v = b.velocity;
				if (b.useGravity) v.y -= 9.81f * dt;
				v = b.Frozen(v * Math.Max(0, 1 - b.drag * dt));
				b.velocity = v;
				fastest = Math.Max(fastest, v.magnitude * dt);
			}
			// Moves in small slices so that a fast body cannot pass through a thin one.
			int slices = Math.Min(50, Math.Max(1, (int)Math.Ceiling(fastest / 0.1f)));
			var triggers = new HashSet<(Collider, Collider)>();
			var contacts = new HashSet<(Collider, Collider)>();
			for (int slice = 0; slice < slices; slice++)
			{
				foreach (Rigidbody b in bodies) b.position += b.Frozen(b.velocity) * (dt / slices);
				for (int i = 0; i < colliders.Length; i++)
					for (int j = i + 1; j < colliders.Length; j++)
						Touch(colliders[i], attached[i], colliders[j], attached[j], triggers, contacts);
			}
			foreach (var pair in triggersBefore.Where(p => !triggers.Contains(p)).ToList())
				Both(pair, "OnTriggerExit", false);
			foreach (var pair in triggers.Where(p => !triggersBefore.Contains(p)).ToList())
				Both(pair, "OnTriggerEnter", false);
			// Step sends only Enter and Stay for contacts and no OnTriggerStay at all, unlike
			// Unity, which also sends OnCollisionExit and OnTriggerStay.
			foreach (var pair in contacts.ToList())
				Both(pair, contactsBefore.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter", true);
			triggersBefore = triggers;
			contactsBefore = contacts;
		}

		static void Both((Collider a, Collider b) pair, string message, bool collision)
		{
			if (!pair.a || !pair.b) return;
			if (pair.a.gameObject.activeInHierarchy)
				pair.a.gameObject.SendMessage(message, collision ? new Collision { collider = pair.b } : pair.b, SendMessageOptions.DontRequireReceiver);
			if (pair.b && pair.b.gameObject.activeInHierarchy)
				pair.b.gameObject.SendMessage(message, collision ? new Collision { collider = pair.a } : pair.a, SendMessageOptions.DontRequireReceiver);
		}

		static void Touch(Collider a, Rigidbody ra, Collider b, Rigidbody rb, HashSet<(Collider, Collider)> triggers, HashSet<(Collider, Collider)> contacts)
		{
			if (a.gameObject == b.gameObject) return;
			if (!ra && !rb || ra && ra == rb) return;
			a.Bounds(out Vector3 minA, out Vector3 maxA);
			b.Bounds(out Vector3 minB, out Vector3 maxB);
			Vector3 overlap = new Vector3(
				Math.Min(maxA.x, maxB.x) - Math.Max(minA.x, minB.x),
				Math.Min(maxA.y, maxB.y) - Math.Max(minA.y, minB.y),
				Math.Min(maxA.z, maxB.z) - Math.Max(minA.z, minB.z));
			if (a.isTrigger || b.isTrigger)
			{
				if ((ra || rb) && overlap.x > 0 && overlap.y > 0 && overlap.z > 0) triggers.Add((a, b));
				return;
			}
			if (!Moving(ra) && !Moving(rb)) return;
			if (overlap.x < -contactSlop || overlap.y < -contactSlop || overlap.z < -contactSlop) return;
			contacts.Add((a, b));
			if (overlap.x <= contactSlop || overlap.y <= contactSlop || overlap.z <= contactSlop) return;
			int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
			float sign = (minA[axis] + maxA[axis]) >= (minB[axis] + maxB[axis]) ? 1 : -1;
			float depth = overlap[axis];
			if (Moving(ra) && Moving(rb))
			{
				float ma = ra.mass, mb = rb.mass;
				Push(ra, axis, sign * depth * mb / (ma + mb));
				Push(rb, axis, -sign * depth * ma / (ma + mb));
				Vector3 va = ra.velocity, vb = rb.velocity;
				// When the two approach along the axis, velocities change as in a fully elastic
				// hit: with equal masses, speeds 3 and 0 become 0 and 3. Unity's default material
				// does not bounce.
				if ((va[axis] - vb[axis]) * sign < 0)
				{
					float ua = va[axis], ub = vb[axis];
					va[axis] = ((ma - mb) * ua + 2 * mb * ub) / (ma + mb);
					vb[axis] = ((mb - ma) * ub + 2 * ma * ua) / (ma + mb);
					ra.velocity = va;
					rb.velocity = vb;
				}
			}
			else if (Moving(ra)) Stop(ra, axis, sign * depth);
			else Stop(rb, axis, -sign * depth);
		}

		static void Push(Rigidbody body, int axis, float amount)
		{
			Vector3 p = body.position;
			p[axis] += amount;
			body.position = p;
		}

		// A body against a static or kinematic collider is pushed out and loses its velocity into it.
		static void Stop(Rigidbody body, int axis, float amount)
		{
			Push(body, axis, amount);
			Vector3 v = body.velocity;
			if (v[axis] * amount < 0) { v[axis] = 0; body.velocity = v; }
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				c.Bounds(out Vector3 min, out Vector3 max);
				float enter = 0, exit = float.MaxValue;
				bool missed = false;
				for (int k = 0; k < 3 && !missed; k++)
				{
					float o = ray.origin[k], d = ray.direction[k];
					if (Math.Abs(d) < 1e-8f) { if (o < min[k] || o > max[k]) missed = true; continue; }
					float t1 = (min[k] - o) / d, t2 = (max[k] - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					if (enter > exit) missed = true;
				}
				// Only boxes the ray enters: one around the origin is not hit.
				bool inside = ray.origin.x > min.x && ray.origin.x < max.x && ray.origin.y > min.y && ray.origin.y < max.y && ray.origin.z > min.z && ray.origin.z < max.z;
				if (missed || inside || enter > maxDistance || enter >= best) continue;
				best = enter;
				hit = new RaycastHit { collider = c, distance = enter, point = ray.origin + ray.direction * enter };
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;

		public static Camera main
		{
			// Picks the first enabled camera of any kind, unlike Unity, which looks for one tagged
			// MainCamera.
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
		}

		// As an orthographic camera.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float k = 2 * orthographicSize / Screen.height;
			Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) * k) + transform.up * ((position.y - Screen.height / 2f) * k);
			return new Ray(origin, transform.forward);
		}
	}
}
