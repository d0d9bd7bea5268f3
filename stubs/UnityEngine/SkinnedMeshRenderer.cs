// Stand-in for UnityEngine.SkinnedMeshRenderer: only switched on and off.
namespace UnityEngine {
	public class SkinnedMeshRenderer : Behaviour {
	}
}
