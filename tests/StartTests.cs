/*
 * Checks the start of the game and moving the avatar. The loading screen stays up until the game
 * starts. A tap on the floor walks Jon there behind a marker, and while the pointer is held Jon
 * follows it, stopping on release. With time stopped, a tap moves nobody.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game {

	[Fact]
	public void theLoadingScreenShowsUntilTheGameStarts(){
		// The constructor has already started the game, so the test resets again and builds only
		// the scene, to see the state before the start.
		Engine.Reset();
		Scene.Build();
		Engine.Frame();
		Assert.True(InGameGuiHelper.GetInstance().loadingScreen.activeSelf);
		Assert.False(CameraManager.GetInstance().initialized);
		// Ninety-nine more frames bring the start: the loading screen is gone and Jon is the
		// current avatar in the Hall.
		run("wait 99");
		Assert.False(InGameGuiHelper.GetInstance().loadingScreen.activeSelf);
		Assert.Equal("Jon", inventory.currentAvatar.avatarName);
		Assert.True(World.GetInstance().getRoomByName("Hall").gameObject.activeSelf);
		Assert.False(World.GetInstance().getRoomByName("Garden").gameObject.activeSelf);
		Assert.Equal(0, CameraManager.GetInstance().fadePercent);
	}

	[Fact]
	public void aTapOnTheFloorWalksThere(){
		// A tap at "x z" marks the floor point (x, 0, z); the tap also closes the open inventory.
		run("open", "tap 3 4");
		GameObject marker = NGUITouchCursor.instance.marker;
		Assert.True(marker.activeSelf);
		near(new Vector3(3, 0, 4), marker.transform.position);
		Assert.False(container.activeSelf);
		// After 150 frames Jon has arrived and the marker is hidden again.
		run("wait 150");
		near(new Vector3(3, 0, 4), jon.transform.position);
		Assert.False(marker.activeSelf);
	}

	[Fact]
	public void theAvatarFollowsThePointerWhileItIsHeld(){
		run("hold 2 0", "wait 20", "hold 2 -3", "wait 60");
		near(new Vector3(2, 0, -3), jon.transform.position);
		run("release");
		// After the release, moving the pointer no longer moves Jon.
		Input.mousePosition = new Vector3(-4, 2, 0);
		run("wait 60");
		near(new Vector3(2, 0, -3), jon.transform.position);
	}

	[Fact]
	public void aTapWhileThePauseIsOnMovesNobody(){
		// At time scale 0, Jon stays at his start point at the origin.
		Time.timeScale = 0;
		run("tap 3 4", "wait 50");
		near(Vector3.zero, jon.transform.position);
	}
}
