// Stand-in for UnityEngine.Physics: rays against the colliders' boxes.
using System;

namespace UnityEngine {
	public static class Physics {
		/// The nearest hit among enabled colliders of active objects on the mask's layers.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// A ray that starts inside a box hits it at distance 0; Unity's Raycast skips
				// colliders containing the origin.
				float near = 0, far = best;
				if (slab(ray.origin.x, ray.direction.x, c.min.x, c.max.x, ref near, ref far) && slab(ray.origin.y, ray.direction.y, c.min.y, c.max.y, ref near, ref far) && slab(ray.origin.z, ray.direction.z, c.min.z, c.max.z, ref near, ref far)) {
					best = near;
					hit.collider = c;
					hit.point = ray.origin + ray.direction * near;
				}
			}
			return hit.collider != null;
		}

		static bool slab(float origin, float direction, float min, float max, ref float near, ref float far) {
			if (Math.Abs(direction) < 1e-6f) return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
