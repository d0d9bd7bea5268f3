using UnityEngine;

/// <summary>
/// A trigger zone that switches the camera to its path while the current avatar stands in it.
/// </summary>
public class CameraSwitchTrigger : MonoBehaviour {

	public CameraPathAnimator animator;

	void OnTriggerEnter(Collider other) {
		GameAvatar avatar = other.GetComponent<GameAvatar>();
		if (avatar && avatar == InventoryManager.GetInstance().currentAvatar){
			avatar.oldAnimator = avatar.currentAnimator;
			avatar.currentTrigger = this;
			CameraManager.GetInstance().changePath(animator);
		}
	}

	void OnTriggerExit(Collider other) {
		GameAvatar avatar = other.GetComponent<GameAvatar>();
		if (avatar && avatar.currentTrigger == this){
			CameraManager.GetInstance().setAnimatorBack(avatar.oldAnimator);
			avatar.currentTrigger = null;
		}
	}
}
