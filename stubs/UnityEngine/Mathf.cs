// Stand-in for UnityEngine.Mathf.
namespace UnityEngine {
	public static class Mathf {
		public const float Deg2Rad = (float)(System.Math.PI / 180);
		public const float Rad2Deg = (float)(180 / System.Math.PI);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
	}
}
