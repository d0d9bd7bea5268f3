// Stand-in for UnityEngine.AudioSource: there is no sound device, so it logs what would play.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Debug.Log("play sound " + (clip ? clip.name : "none") + " at " + position + " volume " + volume);
	}
}
