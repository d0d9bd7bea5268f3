using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using Lua = PixelCrushers.DialogueSystem.Lua;
/**
 * GameAvatar
 * controleur de déplacement et script associé pour les personnages du jeu
 */
public class GameAvatar : MonoBehaviour {
	
	private InventoryManager inventory;				// reference a l'instance de l'inventaire, pour récupérer les objets
	private InputManager	 inputManager;				// reference au controlleur d'input
	private bool mouseDown = false;					// sauvegarde de l'état du clic souris
	
	private LayerMask layerMask;					// layers d'objets avec lesquels il est possible d'intéragir
	private int avatarMask;
	private int groundMask;
	private int dropZonesMask;
	private int itemsMask;
	private int GUIMask;
	
	/// VARIABLE D'ACTION
	/// ... voir le fonctions d'actions plus bas pour les détails.
	private Vector3 targetPosition = Vector3.zero;
	private bool walking = false;			
	
	private bool actionPending = false;
	
	private PickObject targetItem;
	private InventoryItem targetInventoryItem;
	private GameAvatar targetAvatar;
	private DropZone targetZone;
	private GameObject targetPrefab;
	private NavMeshPortal targetPortal;
	
	// noms des actions, identiques aux triggers et états de l'animator
	private const string ANIM_PICKUP = "pickup";
	private const string ANIM_DROP = "drop";
	private const string ANIM_GIVE = "give";
	private const string ANIM_TAKEPORTAL = "takePortal";
	private const string ANIM_TALK = "talk";
	
	private string currentAnimationState = "";
	private string actionToPerform = "";
	private Hashtable animationClips  = null;
	
	private bool performingAction = false;
	
	public float currentVelocity = 0;
	private bool isTalking = false;
	
	
	public UIButton guiButton;
	public UISprite guiButtonIconOn;
	public UISprite guiButtonIconOff;
	private NJGMapItem mapItem;
	
	// character info
	public string avatarName = "";						// name of the character for Subtitles and log
	public bool isNPC = true;
	
	public bool isInScene = true;
	/// NAVIGATION ET OBSTACLES
	private NavMeshAgent agent;
	private NavMeshObstacle obstacle;
	private bool agentActive = false;
	
	public CameraPathAnimator currentAnimator;
	public CameraPathAnimator oldAnimator;
	private GameRoom _currentRoom;
	
	private CameraManager cameraManager;
	
	// animator for Avatar Actions
	public Animator avatarAnimator;		// enables animation on the model used (if any)
	private Animator animator;
	public CameraSwitchTrigger currentTrigger;
	
	void Start()
	{
		gameObject.layer = LayerMask.NameToLayer("avatars");
		inventory = InventoryManager.GetInstance();
		inputManager = InputManager.GetInstance();
		cameraManager = FindObjectOfType<CameraManager>();
		agent = gameObject.GetComponent<NavMeshAgent>();
		obstacle = gameObject.GetComponent<NavMeshObstacle>();
		mapItem = gameObject.GetComponent<NJGMapItem>();
		animator = avatarAnimator;
		// initialisation des liste et masques
		avatarMask = LayerMask.NameToLayer("avatars");
		groundMask = LayerMask.NameToLayer("Ground");
		dropZonesMask = LayerMask.NameToLayer("dropZones");
		itemsMask = LayerMask.NameToLayer("items");
		GUIMask = LayerMask.NameToLayer("GUI");
		
		initAnimations();
		
		// initialisation des variables observées dans les conversation
		if (avatarName != string.Empty){
			// Location is polled every update so room moves are seen even outside dialogue;
			// TurnOff and CurrentPlayer are only checked per dialogue entry. All three keys use
			// avatarName, so an empty name leaves this avatar unlinked from the Lua state.
			DialogueManager.AddLuaObserver("Actor['"+avatarName+"'].Location", LuaWatchFrequency.EveryUpdate, OnLocationChanged);
			DialogueManager.AddLuaObserver("Actor['"+avatarName+"'].TurnOff", LuaWatchFrequency.EveryDialogueEntry, OnTurnOffChanged);
			DialogueManager.AddLuaObserver("Actor['"+avatarName+"'].CurrentPlayer", LuaWatchFrequency.EveryDialogueEntry, OnCurrentPlayerChanged);
		}else{
			if (isInScene ) Debug.Log("WARNING avatar name : "+name);
		}
		if(!isInScene ){
			mapItem.enabled = false;
		}
		// The agent stays off until setAsActiveAgent turns it on, so an inactive avatar does not
		// path on its own.
		agent.enabled = false;
	}
	
