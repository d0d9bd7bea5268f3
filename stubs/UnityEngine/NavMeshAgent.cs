// Stand-in for UnityEngine.NavMeshAgent: walks straight to its destination (no navmesh, no avoidance).
namespace UnityEngine {
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 _velocity;
		Vector3? destination;

		public Vector3 velocity => enabled ? _velocity : Vector3.zero;
		public void SetDestination(Vector3 target) => destination = target;

		/// <summary>
		/// Forgets the destination; Unity's Stop only halts the agent, keeping its path.
		/// </summary>
		public void Stop() {
			destination = null;
			_velocity = Vector3.zero;
		}

		internal void step() {
			if (destination == null) return;
			Vector3 way = destination.Value - transform.position;
			if (way.magnitude <= stoppingDistance) {
				Stop();
				return;
			}
			float stride = System.Math.Min(speed * Time.deltaTime, way.magnitude);
			_velocity = way.normalized * speed;
			transform.position += way.normalized * stride;
		}
	}
}
