// Stand-in for UnityEngine.Skybox.
namespace UnityEngine {
	public class Skybox : Behaviour {
		public Material material;
	}
}