	/// Controle initial de l'avatar, pour le placer dans le niveau et le mettre en attente de recevoir des ordres du joueur
	// activation de l'avatar dans la scene
	public void defineStartingRoom(GameRoom pRoom){
		currentRoom = pRoom;
		currentAnimator = currentRoom.defaultAnimator;
	}
	
	/// CONVERSATION
	/// les conversations sont gérer avec un systeme externe (dialogue manager)
	/// le composant DialogueSubtitle permet de gérer les Subs et Onconversation start, update et end
	/// ici, je recupere le avatar qui gere la conversation, pour eventuelement (un jour) lancer différents bruitages et
	/// animations lors des conversations.
	public void OnConversationStart(Transform actor) {
		// An inventory teardown is requested at both the start and the end of a conversation.
		inventory.triggerDestruction();
	}
	
	public void OnConversationLine(Subtitle subtitle) {
		if(animator!=null){
			// An empty subtitle line stops the talking pose rather than holding it.
			if(string.IsNullOrEmpty(subtitle.formattedText.text)){
				animator.SetBool( "talking", false );
			}else{
				animator.SetBool( "talking", true );
			}
		}
	}
	
	public void OnConversationEnd(Transform actor) {
		if(animator!=null){
			animator.SetBool( "talking", false );
		}
		refreshIcons();
		inventory.triggerDestruction();
	}
	
	string GetActorColor(Subtitle subtitle) {
		return subtitle.speakerInfo.IsPlayer ? "blue" : "red";
	}
	
	/// ANIMATIONS
	/// controles basiques des anims.
	/// 
	private void initAnimations(){
		// Only models with a legacy Animation component get clips here.
		if(animation){
			animationClips = new Hashtable();
			int numClips = animation.GetClipCount();
			int count = 0;
			foreach (AnimationState state in animation) {
				animationClips[state.name] = state.clip;
				// Each clip fires onAnimationEnd 0.2 s before its end, with the state name as
				// parameter. For example, a 1.5 s "drop" clip fires at 1.3 s and runs the drop
				// action.
				state.clip.AddEvent(NewAnimEvent(state.name,state.length -0.2f));
				count++;
			}
		}
	}

	
	void LateUpdate () 
	{
		float newVelocity = agent.velocity.magnitude;
		
        bool arrive = false;
		// Arrival is the frame the agent's speed drops from above zero to zero. An avatar that
		// never moved is never counted as arriving.
		if (currentVelocity > 0 && newVelocity <= 0)
		{
			arrive = true;
			lookAtReachedTarget();
		}
		currentVelocity = newVelocity;
		
		if(animator!=null)
		{
			animator.SetFloat( "velocity", currentVelocity );
		}
		// actionToPerform holds one of the ANIM_ names, which must match the Animator state names.
		// The action starts on the first frame that state is current and ends on the first frame
		// it is not.
		if (actionToPerform != "" && animator!=null)
		{
			// deal with current Action
			if(!performingAction && animator.GetCurrentAnimatorStateInfo(0).IsName( actionToPerform )){
				// start action
				performingAction = true;
				doActionOnAnimationStart(actionToPerform);
			}else if(performingAction && !animator.GetCurrentAnimatorStateInfo(0).IsName( actionToPerform )){
				// end action
				performingAction = false;
				doActionOnAnimationEnd(actionToPerform);
			}			
		}
		if(arrive){
			NGUITouchCursor.instance.reachedDestination();
		}
	}
	
	/// <summary>
	/// The agent and the obstacle are never on together. The inactive avatar becomes an obstacle
	/// the active one walks around.
	/// </summary>
	public void setAsActiveAgent(bool pBool){
		agentActive = pBool;
		StartCoroutine("waitActivation");
	}
	
