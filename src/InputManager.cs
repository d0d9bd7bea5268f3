using UnityEngine;
using PixelCrushers.DialogueSystem;
using Lua = PixelCrushers.DialogueSystem.Lua;
/**
 * InputManager
 * Controleur global du jeu:
 * Point d'entrée des Input de l'utilisateur, envoi de commandes au controleur de personnage.
 */
public class InputManager : MonoBehaviour {
	
	public UICamera GUICamera;	// camera a portée GUI
	public UICamera MainCamera; // Camera Principale de la scene
	private InventoryManager inventory;
	
	private bool mouseDown = false;		// valeur du click bouton gauche en cours
	private int avatarMask;
	private int groundMask;
	private int dropZonesMask;
	private int itemsMask;
	private int GUIMask;
	private int portalsMask;
	
	private bool isPressed = false;
	
	public float holdTime = 0.0f;
	private InGameGuiHelper GUIHelper;
	public NGUITouchCursor cursor;
	
	
	private bool initialized = false;
	
	private static InputManager instance = null;
	/// <summary>
	/// The instance is found lazily on first use. It stays null if no InputManager is in the scene.
	/// </summary>
	public static InputManager GetInstance () {
		if (instance == null) {
			instance = FindObjectOfType(typeof(InputManager)) as InputManager;
		}
		return instance;
	}
	
	void Start()
	{
		inventory = InventoryManager.GetInstance();
		GUIHelper = inventory.inGameGUI.GetComponent<InGameGuiHelper>();
		cursor = GUIHelper.GetComponent<NGUITouchCursor>();
		GUICamera = GUIHelper.GUICamera.GetComponent<UICamera>();
		MainCamera = GUIHelper.MainCamera.GetComponent<UICamera>();
		
		avatarMask = LayerMask.NameToLayer("avatars");
		groundMask = LayerMask.NameToLayer("Ground");
		dropZonesMask = LayerMask.NameToLayer("dropZones");
		itemsMask = LayerMask.NameToLayer("items");
		GUIMask = LayerMask.NameToLayer("GUI");
		portalsMask = LayerMask.NameToLayer("portals");
		// Clicks that hit no NGUI receiver are sent to this object's OnPress and OnClick.
		UICamera.fallThrough = gameObject;
	}
	public void initialize(){
		// Portals are clickable at first, and drop zones are not.
		enableDropZones(false);
		initialized = true;
	}

	void Update () 
	{
		if(initialized)
		{
			// While the button is held, a new ground target is set every frame, so the avatar
			// follows the pointer.
			if( isPressed)
			{
				holdTime += Time.deltaTime;
				findPathToTouchPosition();
			}
			else
			{
				holdTime = 0.0f;
			}
		}
	}
	/// recupere le click sur les éléments sous UICamera
	private void OnPress(bool isDown)
	{
		isPressed = isDown;
	}
	
	/// recupere le click sur les éléments sous UICamera
	void OnClick() {
		findPathToTouchPosition();
	}
	
	/// retrouve sur quel type de collider (sol, item...) le joueur a cliqué et envoi aux fonction de traitement appropriées
	private void findPathToTouchPosition(){
		if(!DialogueManager.IsConversationActive)
		{
			// A paused game (timeScale 0) ignores clicks.
			if (Time.timeScale == 0) return; // pas le ptit bonhomme s'il ya pause
		/// --------------------------------------------------------------------
		/// Commentaires sur les methodes TouchInput, Pointer, MousePickRay, find closest...
		/// Il ya une multitude de possibilités pour gérer les entrées souris/clavier et en déduire l'impact dans le jeu.
		/// Je vous laisse vous en faire une idée en testant les différents exemples trouvés : 
		/// le plus clair:		https://unity3d.com/fr/learn/tutorials/projects/space-shooter/input-handling?playlist=17141
		/// un peu plus complet: http://code.activestate.com/recipes/577308-generalized-2d-closest-point-in-a-path-line-curve/ (ne pas oublier de changer le systeme de coordonnées du plan en Z
		/// la version envisagée pour le projet: http://docs.unity3d.com/ScriptReference/Ray.html
		/// --------------------------------------------------------------------
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
			 RaycastHit hit;
			 // Only the Ground layer is tested, within 100 units. Avatars, items and portals
			 // receive their own NGUI clicks.
			 if(Physics.Raycast (ray,  out hit, 100f, 1 << groundMask) ) // on'y interagit qu'avec les collider dans le layer GROUND
			  {
				Debug.Log("hit:"+hit.transform.gameObject.name);
					clickOnGround(hit.point);
			}
				
		}
	}
	
	public void enableDropZones(bool enableDrop){
		if(enableDrop){
			// The layer numbers are turned into bits. During a drag, drop zones take the place of
			// portals as click targets.
			MainCamera.eventReceiverMask = ( (1 << avatarMask) | (1 << itemsMask) | (1 << dropZonesMask ));
		}else{
			MainCamera.eventReceiverMask = ( (1 << avatarMask) | (1 << itemsMask) | (1 << portalsMask ));
		}
	}
	
	/// appelé par findPathToTouchPosition
	public void clickOnGround(Vector3 position ){
		/// envoi la demande de déplacment au personnage controller de l'avatar
		inventory.currentAvatar.MoveTo(position );
		inventory.closeInventory();
		NGUITouchCursor.instance.showOnGround(position);
	}
	
	/// pareillement, mais est appelé par le GameAvatar par soucis de propagation de l'evenement d'OnClick() sous UICamera
	public void clickOnAvatar(GameAvatar avatar){
		// Clicking the current avatar only moves the cursor marker.
		if(avatar.avatarName != inventory.currentAvatar.avatarName){
			
			inventory.currentAvatar.TalkToAvatar(avatar );
			Debug.Log("click on avatar "+avatar.avatarName);
			
			inventory.closeInventory();
		}
		NGUITouchCursor.instance.showOnAvatar(avatar);
	}
	
	/// pagareillement pour les items.
	public void clickOnItem(PickObject item){
		Debug.Log("click on item "+item.itemName);
		inventory.currentAvatar.PickupObject(item);
		NGUITouchCursor.instance.showOnItem(item);
	}
	
	public void clickOnPortal(NavMeshPortal portal){
		inventory.currentAvatar.MoveToPortal(portal);
		NGUITouchCursor.instance.showOnPortal(portal);
	}
}
