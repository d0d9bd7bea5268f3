// Stand-in for UnityEngine.AnimatorStateInfo.
namespace UnityEngine {
	public struct AnimatorStateInfo {
		string state;
		public AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) => state == name;
	}
}
