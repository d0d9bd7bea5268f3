// Stand-in for UnityEngine.Time: a fixed frame of 0.02 s.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime = 0.02f;
		public static float timeScale = 1;
	}
}