	// hack pour activer l'agent d'un seul coup sans effet de bord. l'agent doit etre désactiver 2 frames avant la fin de l'animation
	IEnumerator waitActivation(){
		// The agent goes off first, then the obstacle switches a frame later, then the agent
		// switches a frame after that. This keeps both components from working on the same frame.
		agent.enabled = false;
		yield return 0;
		obstacle.enabled = (!agentActive);
		yield return 0;
		agent.enabled = agentActive;
		if(agentActive){
			gameObject.layer = LayerMask.NameToLayer("avatars");
			// Only the avatar that becomes active is passed to the camera.
			cameraManager.avatarChanged(this);
		}else{
			gameObject.layer = LayerMask.NameToLayer("avatars");
		}
		refreshIcons();
		StopCoroutine("waitActivation");
	}
	/// ledialogueManager est utile pour gerer les conversations avec les avatars
	/// il peut aussi utiliser pour que l'avatar "Jon" se parle a lui même sans envoyer d'ordres au jeu
	/// On passe un message en paramètre, qui sera le texte de la bulle de dialogues
	public void SpeakToSelf(string pMessage){
		// An empty message starts no conversation.
		if(pMessage != string.Empty){
			Actor npc = DialogueManager.DatabaseManager.MasterDatabase.GetActor(avatarName);
			// Uses the fixed conversation "CODE" and its entry "GENERATED", both of which must
			// exist in the database. The entry is rewritten on every call, so the last message
			// wins.
			Conversation convo = DialogueManager.DatabaseManager.MasterDatabase.GetConversation("CODE");
			DialogueEntry entry = convo.GetDialogueEntry("GENERATED");
			entry.DialogueText = pMessage;
			entry.ConversantID = npc.id;
			entry.ActorID = npc.id;
			DialogueManager.StartConversation("CODE", gameObject.transform);
		}
	}
	
	/// démarre une conversation a partir d'un String
	public void startConversation(string conv){
		DialogueManager.StartConversation(conv, gameObject.transform );
	}
	
	/// Event de signalement de fin de d'animations.
	/// Permet d'effectuer les actions.
	private AnimationEvent NewAnimEvent(string stateName, float time) {
	  return new AnimationEvent() { 
		functionName = "onAnimationEnd",
	    stringParameter = stateName,
	    time = time
	  };
	}
	
	private void onAnimationEnd(AnimationEvent e){
		doActionOnAnimationEnd(e.stringParameter);
	}
	
	/// action a effectuer a la fin d'une anim
	/// A la fin des animations on renseigne les déplacements de propritétés,
	/// On effectue se qui doit être effectuer
	private void doActionOnAnimationEnd(string action){
		switch (action)
		{
		// fin d'une animation ramasser pour un objet
		case ANIM_PICKUP:
			if(targetItem){
				targetItem.addToInventory();
				NGUITouchCursor.instance.pickup();
				clearTargets();
			}
			break;
		// fin d'une animation droper pour un item inventaire
		case ANIM_DROP:
			// All three drop targets must be set, or the drop is skipped and the targets are kept.
			if(targetInventoryItem != null && targetZone != null && targetPrefab != null){
				inventory.dropItem(targetInventoryItem,targetZone,targetPrefab);
				clearTargets();
				NGUITouchCursor.instance.drop();
			}
			break;
		// fin d'une animation donner pour un item inventaire
		case ANIM_GIVE:
			if(targetInventoryItem != null && targetAvatar != null){
				NGUITouchCursor.instance.give();
				// Giving to a turned-off avatar keeps the item and only redraws the inventory. The
				// targets are still cleared.
				if(!targetAvatar.isOff){
					inventory.giveItem(targetInventoryItem,targetAvatar);
				}else{
					inventory.forceGUIRefresh();
				}
				clearTargets();
				
			}
			break;
		}
	}
	
	/// action a effectuer au démarrage d'une animation
	/// 
	private void doActionOnAnimationStart(string action){
		// Portal and talk actions run when their animation starts, so the agent is stopped right
		// here.
		agent.Stop();
		switch (action)
		{
		// démarrage d'une animation transition a un objet
		case ANIM_TAKEPORTAL:
			if(targetPortal){
				targetPortal.enter(this);
				AudioManager.GetInstance().playSFXatPosition(targetPortal.soundID, transform.position);
				NGUITouchCursor.instance.takePortal();
				clearTargets();
			}
			break;
		// démarrage d'une animation talk to
		case ANIM_TALK:
			// Talking to a turned-off avatar does nothing, and the targets stay set.
			if(targetAvatar && !targetAvatar.isOff){
				NGUITouchCursor.instance.talk();
				inventory.talkTo(targetAvatar);
				clearTargets();
			}
			break;
		}
	}
	
	/// contrôle pour faire regarder l'avatar dans la bonne direction, vers l'objet avec lequel il va intéragir
	private void lookAtReachedTarget(){
		// The order is item, then zone, then avatar. When talking, the other avatar also turns to
		// face this one.
		if(targetItem){
			orientTo(targetItem.gameObject.transform.position);
		}else if(targetZone){
			orientTo(targetZone.gameObject.transform.position);
		}else if(targetAvatar){
			orientTo(targetAvatar.gameObject.transform.position);
			targetAvatar.orientTo(transform.position);
		}
	}
	
