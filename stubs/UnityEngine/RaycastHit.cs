// Stand-in for UnityEngine.RaycastHit.
namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		/// <summary>
		/// With no collider this throws; Unity's gives null.
		/// </summary>
		public Transform transform => collider.transform;
	}
}
