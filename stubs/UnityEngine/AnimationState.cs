// Stand-in for UnityEngine.AnimationState.
namespace UnityEngine {
	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float length;
	}
}
