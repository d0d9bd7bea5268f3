// Stand-in for UnityEngine.GUI: nothing is drawn, a renderer is not rebuilt.
namespace UnityEngine {
	public static class GUI {
		public static int depth;
		public static Color color;
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