	/// contrôle pour faire regarder l'avatar dans la direction d'une position
	private void orientTo(Vector3 otherPosition){
		if(animator!=null){
			Vector3 relativePos = (otherPosition) - transform.position;
			Quaternion targetRotation = Quaternion.LookRotation(relativePos);
			Vector3 toRot = transform.rotation.eulerAngles;
			// Only the yaw changes, so the avatar never tilts toward targets above or below it.
			toRot.y = targetRotation.eulerAngles.y;
			
			Hashtable orientationTween = new Hashtable();
				orientationTween.Add("rotation", toRot);
				orientationTween.Add("time", 0.5f);
				orientationTween.Add("easetype", iTween.EaseType.easeOutCubic );
				
			
			iTween.RotateTo(gameObject, orientationTween);
		}
	}
	
	float FindAngle( Vector3 fromVector, Vector3 toVector, Vector3 upVector) {
		// angle bw the two vectors
		if( toVector == Vector3.zero ) {
			return 0;
		}
		float angle = Vector3.Angle( fromVector, toVector );
		
		// cross vector to see if angle is positiveortive or negative
		Vector3 cross = Vector3.Cross( fromVector, toVector );
		angle *= Mathf.Sign(Vector3.Dot(cross, upVector));
		angle *= Mathf.Deg2Rad;
		return angle;
	}
	
	/// callback des collisions
	void OnCollisionEnter( Collision collision)
	{
	}
	/// callback des triggers
	void OnTriggerEnter(Collider other) {
	}

	/// idem click souris
	void OnClick() {
		// Clicks on avatars are ignored while a conversation runs.
		if(!DialogueManager.IsConversationActive)
		{
			inputManager.clickOnAvatar(this);
		}
	}
	
	/// action utilitaire pour vider les informations des cibles actives sur l'avatar
	private void clearTargets(){
		targetAvatar 		= null;
		targetItem 			= null;
		targetInventoryItem = null;
		targetZone 			= null;
		targetPrefab		= null;
		
		actionToPerform = "";
		performingAction = false;
	}
	
	/// action de déplacer l'avatar a une position
	public void MoveTo( Vector3 pPosition)
	{
		// Any pending action is dropped, so walking away cancels a pickup, drop, give, talk or
		// portal.
		clearTargets();
		actionToPerform 	= "";
		
		targetPosition = pPosition;
		float dist = Vector3.Distance(gameObject.transform.position, targetPosition);
		float stopdist = 0f;
		// With a stopping distance of 0, any nonzero distance starts a walk.
		if(dist > stopdist){
			agent.stoppingDistance = stopdist;
			agent.SetDestination( targetPosition );
		}
	}
	
	/// action de se déplacer vers un portail
	/// déclenche l'animation correspondant
	public void MoveToPortal( NavMeshPortal portal)
	{
		clearTargets();
		
		targetPortal = portal;
		
		actionToPerform = ANIM_TAKEPORTAL;
		if(animator != null){
			// The trigger is set before walking starts.
			animator.SetTrigger( actionToPerform );
		}
		targetPosition = portal.gameObject.transform.position;
		
		float dist = Vector3.Distance(gameObject.transform.position, targetPosition);
		float stopdist = 0.7f;
		// If the target is already within 90% of the stopping distance, the avatar does not walk.
		// For example, with stopdist 0.7 that is anything closer than 0.63, and the avatar only
		// turns to face it.
		if(dist > stopdist * 0.9f){
			agent.stoppingDistance = stopdist;
			agent.SetDestination( targetPosition );
		}else{
			lookAtReachedTarget();
		}
	}
	
	/// action de se déplacer vers un avatar 
	/// déclenche l'animation correspondant
	public void TalkToAvatar( GameAvatar avatar)
	{
		clearTargets();
		
		targetAvatar = avatar;
		actionToPerform = ANIM_TALK;
		if(animator != null){
			animator.SetTrigger( actionToPerform );
		}
		targetPosition = targetAvatar.gameObject.transform.position;
		
		float stopdist = 1f;
		
		// A child named "targetPosition" on the other avatar gives an exact spot, which is
		// approached to 0.1 instead of 1.
		Transform tp = targetAvatar.gameObject.transform.FindChild("targetPosition");
		if(tp != null){
			targetPosition = tp.position;
			stopdist = 0.1f;
		}
		float dist = Vector3.Distance(gameObject.transform.position, targetPosition);
		if(dist > stopdist * 0.9f){
			agent.stoppingDistance = stopdist;
			agent.SetDestination( targetPosition );
		}else{
			lookAtReachedTarget();
		}
	}
	
