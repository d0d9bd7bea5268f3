/*
 * Creates the game's objects in code in a fixed order: the dialogue manager, the cameras, the GUI,
 * the managers with the craft panel, then the world with two rooms, their portals, a camera
 * trigger, items, two avatars and the settings screen. Small helpers make a named object on a
 * layer and add its colliders and components. Build wires each manager's fields to the objects it
 * needs, such as cameras, containers, clips and recipe data. Items that start off in the world,
 * such as the craft result and the starting inventory items, are made and then deactivated.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: cameras, GUI, managers, two rooms and
/// two avatars.
/// </summary>
public static class Scene {

	static int layer(string name){
		return LayerMask.NameToLayer(name);
	}

	/// <summary>
	/// The parent is set first and the position is then set in world space, so callers pass world
	/// coordinates even for children.
	/// </summary>
	static GameObject make(string name, GameObject parent, Vector3 position, string layerName = "Default"){
		GameObject go = new GameObject(name);
		go.layer = layer(layerName);
		if (parent != null){
			go.transform.parent = parent.transform;
		}
		go.transform.position = position;
		return go;
	}

	static Collider box(GameObject go, Vector3 size, bool isTrigger = false){
		Collider collider = go.AddComponent<Collider>();
		collider.size = size;
		collider.isTrigger = isTrigger;
		return collider;
	}

	/// <summary>
	/// The object's name doubles as its itemName, which is the name that recipes and the inventory
	/// match on.
	/// </summary>
	static PickObject item(string name, GameObject parent, Vector3 position){
		GameObject go = make(name, parent, position);
		box(go, Vector3.one);
		go.AddComponent<PickObject>().itemName = name;
		return go.GetComponent<PickObject>();
	}

	/// <summary>
	/// The path's object starts at its first point, and the field of view moves from fovFrom to
	/// fovTo along the path.
	/// </summary>
	static CameraPathAnimator path(string name, GameObject parent, Vector3 from, Vector3 to, float fovFrom, float fovTo){
		GameObject go = make(name, parent, from);
		CameraPath cameraPath = go.AddComponent<CameraPath>();
		cameraPath.AddPoint(from, fovFrom);
		cameraPath.AddPoint(to, fovTo);
		CameraPathAnimator animator = go.AddComponent<CameraPathAnimator>();
		animator.orientationMode = CameraPathAnimator.orientationModes.followTransform;
		return animator;
	}

	static GameRoom room(string name, GameObject world, float x){
		GameObject go = make(name, world, new Vector3(x, 0, 0));
		GameRoom gameRoom = go.AddComponent<GameRoom>();
		gameRoom.roomName = name;
		gameRoom.skyBox = new Material { name = name + "Sky" };
		// The floor is 20 by 20 on the Ground layer; the Hall's floor, for example, spans x from
		// -10 to 10.
		box(make(name + "Floor", go, new Vector3(x, -0.5f, 0), "Ground"), new Vector3(20, 1, 20));
		// The path runs from x-8 to x+8 at height 5 and z -12, narrowing from 60 to 40 degrees;
		// for the Garden at x 40, that is x 32 to 48.
		gameRoom.defaultAnimator = path(name + "Path", go, new Vector3(x - 8, 5, -12), new Vector3(x + 8, 5, -12), 60, 40);
		return gameRoom;
	}

	static NavMeshPortal portal(string name, GameRoom room, Vector3 position, int soundID){
		GameObject go = make(name, room.gameObject, position);
		box(go, Vector3.one);
		NavMeshPortal navMeshPortal = go.AddComponent<NavMeshPortal>();
		navMeshPortal.portalName = name;
		// Used by AudioManager as an index into its clips array, so the value must be a valid
		// index there.
		navMeshPortal.soundID = soundID;
		return navMeshPortal;
	}

	static GameAvatar avatar(string name, Vector3 position, GameObject gui){
		// Avatars are roots on the "avatars" layer, not children of any room.
		GameObject go = make(name, null, position, "avatars");
		box(go, new Vector3(1, 2, 1));
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<NavMeshObstacle>();
		go.AddComponent<NJGMapItem>();
		GameAvatar gameAvatar = go.AddComponent<GameAvatar>();
		gameAvatar.avatarName = name;
		gameAvatar.avatarAnimator = go.AddComponent<Animator>();
		// Each avatar's button sits under the GUI on the GUI layer, and its AvatarButton carries
		// the avatar's name.
		GameObject button = make(name + "Button", gui, Vector3.zero, "GUI");
		gameAvatar.guiButton = button.AddComponent<UIButton>();
		gameAvatar.guiButtonIconOn = button.AddComponent<UISprite>();
		gameAvatar.guiButtonIconOff = button.AddComponent<UISprite>();
		button.AddComponent<AvatarButton>().avatarName = name;
		return gameAvatar;
	}

	static InventoryItem starting(PickObject prefab, string owner){
		// The item's world object is hidden, so it exists only in the inventory until it is
		// dropped.
		prefab.gameObject.SetActive(false);
		InventoryItem inventoryItem = new InventoryItem();
		inventoryItem.itemName = prefab.itemName;
		inventoryItem.owner = owner;
		inventoryItem.prefab = prefab.gameObject;
		return inventoryItem;
	}

	static CraftDropZone slot(string name, GameObject panel, bool isResultZone){
		CraftDropZone zone = make(name, panel, Vector3.zero, "GUI").AddComponent<CraftDropZone>();
		zone.isResultZone = isResultZone;
		return zone;
	}

	public static void Build(){
		make("Dialogue Manager", null, Vector3.zero).AddComponent<DialogueSystemController>();

		GameObject mainCamera = make("MainCamera", null, new Vector3(0, 5, -12));
		// The tag is what lets Camera.main, used throughout Program, find this camera.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<Skybox>();
		mainCamera.AddComponent<UICamera>();
		GameObject guiCamera = make("GUICamera", null, Vector3.zero, "GUI");
		guiCamera.AddComponent<Camera>();
		// The GUI camera takes events only from the GUI layer; the main camera's mask is left at
		// its default.
		guiCamera.AddComponent<UICamera>().eventReceiverMask = 1 << layer("GUI");
		GameObject blendCamera = make("BlendCamera", null, Vector3.zero);

		GameObject gui = make("GUI", null, Vector3.zero, "GUI");
		InGameGuiHelper helper = gui.AddComponent<InGameGuiHelper>();
		helper.MainCamera = mainCamera;
		helper.GUICamera = guiCamera;
		helper.BlendCamera = blendCamera;
		helper.loadingScreen = make("LoadingScreen", gui, Vector3.zero, "GUI");
		helper.inventoryContainer = make("inventoryContainer", gui, Vector3.zero, "GUI");
		helper.inventoryContainer.AddComponent<UIDragDropContainer>();
		NGUITouchCursor cursor = gui.AddComponent<NGUITouchCursor>();
		cursor.marker = make("marker", null, Vector3.zero);
		// The touch marker stays hidden until one of the cursor's show methods activates it.
		cursor.marker.SetActive(false);
		GameObject craftPanel = make("craftContainer", gui, Vector3.zero, "GUI");
		craftPanel.AddComponent<UIDragDropContainer>();

		GameObject managers = make("Managers", null, Vector3.zero);
		InventoryManager inventory = managers.AddComponent<InventoryManager>();
		inventory.inGameGUI = gui;
		managers.AddComponent<InputManager>();
		CameraManager cameraManager = managers.AddComponent<CameraManager>();
		cameraManager.camera = mainCamera.GetComponent<Camera>();
		cameraManager.overlayTexture = new Texture { name = "overlay" };
		AudioManager audio = managers.AddComponent<AudioManager>();
		audio.onItemBackToInventory = new AudioClip { name = "backToInventory" };
		// Index 0 plays for the Hall door and index 1 for the Garden gate, matching the soundID
		// values given below.
		audio.clips = new AudioClip[] { new AudioClip { name = "door" }, new AudioClip { name = "gate" } };
		CraftManager craft = managers.AddComponent<CraftManager>();
		inventory.craftManager = craft;
		craft.craftPanel = craftPanel;
		craft.ingredientZones = new CraftDropZone[] { slot("slot1", craftPanel, false), slot("slot2", craftPanel, false) };
		craft.resultZone = slot("resultSlot", craftPanel, true);
		// Rope and hook, in either order, make the grapple; both start in Jon's inventory, so Jon
		// can craft it.
		craft.ingredients = new string[] { "rope", "hook" };
		craft.results = new PickObject[] { item("grapple", null, Vector3.zero) };
		// The result object is hidden, so it only appears through crafting; the panel also stays
		// hidden until a craft opens it.
		craft.results[0].gameObject.SetActive(false);
		craftPanel.SetActive(false);

		GameObject world = make("World", null, Vector3.zero);
		world.AddComponent<World>();
		GameRoom hall = room("Hall", world, 0);
		GameRoom garden = room("Garden", world, 40);
		// The camera starts on the Hall's path.
		cameraManager.initialAnimator = hall.defaultAnimator;
		CameraPathTuning tuning = garden.defaultAnimator.gameObject.AddComponent<CameraPathTuning>();
		tuning.inverted = true;
		GameObject gardenTarget = make("GardenTarget", garden.gameObject, new Vector3(32, 0, 0));
		tuning.cameraTargetPath = gardenTarget.AddComponent<CameraPath>();
		tuning.cameraTargetPath.AddPoint(new Vector3(32, 0, 0), 60);
		// The target path spans x 32 to 48, the same stretch that the Garden camera path covers.
		tuning.cameraTargetPath.AddPoint(new Vector3(48, 0, 0), 60);

		NavMeshPortal hallDoor = portal("HallDoor", hall, new Vector3(8, 0, 0), 0);
		NavMeshPortal gardenGate = portal("GardenGate", garden, new Vector3(40, 0, 0), 1);
		hallDoor.destination = gardenGate;
		// Each portal points at the other, so entering either one leads across to its pair.
		gardenGate.destination = hallDoor;

		GameObject alcove = make("Alcove", hall.gameObject, new Vector3(0, 0, -7));
		// The alcove is a 4 by 2 by 4 trigger, so the current avatar walking in swaps the camera
		// to AlcovePath, which keeps a constant 50 degrees.
		box(alcove, new Vector3(4, 2, 4), true);
		alcove.AddComponent<CameraSwitchTrigger>().animator = path("AlcovePath", alcove, new Vector3(-3, 3, -10), new Vector3(3, 3, -10), 50, 50);

		PickObject key = item("key", hall.gameObject, new Vector3(-3, 0, 3));
		GameObject chest = make("Chest", hall.gameObject, new Vector3(-5, 0, -5));
		box(chest, Vector3.one);
		DropZone zone = chest.AddComponent<DropZone>();
		// Only the key is accepted at the chest; dropping any other item triggers the reject line.
		zone.requiredItem = key;
		zone.reject = "That does not go in the chest.";
		inventory.items.Add(starting(item("rope", null, Vector3.zero), "Jon"));
		inventory.items.Add(starting(item("hook", null, Vector3.zero), "Jon"));

		avatar("Jon", Vector3.zero, gui);
		// Both avatars start within the Hall floor's bounds.
		avatar("Anna", new Vector3(5, 0, 5), gui);

		GameObject settingsScreen = make("SettingsScreen", gui, Vector3.zero, "GUI");
		GameObject settingsObject = make("Settings", settingsScreen, Vector3.zero, "GUI");
		ScreenSettings settings = settingsObject.AddComponent<ScreenSettings>();
		settings.sfxSlider = make("sfxSlider", settingsObject, Vector3.zero, "GUI").AddComponent<UISlider>();
		settings.musicSlider = make("musicSlider", settingsObject, Vector3.zero, "GUI").AddComponent<UISlider>();
		settings.languageLabel = make("languageLabel", settingsObject, Vector3.zero, "GUI").AddComponent<UILabel>();
		settings.languagePreviousButton = make("languagePrevious", settingsObject, Vector3.zero, "GUI").AddComponent<UIButton>();
		settings.languageNextButton = make("languageNext", settingsObject, Vector3.zero, "GUI").AddComponent<UIButton>();
		settings.tutorialButton = make("tutorialButton", settingsObject, Vector3.zero, "GUI").AddComponent<UIButton>();
		// The whole settings screen is listed as the parent to hide, and Program's show finds its
		// language label by name.
		settings.ParentsToHide = new GameObject[] { settingsScreen };
	}
}
