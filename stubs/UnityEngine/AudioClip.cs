// Stand-in for UnityEngine.AudioClip: a plain asset.
namespace UnityEngine {
	public class AudioClip : Object {
	}
}