	/// action de se déplacer vers un objet et se baisser pour le ramasser
	/// déclenche l'animation correspondant
	public void PickupObject( PickObject item)
	{
		
		clearTargets();
		
		actionToPerform = ANIM_PICKUP;
		if(animator != null){
			animator.SetTrigger( actionToPerform );
		}
		targetItem = item;
		targetPosition = targetItem.gameObject.transform.position;
		
		float dist = Vector3.Distance(gameObject.transform.position, targetPosition);
		float stopdist = 1f;
		if(dist > stopdist * 0.9f){
			agent.stoppingDistance = stopdist;
			agent.SetDestination( targetPosition );
		}else{
			lookAtReachedTarget();
		}
	}
	
	/// action de se déplacer vers une dropZone et se baisser pour y déposer un objet
	/// déclenche l'animation correspondant
	public void DropObject( InventoryItem item, DropZone zone, GameObject prefab)
	{
		clearTargets();
		
		actionToPerform = ANIM_DROP;
		if(animator != null){
			animator.SetTrigger( actionToPerform );
		}
		targetInventoryItem = item;
		targetZone = zone;
		targetPrefab = prefab;
		targetPosition = targetZone.gameObject.transform.position;
		
		float dist = Vector3.Distance(gameObject.transform.position, targetPosition);
		float stopdist = 1f;
		if(dist > stopdist * 0.9f){
			agent.stoppingDistance = stopdist;
			agent.SetDestination( targetPosition );
		}else{
			lookAtReachedTarget();
		}
	}
	
	/// action de se déplacer vers un avatar et lui donner un objet de son inventaire
	/// déclenche l'animation correspondant
	public void GiveObject(InventoryItem item, GameAvatar avatar, GameObject prefab)
	{
		clearTargets();
		
		actionToPerform = ANIM_GIVE;
		if(animator != null){
			animator.SetTrigger( actionToPerform );
		}
		targetInventoryItem = item;
		targetAvatar = avatar;
		targetPrefab = prefab;
		
		targetPosition = targetAvatar.gameObject.transform.position;
		
		float dist = Vector3.Distance(gameObject.transform.position, targetPosition);
		float stopdist = 1f;
		if(dist > stopdist * 0.9f){
			agent.stoppingDistance = stopdist;
			agent.SetDestination( targetPosition );
		}else{
			lookAtReachedTarget();
		}
	}
	
	public GameRoom currentRoom{
		get { return _currentRoom; }
		set {
			// The avatar is moved from the old room's list to the new one, so it is listed in only
			// one room. The value must not be null.
			if(_currentRoom){
				_currentRoom.avatarList.Remove(this);
			}
			_currentRoom = value;
			_currentRoom.avatarList.Add(this);
		}
	}
	
	/// est la pour forcer un changement de salle au chargement d'une sauvegarde
	public void changeCurrentRoom(GameRoom newRoom, NavMeshPortal portal){
		
		currentRoom = newRoom;
		
		// This is reset before the Lua write, so the observer firing on the new Location can mark
		// the order as received.
		recievedOrder = false;
		// Location is stored as "room#portal". For example, room "Hall" and portal "Door" give
		// "Hall#Door".
		DialogueLua.SetActorField(avatarName, "Location", currentRoom.roomName+"#"+portal.portalName);
		StartCoroutine("ForceRoomChange", currentRoom.roomName+"#"+portal.portalName);
	}
	
	protected IEnumerator ForceRoomChange (string newRoom)
	{ 
		// The coroutine waits two frames for the Location observer. If the observer has not fired
		// by then, the move is applied here, and recievedOrder keeps it from being applied twice.
		yield return 1;
		yield return 1;
		
		if(!recievedOrder){
			OnLocationChanged(null, DialogueLua.GetActorField(avatarName, "Location"));
			recievedOrder = true;
		}
		StopCoroutine("ForceRoomChange");
	}
	
