using UnityEngine;

/// <summary>
/// Beside a CameraPathAnimator: how the camera follows the player on that path.
/// </summary>
public class CameraPathTuning : MonoBehaviour {

	// Looked up for the player's nearest point instead of the path itself.
	public CameraPath cameraTargetPath;
	public bool inverted = false;
	// Switches to this path at once, with no blend.
	public bool followPlayer = false;
	// Holds the camera at this object's position.
	public GameObject panoramicPosition;
}
