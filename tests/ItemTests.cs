/*
 * Checks how items move between the world, the inventory and avatars. A tapped item is picked up
 * after a walk. A dragged icon is given to an avatar or dropped in a drop zone only when that one
 * requires it, and otherwise comes back or is refused aloud. A drop on an avatar's GUI button
 * hands the item over at once. While an icon is pressed, the camera takes drop-zone events instead
 * of portal events, and the icon's state shows whether the hovered surface takes it.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using Xunit;

public class ItemTests : Game {

	[Fact]
	public void aTapOnAnItemPicksItUp(){
		GameObject key = GameObject.Find("key");
		// Thirty frames are not enough for the walk, so the key is not owned yet; by 200 frames
		// Jon holds it and the world object is hidden.
		run("tap -3 3", "wait 30");
		Assert.Null(item("key"));
		run("wait 170");
		Assert.Equal("Jon", item("key").owner);
		Assert.NotNull(icon("key"));
		Assert.False(key.activeSelf);
	}

	[Fact]
	public void anItemDraggedOntoAnAvatarIsGivenOnlyWhenRequired(){
		pickKey();
		// Jon walks to Anna, ending within 1.1 units of her, before the key changes hands.
		run("drag key Anna", "wait 200");
		Assert.Equal("Anna", item("key").owner);
		Assert.True(Vector3.Distance(jon.transform.position, anna.transform.position) < 1.1f);
		// Anna does not take the rope, so it stays Jon's and its icon goes back to the container.
		run("open", "drag rope Anna", "wait 5");
		Assert.Equal("Jon", item("rope").owner);
		Assert.Equal(container.transform, icon("rope").transform.parent);
	}

	[Fact]
	public void anItemDraggedOntoADropZoneIsDroppedOnlyWhenRequired(){
		pickKey();
		run("drag key Chest", "wait 200");
		Assert.Null(item("key"));
		Assert.Null(icon("key"));
		// The key reappears in the world as a PickObject at the chest's point (-5, 0, -5).
		Assert.Contains(Object.FindObjectsOfType<PickObject>(), p => p.itemName == "key" && Vector3.Distance(p.transform.position, new Vector3(-5, 0, -5)) < 0.01f);
		// The chest does not require the rope, so Jon says his line, a conversation starts and the
		// icon stays.
		string said = log(() => run("open", "drag rope Chest"));
		Assert.Contains("Jon: That does not go in the chest.", said);
		Assert.True(DialogueManager.IsConversationActive);
		Assert.NotNull(icon("rope"));
		run("wait 150");
		// An empty line to himself is expected to leave no conversation running.
		jon.SpeakToSelf(string.Empty);
		Assert.False(DialogueManager.IsConversationActive);
	}

	[Fact]
	public void anItemDraggedOntoAnAvatarButtonChangesHandsAtOnce(){
		// No wait follows the drop, so the handover on the avatar button takes no walk.
		run("open", "drag rope AnnaButton");
		Assert.Equal("Anna", item("rope").owner);
		Assert.Null(icon("rope"));
	}

	[Fact]
	public void aPressedIconTakesDropZonesAndShowsWhereItIsTaken(){
		pickKey();
		UICamera mainCamera = Camera.main.GetComponent<UICamera>();
		// One bit per layer, from the layer number that LayerMask gives for each name.
		int dropZones = 1 << LayerMask.NameToLayer("dropZones");
		int portals = 1 << LayerMask.NameToLayer("portals");
		GameObject key = icon("key");
		UIButton button = key.GetComponent<UIButton>();
		// The press adds drop zones to the camera's event mask and takes portals out.
		key.SendMessage("OnPress", true);
		Assert.True((mainCamera.eventReceiverMask & dropZones) != 0 && (mainCamera.eventReceiverMask & portals) == 0);
		foreach (string surface in new string[] { "AnnaButton", "Chest" }){
			// Hovering a surface that takes the item puts the button in the Disabled state.
			UICamera.hoveredObject = GameObject.Find(surface);
			key.SendMessage("OnDrag", Vector3.zero);
			Assert.Equal(UIButtonColor.State.Disabled, button.state);
		}
		UICamera.hoveredObject = null;
		// Hovering nothing sets the state back to Normal.
		key.SendMessage("OnDrag", Vector3.zero);
		Assert.Equal(UIButtonColor.State.Normal, button.state);
		// The release puts the mask back: portals on, drop zones off.
		key.SendMessage("OnPress", false);
		Assert.True((mainCamera.eventReceiverMask & dropZones) == 0 && (mainCamera.eventReceiverMask & portals) != 0);
	}
}
