// Stand-in for UnityEngine.MeshRenderer: only switched on and off.
namespace UnityEngine {
	public class MeshRenderer : Behaviour {
	}
}
