// Stand-in for UnityEngine.Collider: a box of size centred on its transform.
namespace UnityEngine {
	public class Collider : Behaviour {
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;

		internal bool overlaps(Collider other) {
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}
}
