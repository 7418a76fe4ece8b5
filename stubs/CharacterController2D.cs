// Stand-in for Prime31's CharacterController2D (outside code): a small working replacement written
// from its callers in src/. It moves its object's box, stopping at colliders in platformMask.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		public event Action<RaycastHit2D> onControllerCollidedEvent;
		public event Action<Collider2D> onTriggerEnterEvent;
		public event Action<Collider2D> onTriggerExitEvent;

		public LayerMask platformMask = 0;
		/// <summary>
		/// Move only clears this flag here, since this stub has no one-way platforms; Prime31's
		/// controller uses it to let the object pass the platforms in its oneWayPlatformMask.
		/// </summary>
		public bool ignoreOneWayPlatformsThisFrame;
		public Vector3 velocity;
		public bool isGrounded { get; private set; }

		const float skin = 0.02f;

		/// <summary>Moves horizontally, then vertically, each as far as the first solid collider allows.</summary>
		public void move(Vector3 deltaMovement)
		{
			var hits = new List<RaycastHit2D>();
			Vector3 start = transform.position;
			isGrounded = false;
			deltaMovement.x = Sweep(deltaMovement.x, true, hits);
			transform.position = transform.position + new Vector3(deltaMovement.x, 0f);
			deltaMovement.y = Sweep(deltaMovement.y, false, hits);
			transform.position = transform.position + new Vector3(0f, deltaMovement.y);
			if (Time.deltaTime > 0f)
				velocity = (transform.position - start) * (1f / Time.deltaTime);
			ignoreOneWayPlatformsThisFrame = false;
			foreach (RaycastHit2D hit in hits)
				onControllerCollidedEvent?.Invoke(hit);
		}

		float Sweep(float delta, bool horizontal, List<RaycastHit2D> hits)
		{
			if (delta == 0f)
				return 0f;
			GetComponent<BoxCollider2D>().Box(out Vector2 min, out Vector2 max);
			Collider2D blocker = null;
			float wanted = delta;
			foreach (Collider2D c in Physics2D.Colliders())
			{
				if (c.isTrigger || c.go == gameObject || (platformMask & (1 << c.go.layer)) == 0)
					continue;
				c.Box(out Vector2 cmin, out Vector2 cmax);
				float across = horizontal ? Math.Min(max.y, cmax.y) - Math.Max(min.y, cmin.y) : Math.Min(max.x, cmax.x) - Math.Max(min.x, cmin.x);
				if (across <= skin)
					continue;
				float room = horizontal
					? (delta > 0f ? cmin.x - max.x : cmax.x - min.x)
					: (delta > 0f ? cmin.y - max.y : cmax.y - min.y);
				// Only what lies ahead and is not already overlapped can block.
				if (delta > 0f ? room >= -skin && room < delta : room <= skin && room > delta)
				{
					delta = Math.Abs(room) < skin ? 0f : room;
					blocker = c;
				}
			}
			if (blocker != null)
			{
				if (!horizontal && wanted < 0f)
					isGrounded = true;
				var normal = horizontal ? new Vector2(-Math.Sign(wanted), 0f) : new Vector2(0f, -Math.Sign(wanted));
				// The hit point here is the object's own position, not a point on the blocker as
				// in Prime31's raycast hits.
				hits.Add(new RaycastHit2D { collider = blocker, normal = normal, point = transform.position });
			}
			return delta;
		}

		void OnTriggerEnter2D(Collider2D col) => onTriggerEnterEvent?.Invoke(col);
		void OnTriggerExit2D(Collider2D col) => onTriggerExitEvent?.Invoke(col);
	}
}
