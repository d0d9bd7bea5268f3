// Stand-in for UnityEngine.MonoBehaviour: a script whose Awake, Start, Update and coroutines the engine runs.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void wake() {
			if (awoken || !gameObject.activeInHierarchy) return;
			awoken = true;
			Engine.call(this, "Awake");
		}

		/// Runs to the first yield at once, then one step a frame.
		public void StartCoroutine(string methodName, object value = null) {
			if (Engine.call(this, methodName, value) is IEnumerator routine) Engine.startCoroutine(this, methodName, routine);
		}

		public void StopCoroutine(string methodName) {
			Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
		}
	}
}
