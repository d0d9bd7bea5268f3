/*
 * Holds the sound-effect and music volumes, loads them from PlayerPrefs on Awake with a default of
 * 1 and writes them back with saveVolumes. Clips are played one-shot at the camera or at a given
 * position, scaled by volumeSFX.
 */
using UnityEngine;

/// <summary>
/// The saved volumes, and the game's sounds.
/// </summary>
public class AudioManager : MonoBehaviour {

	public float volumeSFX = 1;
	public float volumeMusic = 1;
	public AudioClip onItemBackToInventory;
	public AudioClip[] clips;

	private static AudioManager instance = null;

	public static AudioManager GetInstance()
	{
		// The first call searches the scene and caches the result for later calls.
		if (instance == null)
			instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
		return instance;
	}

	void Awake () {
		volumeSFX = PlayerPrefs.GetFloat("volumeSFX", 1);
		volumeMusic = PlayerPrefs.GetFloat("volumeMusic", 1);
	}

	public void saveVolumes(){
		PlayerPrefs.SetFloat("volumeSFX", volumeSFX);
		PlayerPrefs.SetFloat("volumeMusic", volumeMusic);
		PlayerPrefs.Save();
	}

	public void playGUISound(AudioClip clip){
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, volumeSFX);
	}

	public void playSFXatPosition(int soundID, Vector3 position){
		// soundID indexes clips, so a portal's soundID must fall inside the array.
		AudioSource.PlayClipAtPoint(clips[soundID], position, volumeSFX);
	}
}
