// Stand-in for UnityEngine.AnimationEvent.
namespace UnityEngine {
	public class AnimationEvent {
		public string functionName;
		public string stringParameter;
		public float time;
	}
}
