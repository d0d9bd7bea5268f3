// Stand-in for UnityEngine.Camera, with a top-down stand-in renderer: screen point (x, y) looks straight down on world x, z.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main => System.Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.gameObject.tag == "MainCamera");

		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, 50, position.y), Vector3.down);
	}
}
