// Stand-in for the Unity engine: 2D colliders and point tests in world space (rotation is ignored).
using System;

namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>
		/// The enabled collider on a live object that contains the point; of several, the one with
		/// the smallest z (on a tie the last created).
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			float bestZ = float.PositiveInfinity;
			foreach (Component c in Runtime.Components)
			{
				if (c is Collider2D col && col.OverlapPoint(point))
				{
					float z = col.transform.position.z;
					if (z <= bestZ)
					{
						best = col;
						bestZ = z;
					}
				}
			}
			return best;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }

		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		/// <summary>
		/// False when the collider is disabled or its object is not active.
		/// </summary>
		public bool OverlapPoint(Vector2 point) => !removed && enabled && gameObject.Live && Contains(point);

		internal virtual bool Contains(Vector2 point) => false;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		// Centred at position + offset, both size and offset scaled by the object's world scale.
		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 center = transform.position + Vector3.Scale(offset, scale);
				Vector3 extent = Vector3.Scale(size, scale);
				return new Bounds(new Vector3(center.x, center.y, transform.position.z), new Vector3(Math.Abs(extent.x), Math.Abs(extent.y), 0));
			}
		}

		internal override bool Contains(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		// Local points, scaled by the object's world scale and moved to its position.
		public Vector2[] points { get; set; } = new Vector2[0];

		Vector2[] WorldPoints()
		{
			Vector3 scale = transform.lossyScale;
			Vector3 position = transform.position;
			var world = new Vector2[points.Length];
			for (int i = 0; i < world.Length; i++)
			{
				world[i] = new Vector2(position.x + (points[i].x + offset.x) * scale.x, position.y + (points[i].y + offset.y) * scale.y);
			}
			return world;
		}

		public override Bounds bounds
		{
			get
			{
				Vector2[] world = WorldPoints();
				if (world.Length == 0) return base.bounds;
				Vector2 lo = world[0], hi = world[0];
				foreach (Vector2 p in world)
				{
					lo = new Vector2(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y));
					hi = new Vector2(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y));
				}
				return new Bounds(new Vector3((lo.x + hi.x) / 2, (lo.y + hi.y) / 2, transform.position.z), new Vector3(hi.x - lo.x, hi.y - lo.y, 0));
			}
		}

		// Even-odd rule: count the edges a ray to the right crosses.
		internal override bool Contains(Vector2 point)
		{
			Vector2[] world = WorldPoints();
			bool inside = false;
			for (int i = 0, j = world.Length - 1; i < world.Length; j = i++)
			{
				Vector2 a = world[i], b = world[j];
				if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
			}
			return inside;
		}
	}
}
