// Stand-in for the Unity engine: 2D bodies moved by velocity and gravity, colliders with trigger and
// collision messages when they start to overlap, and line casts against layer masks. No collision
// response: bodies pass through each other.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime) / mass);
		}
		internal void Step(float dt)
		{
			if (bodyType == RigidbodyType2D.Static) return;
			// Gravity is a fixed 9.81 downward, scaled by gravityScale. Unity reads it from
			// Physics2D.gravity, which can be changed.
			if (bodyType == RigidbodyType2D.Dynamic) velocity = velocity + Vector2.down * (9.81f * gravityScale * dt);
			transform.position = transform.position + (Vector3)(velocity * dt);
			if (angularVelocity != 0)
			{
				Vector3 e = transform.eulerAngles;
				e.z += angularVelocity * dt;
				transform.eulerAngles = e;
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
				return null;
			}
		}
		internal Vector2 Center
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
			}
		}
		// Half the width and height of the box the collider fills; a circle gives its radius twice.
		internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
		internal virtual bool Circle { get { return false; } }
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 HalfSize
		{
			get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f; }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 HalfSize
		{
			get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
		}
		internal override bool Circle { get { return true; } }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>
		/// The default mask of -1 includes every layer, even Ignore Raycast, which Unity's default
		/// leaves out. The hit carries only its collider, with no point, normal or distance.
		/// </summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
		{
			var best = new RaycastHit2D();
			float bestT = float.MaxValue;
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = Cross(c, start, end);
				if (t >= 0 && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D { collider = c };
				}
			}
			return best;
		}

		// The fraction along start..end where the segment first meets the collider, or -1.
		static float Cross(Collider2D c, Vector2 a, Vector2 b)
		{
			Vector2 center = c.Center, half = c.HalfSize, d = b - a;
			if (c.Circle)
			{
				Vector2 f = a - center;
				float qa = d.x * d.x + d.y * d.y, qb = 2 * (f.x * d.x + f.y * d.y), qc = f.x * f.x + f.y * f.y - half.x * half.x;
				if (qc <= 0) return 0;
				float disc = qb * qb - 4 * qa * qc;
				if (qa == 0 || disc < 0) return -1;
				float t = (-qb - (float)Math.Sqrt(disc)) / (2 * qa);
				return t >= 0 && t <= 1 ? t : -1;
			}
			float tMin = 0, tMax = 1;
			if (!Slab(a.x, d.x, center.x - half.x, center.x + half.x, ref tMin, ref tMax)) return -1;
			if (!Slab(a.y, d.y, center.y - half.y, center.y + half.y, ref tMin, ref tMax)) return -1;
			return tMin;
		}
		static bool Slab(float a, float d, float min, float max, ref float tMin, ref float tMax)
		{
			if (Math.Abs(d) < 1e-9f) return a >= min && a <= max;
			float t1 = (min - a) / d, t2 = (max - a) / d;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			tMin = Math.Max(tMin, t1);
			tMax = Math.Min(tMax, t2);
			return tMin <= tMax;
		}

		internal static List<Collider2D> Colliders()
		{
			var list = new List<Collider2D>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D col && col.Live) list.Add(col);
			return list;
		}

		internal static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector2 ca = a.Center, cb = b.Center, ha = a.HalfSize, hb = b.HalfSize;
			if (a.Circle && b.Circle) return (ca - cb).magnitude < ha.x + hb.x;
			if (a.Circle || b.Circle)
			{
				Vector2 cc = a.Circle ? ca : cb, bc = a.Circle ? cb : ca, bh = a.Circle ? hb : ha;
				float r = a.Circle ? ha.x : hb.x;
				var nearest = new Vector2(Math.Max(bc.x - bh.x, Math.Min(cc.x, bc.x + bh.x)), Math.Max(bc.y - bh.y, Math.Min(cc.y, bc.y + bh.y)));
				return (nearest - cc).magnitude < r;
			}
			// Boxes stay axis-aligned whatever the rotation, unlike Unity, whose box colliders
			// turn with the transform.
			return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
		}
	}
}
