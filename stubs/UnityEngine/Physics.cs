// Stand-in for the Unity engine: box colliders as axis-aligned boxes, raycasts and ignored pairs.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Raycast tests each collider of the active objects on the mask as a box built from position
	/// and scale, and keeps the nearest entry.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		// Touching faces is no overlap.
		internal bool Overlaps(Collider other)
		{
			Vector3 aMin, aMax, bMin, bMax;
			Bounds(out aMin, out aMax);
			other.Bounds(out bMin, out bMax);
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			// Rotation is ignored, so the box stays aligned to the world axes, while a Unity
			// BoxCollider turns with its transform.
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
			min = middle - half;
			max = middle + half;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		internal float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		// The nearest enabled collider on the mask that the ray enters within the distance; one holding the
		// origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			direction.Normalize();
			foreach (Collider c in Engine.Active().Where(g => (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<Collider>()))
				if (c.enabled && !c.destroyed) {
					Vector3 min, max;
					c.Bounds(out min, out max);
					float enter = 0, exit = float.MaxValue;
					bool inside = true;
					for (int axis = 0; axis < 3; axis++) {
						float o = origin[axis], d = direction[axis], lo = min[axis], hi = max[axis];
						inside &= o > lo && o < hi;
						if (Math.Abs(d) < 1e-6f) {
							if (o <= lo || o >= hi) exit = -1;
							continue;
						}
						float t1 = (lo - o) / d, t2 = (hi - o) / d;
						enter = Math.Max(enter, Math.Min(t1, t2));
						exit = Math.Min(exit, Math.Max(t1, t2));
					}
					if (!inside && enter <= exit && enter <= distance && enter < hit.distance)
						hit = new RaycastHit { collider = c, distance = enter };
				}
			return hit.collider != null;
		}

		public static void IgnoreCollision(Collider a, Collider b) { Engine.ignored.Add((a, b)); }
	}
}
