// Stand-in for UnityEngine's 2D physics parts: Rigidbody2D, Collider2D/BoxCollider2D, Collision2D, Physics2D
// (a point test for Raycast, OnCollisionEnter2D on first touch; a body falls under its gravityScale and stops on top
// of a collider it lands on; no other movement), and the 3D Collider/BoxCollider.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		internal float fall;	// its speed downwards, units a second
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal virtual Vector2 Size { get { return Vector2.one; } }
		internal bool Holds(Vector2 p)
		{
			Vector2 c = (Vector2)transform.position + offset, s = Size;
			return Mathf.Abs(p.x - c.x) <= s.x / 2 && Mathf.Abs(p.y - c.y) <= s.y / 2;
		}
		internal float Top { get { return transform.position.y + offset.y + Size.y / 2; } }
		// Overlapping or touching: a body resting on a collider stays in touch with it.
		internal bool Overlaps(Collider2D o)
		{
			Vector2 a = (Vector2)transform.position + offset, b = (Vector2)o.transform.position + o.offset;
			return Mathf.Abs(a.x - b.x) * 2 < Size.x + o.Size.x + Physics2D.Touch && Mathf.Abs(a.y - b.y) * 2 < Size.y + o.Size.y + Physics2D.Touch;
		}
	}

	// The box is centred on transform.position + offset; size is not scaled by the transform.
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Size { get { return size; } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal const float Gravity = 9.81f, Touch = 0.001f;

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed) list.Add((Collider2D)c);
			return list;
		}

		// With a zero direction: the first enabled 2D collider on an active object whose box holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (Collider2D c in Colliders())
				if (c.Holds(origin)) return new RaycastHit2D { collider = c, point = origin };
			return new RaycastHit2D();
		}

		// Bodies fall for a frame; then OnCollisionEnter2D to both objects when two colliders, one with a
		// Rigidbody2D, first touch.
		internal static void Collisions()
		{
			List<Collider2D> all = Colliders();
			foreach (Collider2D a in all)
				Fall(a, all);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
			{
				Collider2D a = all[i];
				if (a.GetComponent<Rigidbody2D>() == null) continue;
				for (int j = 0; j < all.Count; j++)
				{
					Collider2D b = all[j];
					if (a.gameObject == b.gameObject || (j < i && b.GetComponent<Rigidbody2D>() != null) || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Send(a, b);
					Send(b, a);
				}
			}
			touching = now;
		}

		// A body with gravity falls; landing on a collider that it was above, it stops on top of it.
		static void Fall(Collider2D a, List<Collider2D> all)
		{
			Rigidbody2D body = a.GetComponent<Rigidbody2D>();
			if (body == null || body.destroyed || body.gravityScale == 0) return;
			float bottom = a.Top - a.Size.y;
			body.fall += Gravity * body.gravityScale * Engine.FrameTime;
			a.transform.position -= new Vector3(0, body.fall * Engine.FrameTime, 0);
			Collider2D ground = null;
			foreach (Collider2D b in all)
				if (b.gameObject != a.gameObject && a.Overlaps(b) && bottom >= b.Top - Touch && (ground == null || b.Top > ground.Top)) ground = b;
			if (ground == null) return;
			a.transform.position += new Vector3(0, ground.Top - (a.Top - a.Size.y), 0);
			body.fall = 0;
		}

		static void Send(Collider2D to, Collider2D other)
		{
			if (to == null || other == null) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, "OnCollisionEnter2D", new object[] { new Collision2D { collider = other } });
		}
	}
}
