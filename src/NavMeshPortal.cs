using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// A door in a room that leads to a portal of another room.
/// </summary>
public class NavMeshPortal : MonoBehaviour {

	public string portalName = "";
	public int soundID = 0;
	public NavMeshPortal destination;

	void Start () {
		gameObject.layer = LayerMask.NameToLayer("portals");
	}

	void OnClick() {
		if(!DialogueManager.IsConversationActive)
		{
			InputManager.GetInstance().clickOnPortal(this);
		}
	}

	// The GameRoom above this portal.
	private GameRoom room{
		get {
			Transform t = transform;
			while (t.GetComponent<GameRoom>() == null){
				t = t.parent;
			}
			return t.GetComponent<GameRoom>();
		}
	}

	/// <summary>
	/// Writes the avatar's Location; its observer then teleports the avatar.
	/// </summary>
	public void enter(GameAvatar avatar){
		DialogueLua.SetActorField(avatar.avatarName, "Location", destination.room.roomName+"#"+destination.portalName);
	}

	public void teleport(GameAvatar avatar){
		GameRoom newRoom = room;
		avatar.transform.position = transform.position;
		avatar.currentAnimator = newRoom.defaultAnimator;
		if (avatar == InventoryManager.GetInstance().currentAvatar){
			CameraManager.GetInstance().teleportComplete(newRoom.defaultAnimator, newRoom);
		}else{
			avatar.currentRoom = newRoom;
		}
	}
}
