// Stand-in for Unity's physics, kept plain: every collider is an axis-aligned box (its center turns with its
// transform, its size does not); triggers, a CharacterController that rests on what it lands on, and rigidbodies
// that move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal Vector3 Center { get { return transform.position + transform.rotation * center; } }
		internal Vector3 Min { get { return Center - size / 2; } }
		internal Vector3 Max { get { return Center + size / 2; } }

		internal bool Overlaps(Collider o)
		{
			Vector3 a0 = Min, a1 = Max, b0 = o.Min, b1 = o.Max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public CharacterController controller;
		public Vector3 moveDirection;
		public Vector3 point;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Below = 4 }

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }
		float fallSpeed;

		public CollisionFlags Move(Vector3 motion)
		{
			float bottomBefore = Min.y;
			transform.position += motion;
			Collider[] solid = Physics.Colliders().Where(c => !c.isTrigger && c.transform.root != transform.root).ToArray();
			// it stands on the first top it crosses on the way down, or still stands over after a sideways move
			Collider floor = solid.Where(c => motion.y <= 0 && bottomBefore >= c.Max.y - 0.001f && Min.y <= c.Max.y + 0.001f
				&& Min.x < c.Max.x && c.Min.x < Max.x && Min.z < c.Max.z && c.Min.z < Max.z).OrderByDescending(c => c.Max.y).FirstOrDefault();
			isGrounded = floor != null;
			if (isGrounded) transform.position += new Vector3(0, floor.Max.y - Min.y, 0);
			// The controller has already moved the full motion even through walls. Side contacts
			// only send OnControllerColliderHit and the result is never Sides. Unity's
			// CharacterController stops and slides against obstacles.
			foreach (Collider c in solid)
				if (Overlaps(c) && !(bottomBefore >= c.Max.y - 0.001f && Math.Abs(Min.y - c.Max.y) < 0.001f))
				{
					var hit = new ControllerColliderHit { collider = c, controller = this, moveDirection = motion.normalized, point = c.Center };
					SendMessage("OnControllerColliderHit", hit);
				}
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}

		public bool SimpleMove(Vector3 speed)
		{
			fallSpeed -= 9.81f * Time.deltaTime;
			Move(new Vector3(speed.x * Time.deltaTime, fallSpeed * Time.deltaTime - 0.001f, speed.z * Time.deltaTime));
			if (isGrounded) fallSpeed = 0;
			return isGrounded;
		}
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static IEnumerable<Collider> Colliders() { return Engine.Active<Collider>().Where(c => c.enabled); }

		internal static void Clear() { touching.Clear(); }

		internal static void Step()
		{
			foreach (Rigidbody body in Engine.Active<Rigidbody>().ToArray())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += Vector3.down * 9.81f * Time.deltaTime;
				// Bodies move by their velocity with no collision response, so they pass through
				// solid colliders, unlike Unity's Rigidbody.
				body.transform.position += body.velocity * Time.deltaTime;
			}
			Collider[] all = Colliders().ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			// A pair needs only one trigger and different roots to raise events. Unity also
			// requires a Rigidbody on one of the two colliders.
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].transform.root != all[j].transform.root && all[i].Overlaps(all[j]))
						now.Add(Tuple.Create(all[i], all[j]));
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Notify(pair, "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
				if (pair.Item1 != null && pair.Item2 != null && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
					Notify(pair, "OnTriggerExit");
			touching = now;
		}

		static void Notify(Tuple<Collider, Collider> pair, string message)
		{
			Deliver(pair.Item1.gameObject, message, pair.Item2);
			Deliver(pair.Item2.gameObject, message, pair.Item1);
		}

		static void Deliver(GameObject target, string message, Collider other)
		{
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Engine.Call(mb, message, other);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 min = c.Min, max = c.Max;
				var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return Vector3.Distance(closest, position) <= radius;
			}).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (Collider c in Colliders())
			{
				float enter = 0, exit = float.MaxValue;
				Vector3 min = c.Min, max = c.Max;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t0 = (lo - o) / d, t1 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t0, t1));
					exit = Math.Min(exit, Math.Max(t0, t1));
					miss = enter > exit;
				}
				if (miss || inside || enter >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { distance = enter, point = origin + direction * enter, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