	private bool recievedOrder = false;
	/// callback de changement de salle...
	/// déclenché par les triggers de changement d'étape des conversations (msg send, chacune des réponses) 
	private void OnLocationChanged(PixelCrushers.DialogueSystem.LuaWatchItem luaWatchItem, Lua.Result newValue) {
		recievedOrder = true;
		
		// "Hall#Door" gives the portal "Door" in room "Hall". A value with no '#' falls back to
		// the portal nearest this avatar.
		string[] param = newValue.AsString.Split("#"[0]);
		
		GameRoom newRoom = World.GetInstance().getRoomByName(param[0]);
		/// au cas ou.....
		NavMeshPortal portal;
		if(param.Length > 1 ){
			portal = newRoom.getPortalByName(param[1]);
		}else{
			portal = newRoom.getNearestPortal(transform.position );
		}
		// The avatar reaches the new room only through the portal's teleport.
		portal.teleport(this);
	}
	/// isCurrentPlayer est maintenant aussi géré par le dialogueSystem
	/// permet de savoir c'est a qui le tour, pour animér le GUI par exemple (selection roll over et cie...)
	private void OnCurrentPlayerChanged(PixelCrushers.DialogueSystem.LuaWatchItem luaWatchItem, Lua.Result newValue) {
		// The inventory is told only when this avatar gains the turn, not when it loses it.
		if(newValue.AsBool){
			inventory.onCurrentPlayerChangedTo(avatarName);
		}
		isCurrentPlayer = newValue.AsBool;
	}
	private bool _isCurrentPlayer = false;
	public bool isCurrentPlayer{
		get{
			// The getter always rereads Lua and caches the result, which refreshIcons uses.
			_isCurrentPlayer = DialogueLua.GetActorField(avatarName, "CurrentPlayer").AsBool;
			return _isCurrentPlayer;
		}
		set{
			DialogueLua.SetActorField(avatarName, "CurrentPlayer", value );
			_isCurrentPlayer = value;
			refreshIcons();
		}
	}
	
	/// isOff permet de déactiver les interactions avec l'avatar (texte grisé dans l'inventaire, pas de clicks)
	private void OnTurnOffChanged(PixelCrushers.DialogueSystem.LuaWatchItem luaWatchItem, Lua.Result newValue) {
		// The isOff setter writes TurnOff back to Lua, so the observed value is echoed into the
		// same field.
		isOff = newValue.AsBool;
	}
	private bool _isOff = false;
	public bool isOff{
		get{
			Lua.Result result = DialogueLua.GetActorField(avatarName, "TurnOff");
			// An actor with no TurnOff field counts as on.
			if( result.HasReturnValue){
				return result.AsBool;
			}else{
				return false;
			}
		}
		set{
			_isOff = value;
			// Turning an avatar back on also puts it back in the scene and shows its renderers.
			if(!_isOff){
				isInScene = true;
				setVisible(true);
			}
			DialogueLua.SetActorField(avatarName, "TurnOff", _isOff );
			refreshIcons();
		}
	}
	/// mise a jour des icones
	public void updateIcone(bool isOff, bool isCurrentPlayer ){

		if(guiButton != null){
			// Off or out of scene comes first, then current player, then selectable. Only the
			// third state leaves the button clickable.
			if(isOff || !isInScene){
				guiButton.isEnabled = false;
				guiButtonIconOn.enabled = false;
				guiButtonIconOff.enabled = true;
				// An avatar out of the scene is hidden as well as greyed out.
				if(!isInScene)setVisible(false);
			}else if(isCurrentPlayer){
				guiButton.isEnabled = false;
				guiButtonIconOn.enabled = true;
				guiButtonIconOff.enabled = false;
				guiButton.SetState(UIButtonColor.State.Pressed, true);
				mapItem.Select();
			}else{
				guiButton.isEnabled = true;
				guiButtonIconOn.enabled = true;
				guiButtonIconOff.enabled = false;
				mapItem.UnSelect();
			}
			mapItem.enabled = isInScene ;
		}
		
	}
	/// mise a jour des icones avec l'état courant
	public void refreshIcons(){
		// Uses the cached fields, not a fresh read from Lua.
		updateIcone(_isOff, _isCurrentPlayer);
	}

	public void setVisible(bool value){
		// Both static and skinned renderers in all children are switched. Colliders stay active.
		MeshRenderer[] meshRends = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer r in meshRends){
			r.enabled = value;
		}
		SkinnedMeshRenderer[] skinnedMeshRends = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer r in skinnedMeshRends){
			r.enabled  = value;
		}
	}
}
