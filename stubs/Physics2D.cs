// Stand-in for the Unity engine's 2D physics (part of the engine's stand-in): box colliders, line
// casts, trigger messages and falling bodies, only as far as src/ calls them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 boxSize => Vector2.zero;

		/// <summary>The object's position plus offset; the size scaled by the absolute world scale.</summary>
		internal void Box(out Vector2 min, out Vector2 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector2 centre = (Vector2)transform.position + offset;
			// Rotation is ignored in this stub, so a turned object's box stays upright; Unity's
			// BoxCollider2D turns with its object.
			var half = new Vector2(Math.Abs(boxSize.x * scale.x) / 2f, Math.Abs(boxSize.y * scale.y) / 2f);
			min = centre - half;
			max = centre + half;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		internal override Vector2 boxSize => size;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal;
		public float distance, fraction;
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1f;
		public Vector2 velocity;
		Vector2 force;
		float torque, angularVelocity;

		public void AddForce(Vector2 force) => this.force += force;
		public void AddTorque(float torque) => this.torque += torque;

		/// <summary>A body that isn't kinematic falls under gravity and moves by its velocity (mass 1).</summary>
		internal void Step(float dt)
		{
			// Bodies move through colliders in this stub, whereas a dynamic Rigidbody2D in Unity
			// collides with them.
			velocity += (Physics2D.gravity * gravityScale + force) * dt;
			angularVelocity += torque * dt;
			force = Vector2.zero;
			torque = 0f;
			transform.position = transform.position + (Vector3)(velocity * dt);
			transform.Rotate(0f, 0f, angularVelocity * dt);
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		const float contact = 0.01f;
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static List<Collider2D> Colliders() =>
			Host.Live().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => LinecastAll(start, end, layerMask).FirstOrDefault();

		/// <summary>Every enabled collider of an active object whose layer is in the mask, nearest first; a start inside counts.</summary>
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
		{
			var hits = new List<RaycastHit2D>();
			Vector2 d = end - start;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y);
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.go.layer)) == 0)
					continue;
				c.Box(out Vector2 min, out Vector2 max);
				float enter = 0f, exit = 1f;
				Vector2 normal = length > 0f ? d * (-1f / length) : Vector2.zero;
				if (Clip(start.x, d.x, min.x, max.x, ref enter, ref exit, ref normal, new Vector2(-Math.Sign(d.x), 0f))
					&& Clip(start.y, d.y, min.y, max.y, ref enter, ref exit, ref normal, new Vector2(0f, -Math.Sign(d.y))))
					hits.Add(new RaycastHit2D { collider = c, fraction = enter, distance = enter * length, point = start + d * enter, normal = normal });
			}
			return hits.OrderBy(h => h.fraction).ToArray();
		}

		static bool Clip(float s, float d, float min, float max, ref float enter, ref float exit, ref Vector2 normal, Vector2 side)
		{
			if (d == 0f)
				return s >= min && s <= max;
			float t0 = (min - s) / d, t1 = (max - s) / d;
			if (t0 > t1)
				(t0, t1) = (t1, t0);
			if (t0 > enter)
			{
				enter = t0;
				normal = side;
			}
			exit = Math.Min(exit, t1);
			return enter <= exit;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			a.Box(out Vector2 amin, out Vector2 amax);
			b.Box(out Vector2 bmin, out Vector2 bmax);
			return amin.x <= bmax.x + contact && bmin.x <= amax.x + contact && amin.y <= bmax.y + contact && bmin.y <= amax.y + contact;
		}

		/// <summary>Bodies fall; then overlapping pairs, one a trigger, get OnTriggerEnter2D once and OnTriggerExit2D when they part, unless one was destroyed.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.Live())
				if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body && !body.isKinematic)
					body.Step(dt);
			List<Collider2D> all = Colliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					// Any overlapping pair that includes a trigger gets messages in this stub;
					// Unity sends them only when one of the two has a Rigidbody2D.
					if ((a.isTrigger || b.isTrigger) && a.go != b.go && Overlap(a, b))
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			foreach (var pair in now)
				if (!touching.Contains(pair))
					Send(pair, "OnTriggerEnter2D");
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2)
					Send(pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Send((Collider2D a, Collider2D b) pair, string message)
		{
			Tell(pair.a, pair.b, message);
			Tell(pair.b, pair.a, message);
		}

		static void Tell(Collider2D self, Collider2D other, string message)
		{
			if (!self.go.inScene)
				return;
			foreach (MonoBehaviour mb in self.go.components.OfType<MonoBehaviour>().ToArray())
				Host.Call(mb, message, other);
		}
	}
}
