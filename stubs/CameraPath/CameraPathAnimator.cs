// Stand-in for the Camera Path package's CameraPathAnimator: plays an object along the CameraPath on its object.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour {
	public enum animationModes { once, reverse }
	public enum orientationModes { custom, fixedOrientation, followpath, reverseFollowpath, followTransform, target }
	public delegate void AnimationFinishedEventHandler();
	public event AnimationFinishedEventHandler AnimationFinishedEvent;

	public Transform animationObject;
	public animationModes animationMode;
	public orientationModes orientationMode;
	public Transform orientationTarget;
	public float percentage;
	public float duration = 1;
	bool playing;

	public CameraPath cameraPath => GetComponent<CameraPath>();

	public void Seek(float value) {
		percentage = value;
	}

	public void Play() {
		playing = true;
	}

	public Quaternion GetAnimatedOrientation(float percent, bool ignoreNormalise) {
		Vector3 ahead = cameraPath.GetPathPosition(Mathf.Clamp01(percent + 0.01f)) - cameraPath.GetPathPosition(Mathf.Clamp01(percent - 0.01f));
		switch (orientationMode) {
		case orientationModes.followpath:
			return Quaternion.LookRotation(ahead);
		case orientationModes.reverseFollowpath:
			return Quaternion.LookRotation(-ahead);
		case orientationModes.target:
			return Quaternion.LookRotation(orientationTarget.position - cameraPath.GetPathPosition(percent));
		}
		return transform.rotation;
	}

	void Update() {
		if (!playing) return;
		bool reverse = animationMode == animationModes.reverse;
		percentage = Mathf.Clamp01(percentage + (reverse ? -Time.deltaTime : Time.deltaTime) / duration);
		if (animationObject) {
			animationObject.position = cameraPath.GetPathPosition(percentage);
			animationObject.rotation = GetAnimatedOrientation(percentage, false);
		}
		if (percentage == (reverse ? 0 : 1)) {
			playing = false;
			if (AnimationFinishedEvent != null) AnimationFinishedEvent();
		}
	}
}
