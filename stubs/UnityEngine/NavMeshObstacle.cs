// Stand-in for UnityEngine.NavMeshObstacle: only switched on and off.
namespace UnityEngine {
	public class NavMeshObstacle : Behaviour {
	}
}
