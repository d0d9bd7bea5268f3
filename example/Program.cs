/*
 * Drives the game from standard input: it builds the scene, runs 100 frames, then reads one
 * command per line until the input ends or a line reads "quit". Each command is split into words
 * and handled by execute, which calls run for every command except wait and then always advances
 * at least one frame. Pointer commands set Input.mousePosition and send NGUI-style messages to
 * whatever pointed finds. The hold and release commands share pressedObject, so a release only
 * affects the object that the last hold pressed.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Does the engine's part: builds the scene, then turns typed commands into the player's clicks and
/// drags, one frame after each.
/// </summary>
public static class Program {

	/// <summary>
	/// Printed as help whenever a line is empty, unknown, has the wrong word count, names a missing
	/// object or holds a malformed number.
	/// </summary>
	const string commands = "commands: wait [N] | tap X Y | hold X Y | release | click NAME | drag NAME ONTO | slide NAME VALUE | lua ACTOR FIELD VALUE | open | show | quit";
	/// <summary>
	/// Set by the first hold and cleared by release; while it is set, further holds only move the
	/// pointer and send no new press.
	/// </summary>
	static GameObject pressedObject;

	public static void Main(){
		start();
		string line;
		// The line is trimmed before the check, so " quit " also stops the loop.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit"){
			execute(line);
		}
	}

	/// <summary>
	/// Builds the scene and runs its first 2 seconds: the loading screen goes and the first room fades in.
	/// </summary>
	public static void start(){
		Scene.Build();
		for (int i = 0; i < 100; i++){
			Engine.Frame();
		}
	}

	/// <summary>
	/// Runs one command and the frame after it; an unknown command or name prints the commands.
	/// </summary>
	public static void execute(string line){
		// RemoveEmptyEntries keeps repeated spaces from producing empty words; a blank line yields
		// zero words and prints the help.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try {
			if (words.Length > 0 && words[0] == "wait"){
				// "wait 5" runs five frames and a bare "wait" runs one; "wait -2" parses, but the
				// frame loop below then runs zero times.
				frames = words.Length > 1 ? int.Parse(words[1]) : 1;
			}else if (words.Length == 0 || !run(words)){
				Console.WriteLine(commands);
			}
		} catch (FormatException){
			Console.WriteLine(commands);
		}
		for (int i = 0; i < frames; i++){
			Engine.Frame();
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way under any system locale.
	/// </summary>
	static float number(string word){
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static UICamera mainUICamera(){
		return Camera.main.GetComponent<UICamera>();
	}

	/// <summary>
	/// Tests the object's layer bit in the camera's event mask; for example, layer 5 checks bit 32.
	/// </summary>
	static bool takes(UICamera uiCamera, GameObject go){
		return (uiCamera.eventReceiverMask & (1 << go.layer)) != 0;
	}

	/// <summary>
	/// What a ray through the pointer hits on the main camera's event mask, else the fall-through.
	/// </summary>
	static GameObject pointed(){
		RaycastHit hit;
		// Reads Input.mousePosition, so tap and hold must set it before calling this.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, mainUICamera().eventReceiverMask)){
			return hit.transform.gameObject;
		}
		return UICamera.fallThrough;
	}

	static bool run(string[] w){
		// Looked up for every command with a second word; for tap and hold that word is a
		// coordinate and the lookup goes unused.
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		// The key joins the verb and the word count, so "tap 10" becomes "tap/2", matches no case
		// and returns false.
		switch (w[0] + "/" + w.Length){
		case "tap/3":
			Input.mousePosition = new Vector3(number(w[1]), number(w[2]), 0);
			pointed().SendMessage("OnClick");
			return true;
		case "hold/3":
			Input.mousePosition = new Vector3(number(w[1]), number(w[2]), 0);
			if (pressedObject == null){
				pressedObject = pointed();
				pressedObject.SendMessage("OnPress", true);
			}
			return true;
		case "release/1":
			if (pressedObject != null){
				pressedObject.SendMessage("OnPress", false);
			}
			pressedObject = null;
			return true;
		case "click/2":
			if (target == null) return false;
			target.SendMessage("OnClick");
			return true;
		case "drag/3":
			GameObject onto = GameObject.Find(w[2]);
			if (target == null || onto == null) return false;
			target.SendMessage("OnPress", true);
			target.SendMessage("OnDragStart");
			UICamera guiCamera = InGameGuiHelper.GetInstance().GUICamera.GetComponent<UICamera>();
			// The drop target counts as hovered only if the main camera's or the GUI camera's mask
			// takes its layer; otherwise hoveredObject is null during the drag.
			UICamera.hoveredObject = takes(mainUICamera(), onto) || takes(guiCamera, onto) ? onto : null;
			// The whole press, drag-start, drag, drag-end and release sequence is sent within a
			// single frame.
			target.SendMessage("OnDrag", Vector3.zero);
			target.SendMessage("OnDragEnd");
			target.SendMessage("OnPress", false);
			return true;
		case "slide/3":
			if (target == null || target.GetComponent<UISlider>() == null) return false;
			target.GetComponent<UISlider>().value = number(w[2]);
			return true;
		case "lua/4":
			double n;
			// "true" and "false" become booleans, invariant-culture numbers become doubles ("3"
			// gives 3.0), and any other text stays a string.
			object value = w[3] == "true" || w[3] == "false" ? (object)(w[3] == "true") : double.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out n) ? (object)n : w[3];
			DialogueLua.SetActorField(w[1], w[2], value);
			return true;
		case "open/1":
			InGameGuiHelper.GetInstance().inventoryContainer.SetActive(true);
			return true;
		case "show/1":
			Console.Write(show());
			return true;
		}
		return false;
	}

	static string names<T>(GameObject parent) where T : Component {
		StringBuilder list = new StringBuilder();
		// Passing true includes inactive children, so icons inside a hidden container are still
		// listed; each name is preceded by a space.
		foreach (T c in parent.GetComponentsInChildren<T>(true)){
			list.Append(" " + c.name);
		}
		return list.ToString();
	}

	/// <summary>
	/// The state of the game, a line each part.
	/// </summary>
	public static string show(){
		StringBuilder s = new StringBuilder();
		InventoryManager inventory = InventoryManager.GetInstance();
		// A destroyed or missing Unity object tests false, which prints "none".
		s.AppendLine("current avatar: " + (inventory.currentAvatar ? inventory.currentAvatar.avatarName : "none"));
		foreach (GameAvatar avatar in UnityEngine.Object.FindObjectsOfType<GameAvatar>()){
			s.AppendLine(avatar.avatarName + ": " + (avatar.currentRoom ? avatar.currentRoom.roomName : "no room") + " " + avatar.transform.position + " path " + (avatar.currentAnimator ? avatar.currentAnimator.name : "none"));
		}
		s.AppendLine("inventory:" + names<InventoryButton>(InGameGuiHelper.GetInstance().inventoryContainer) + (InGameGuiHelper.GetInstance().inventoryContainer.activeSelf ? "" : " (hidden)"));
		s.AppendLine("craft panel:" + names<InventoryButton>(inventory.craftManager.craftPanel) + ", validated " + inventory.craftManager.recipeValidated);
		s.AppendLine("items in the world:");
		foreach (PickObject pickObject in UnityEngine.Object.FindObjectsOfType<PickObject>()){
			s.AppendLine("  " + pickObject.itemName + " " + pickObject.transform.position);
		}
		CameraManager cameraManager = CameraManager.GetInstance();
		s.AppendLine("camera: " + Camera.main.transform.position + " field of view " + Camera.main.fieldOfView.ToString("F2") + ", fade " + cameraManager.fadePercent.ToString("F2"));
		s.AppendLine("loading screen: " + (InGameGuiHelper.GetInstance().loadingScreen.activeSelf ? "shown" : "gone"));
		s.AppendLine("conversation: " + (DialogueManager.IsConversationActive ? "running" : "none"));
		// GameObject.Find only returns active objects, so the label is missing and "hidden" is
		// printed whenever the settings screen is inactive.
		GameObject settings = GameObject.Find("languageLabel");
		// Tutorials show as "shown" only while an active object with exactly that name exists.
		s.AppendLine("settings: " + (settings ? settings.GetComponent<UILabel>().text : "hidden") + ", SFX volume " + AudioManager.GetInstance().volumeSFX.ToString("F2") + ", music volume " + AudioManager.GetInstance().volumeMusic.ToString("F2") + ", tutorials " + (GameObject.Find("PanelTutoriels(Clone)") ? "shown" : "hidden"));
		return s.ToString();
	}
}
