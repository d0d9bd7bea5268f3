// Stand-in for UnityEngine.Input: the host sets the pointer.
namespace UnityEngine {
	public static class Input {
		public static Vector3 mousePosition;
	}
}
