/*
 * Checks how the main camera follows the avatar Jon on the hall's camera path and how
 * CameraPathTuning options move it, where it looks, how a switch trigger blends to another path
 * and back, how fades end, and that a missing path or skybox is passed over. Every test starts
 * from the game that Game's constructor builds. Each test drives the game with run commands and
 * then reads the main camera's transform or CameraManager's state.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Game {

	static CameraManager cameraManager => CameraManager.GetInstance();
	static Transform cameraTransform => Camera.main.transform;
	static CameraPathAnimator hallPath => World.GetInstance().getRoomByName("Hall").defaultAnimator;
	static CameraPathAnimator alcovePath => find<CameraPathAnimator>("AlcovePath");

	/// <summary>
	/// Sets the hall path again after its tuning was changed, then lets 30 frames pass before the
	/// camera is read.
	/// </summary>
	static void tune(){
		cameraManager.setAnimator(hallPath);
		run("wait 30");
	}

	[Fact]
	public void theCameraFollowsThePlayerAlongThePath(){
		jon.transform.position = new Vector3(4, 0, 0);
		run("wait 1");
		// After one frame the camera stands at x 1.6 with Jon at x 4; each later check first lets
		// tune run 30 frames.
		near(new Vector3(1.6f, 5, -12), cameraTransform.position);
		// The third argument is a precision of 3 decimal places.
		Assert.Equal(45, Camera.main.fieldOfView, 3);
		CameraPathTuning tuning = hallPath.gameObject.AddComponent<CameraPathTuning>();
		// Inverted, the camera goes to x -4, the negative of Jon's x 4.
		tuning.inverted = true;
		tune();
		near(new Vector3(-4, 5, -12), cameraTransform.position);
		tuning.inverted = false;
		// A target path from x 10 to x 20 moves the camera to x -8 for the same Jon position.
		tuning.cameraTargetPath = new GameObject("target").AddComponent<CameraPath>();
		tuning.cameraTargetPath.AddPoint(new Vector3(10, 0, 0), 60);
		tuning.cameraTargetPath.AddPoint(new Vector3(20, 0, 0), 60);
		tune();
		near(new Vector3(-8, 5, -12), cameraTransform.position);
		// The panoramic position wins even though the target path is still set: the camera goes to
		// the panorama object's point (1, 2, 3).
		tuning.panoramicPosition = new GameObject("panorama");
		tuning.panoramicPosition.transform.position = new Vector3(1, 2, 3);
		tune();
		near(new Vector3(1, 2, 3), cameraTransform.position);
	}

	[Fact]
	public void theCameraLooksAtThePlayerOrItsTarget(){
		jon.transform.position = new Vector3(4, 0, 0);
		run("wait 1");
		// The camera looks one unit above Jon's feet at (4, 0, 0). Assert.Equal goes through
		// Quaternion.Equals, so nearly equal rotations also pass.
		Assert.Equal(Quaternion.LookRotation(new Vector3(4, 1, 0) - cameraTransform.position), cameraTransform.rotation);
		// Aimed at a target, the camera looks at the chest's point itself, with no added height.
		hallPath.orientationMode = CameraPathAnimator.orientationModes.target;
		hallPath.orientationTarget = GameObject.Find("Chest").transform;
		run("wait 1");
		Assert.Equal(Quaternion.LookRotation(new Vector3(-5, 0, -5) - cameraTransform.position), cameraTransform.rotation);
	}

	[Fact]
	public void aSwitchTriggerBlendsToItsPathAndBack(){
		Transform blendCamera = InGameGuiHelper.GetInstance().BlendCamera.transform;
		// The tap sends Jon to the floor point x 0, z -7; 80 frames in, the blend camera has moved
		// away from zero.
		run("tap 0 -7", "wait 80");
		Assert.NotEqual(Vector3.zero, blendCamera.position);
		// Mid-blend, the camera is already lower than the hall path's height of 5.
		Assert.True(cameraTransform.position.y < 5);
		run("wait 100");
		Assert.Equal(alcovePath, jon.currentAnimator);
		near(new Vector3(0, 3, -10), cameraTransform.position);
		run("tap 0 3", "wait 150");
		Assert.Equal(hallPath, jon.currentAnimator);
		// With followPlayer set on the alcove path, entering the trigger again must not use the
		// blend camera.
		alcovePath.gameObject.AddComponent<CameraPathTuning>().followPlayer = true;
		// The blend camera goes back to zero, so the check below shows it did not move this time.
		blendCamera.position = Vector3.zero;
		run("tap 0 -7", "wait 150");
		Assert.Equal(Vector3.zero, blendCamera.position);
		near(new Vector3(0, 3, -10), cameraTransform.position);
	}

	[Fact]
	public void fadesReachTheirEndAndCallBackOnce(){
		int calls = 0;
		// Each fade gets a callback that counts its calls, so the final count of 2 shows each
		// callback ran exactly once.
		cameraManager.fadeOut(() => calls++);
		run("wait 30");
		Assert.Equal(1, cameraManager.fadePercent);
		cameraManager.fadeIn(() => calls++);
		run("wait 60");
		Assert.Equal(0, cameraManager.fadePercent);
		Assert.Equal(2, calls);
	}

	[Fact]
	public void aMissingPathOrSkyboxIsPassedOver(){
		// Both calls get a null animator; each is expected to print the undefined message once.
		string said = log(() => {
			cameraManager.changePath(null);
			cameraManager.setAnimatorBack(null);
		});
		// Split yields one piece more than there are matches: two messages give three pieces, so 3
		// - 1 = 2.
		Assert.Equal(2, said.Split("OLD ANIMATOR UNDEFINED").Length - 1);
		jon.transform.position = new Vector3(4, 0, 0);
		run("wait 30");
		near(new Vector3(4, 5, -12), cameraTransform.position);
		// Without a Skybox on the main camera, the change of player must still go through.
		Object.Destroy(Camera.main.GetComponent<Skybox>());
		run("wait 1");
		// After the change to Anna, the camera settles at x 5 within 100 frames.
		inventory.onCurrentPlayerChangedTo("Anna");
		run("wait 100");
		near(new Vector3(5, 5, -12), cameraTransform.position);
	}
}
