using UnityEngine;
using System.Collections;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Holds the game's rooms, and starts the game once every other Start has run.
/// </summary>
public class World : MonoBehaviour {

	private static World instance = null;

	public static World GetInstance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(World)) as World;
		return instance;
	}

	/// <summary>
	/// Inactive rooms are searched too; null when no room has that name.
	/// </summary>
	public GameRoom getRoomByName(string roomName){
		foreach (GameRoom room in GetComponentsInChildren<GameRoom>(true)){
			if (room.roomName == roomName){
				return room;
			}
		}
		return null;
	}

	public void enableRoom(GameRoom room){
		room.gameObject.SetActive(true);
	}

	public void disableRoom(GameRoom room){
		room.gameObject.SetActive(false);
	}

	// Waits one frame so every other Start has run.
	IEnumerator Start () {
		yield return 0;
		GameAvatar[] avatars = FindObjectsOfType<GameAvatar>();
		foreach (GameAvatar avatar in avatars){
			// Location is "room#portal"; only the room is used here.
			GameRoom room = getRoomByName(DialogueLua.GetActorField(avatar.avatarName, "Location").AsString.Split('#')[0]);
			if (room){
				avatar.defineStartingRoom(room);
			}
		}
		foreach (GameRoom room in GetComponentsInChildren<GameRoom>(true)){
			disableRoom(room);
		}
		foreach (GameAvatar avatar in avatars){
			if (avatar.isCurrentPlayer){
				InventoryManager.GetInstance().onCurrentPlayerChangedTo(avatar.avatarName);
			}
		}
		CameraManager.GetInstance().initialize();
		InputManager.GetInstance().initialize();
	}
}
