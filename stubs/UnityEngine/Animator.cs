// Stand-in for UnityEngine.Animator and the avatars' controller: a pending trigger enters the state of its name once "velocity" is 0; any other state than idle goes back to idle after 1 s.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string trigger;
		string state = "idle";
		float stateTime;

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetTrigger(string name) => trigger = name;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

		internal void step() {
			stateTime += Time.deltaTime;
			if (trigger != null && !(parameters.TryGetValue("velocity", out object v) && (float)v != 0)) {
				state = trigger;
				trigger = null;
				stateTime = 0;
			} else if (state != "idle" && stateTime >= 1) {
				state = "idle";
			}
		}
	}
}
