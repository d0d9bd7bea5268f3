/*
 * Moves the main camera every LateUpdate along the camera path of the current avatar's
 * CameraPathAnimator. It places the camera at the path point nearest the player, or at a fixed
 * panoramic spot. While a transition animator plays on the blend camera, it blends toward a second
 * path. Each path switch reads the animator's CameraPathTuning into the shared fields
 * cameratargetPath, invertpath and panoramic. Avatar changes run inside an iTween fade: fadeOut to
 * 1, swap rooms in the completion callback, then fadeIn to 0. OnGUI draws the overlay at alpha
 * fadePercent and swaps the loading screen for the scene once initialize has been called.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	private InventoryManager inventoryManager;

	public CameraPathAnimator initialAnimator;
	public Camera camera;

	// Camera data
	Transform cameraTransform;
	CameraPathAnimator currentAnimator;
	/// <summary>
	/// While this is non-null, LateUpdate blends position, FOV and rotation toward nextPath,
	/// weighted by this animator's percentage.
	/// </summary>
	CameraPathAnimator nextAnimator;

	CameraPath currentPath; //Current Path
	CameraPath nextPath; //Next Path
	
	/// <summary>
	/// Forwarded to every nearest-point, position and orientation lookup on the paths.
	/// </summary>
	bool ignoreNormalise;
	
	// Fade callback
	public delegate void FadeCallBack();
	
	// The accuracy of the curve lookup
	private int accuracy = 5;
	// Used to overlay scene
	public Texture overlayTexture;
	
	// Percent of fade effect
	public float fadePercent = 1;
	// Handler for fade callback
	protected FadeCallBack fadeCallBack;
	// Log messages
	string messages = "";

	//current selected avatar, and current room
	GameAvatar player;
	/// <summary>
	/// nextPlayer and oldPlayer carry the avatar swap across the fade, from avatarChanged until
	/// onAvatarChangeComplete.
	/// </summary>
	GameAvatar nextPlayer;
	GameAvatar oldPlayer;
	World world;
	InGameGuiHelper GUIHelper;
	
	private static CameraManager instance = null;
	
	/// <summary>
	/// The first call searches the scene for a CameraManager and caches it; if none exists the
	/// result is null and the search repeats on the next call.
	/// </summary>
	public static CameraManager GetInstance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(CameraManager)) as CameraManager;
		return instance;
	}
	
	public Vector3 clikedPosition;

	/// <summary>
	/// invertpath, panoramic and panoramicPosition are refilled from CameraPathTuning on each path
	/// switch and read every LateUpdate.
	/// </summary>
	private bool invertpath;
	private bool panoramic;
	private Vector3 panoramicPosition;

	/// <summary>
	/// When set, the player is projected onto this path, and the resulting percentage is then
	/// applied to currentPath.
	/// </summary>
	private CameraPath cameratargetPath;
	
	// Use this for initialization
	void Start () {
		if (overlayTexture == null){
			Debug.LogError("Overlay texture is missing");
		}
		// The loading screen stays visible until initialize is called; OnGUI hides it after that.
		loadingScreen = InGameGuiHelper.GetInstance().loadingScreen;
		loadingScreen.SetActive(true);
		
		world = World.GetInstance();
		InventoryManager inventory = InventoryManager.GetInstance();
		GUIHelper = inventory.inGameGUI.GetComponent<InGameGuiHelper>();
		inventoryManager = InventoryManager.GetInstance();

		// camera must be assigned before Start, because the cached transform is written every
		// frame.
		cameraTransform = camera.transform;
		
		timeleft = updateInterval;
	}

	/// <summary>
	/// Until this is true, LateUpdate does nothing and OnGUI keeps the loading screen up.
	/// </summary>
	public bool initialized = false;

	public void initialize(){
		initialized = true;
		if (initialAnimator){
			setAnimator(initialAnimator);
		}
	}

	private GameObject loadingScreen;
	
	/// <summary>
	/// Selecting the same avatar again does nothing. Otherwise the screen fades to covered over 0.3
	/// s, and the swap runs from the fade callback. A second call before that finishes restarts the
	/// fade and replaces nextPlayer.
	/// </summary>
	public void avatarChanged(GameAvatar newAvatar){
		if (newAvatar != player){
			oldPlayer = player;
			nextPlayer = newAvatar;

			fadeOut(onAvatarChangeComplete,0.3f,0f);
		}

	}
	/// <summary>
	/// Runs once the overlay is fully opaque, so the room and path swap is hidden. The new player
	/// must already have a currentAnimator.
	/// </summary>
	private void onAvatarChangeComplete(){
		if (oldPlayer && oldPlayer.currentRoom){
			world.disableRoom(oldPlayer.currentRoom);
		}
		player = nextPlayer;
		currentAnimator = player.currentAnimator;
		currentPath = currentAnimator.cameraPath;

		CameraPathTuning tuning = currentAnimator.GetComponent<CameraPathTuning>();
		bool followPlayer = false;
		invertpath = false;
		panoramic = false;
		cameratargetPath = null;

		if (tuning){
		  	cameratargetPath = tuning.cameraTargetPath;
			invertpath = tuning.inverted;
			followPlayer = tuning.followPlayer;
			if (tuning.panoramicPosition != null){
				panoramic = true;
				panoramicPosition = tuning.panoramicPosition.transform.position;
			}
		}

		
		// Clearing these ends any blend left over from the previous avatar, so LateUpdate stops
		// lerping toward a stale path.
		nextAnimator = null;
		nextPath = null;
		nextPlayer = null;
		
		// The inventory GUI is emptied and then refilled so it shows the new player's items.
		inventoryManager.emptyCurrentGUI();
		inventoryManager.refillCurrentGUI();
		
		world.enableRoom(player.currentRoom);
		updateSkyBox(player.currentRoom);

		// Uncovers the scene over 0.6 s after a 0.1 s delay, with no follow-up callback.
		fadeIn(null,0.6f, 0.1f);
		
	}

	/// <summary>
	/// Uses Camera.main rather than the camera field. It changes nothing when the main camera, its
	/// Skybox component or the room's skybox is missing.
	/// </summary>
	public void updateSkyBox(GameRoom newRoom){
		Camera cur = Camera.main; 
		if (cur != null && newRoom.skyBox != null){
			Skybox box = cur.GetComponent<Skybox>();
			if (box != null){
				box.material = newRoom.skyBox;
				box.enabled = true;
			}
		}	
	}

	
	/// <summary>
	/// Switches path and room for the same player without a fade; player must be set. The old room
	/// is disabled before the new one is enabled, so teleporting within one room leaves that room
	/// enabled.
	/// </summary>
	public void teleportComplete(CameraPathAnimator newPath,GameRoom newRoom){
		CameraPathTuning tuning = newPath.GetComponent<CameraPathTuning>();
		bool followPlayer = false;
		invertpath = false;
		panoramic = false;
		cameratargetPath = null;
		
		if (tuning){
			cameratargetPath = tuning.cameraTargetPath;
			invertpath = tuning.inverted;
			followPlayer = tuning.followPlayer;
			if (tuning.panoramicPosition  != null){
				panoramic = true;
				panoramicPosition = tuning.panoramicPosition.transform.position;
			}
		}

		GameRoom oldRoom = null;
		if (player && player.currentRoom){
			oldRoom = player.currentRoom;
		}
		currentAnimator = newPath;
		currentPath = currentAnimator.cameraPath;
		
		nextAnimator = null;
		nextPath = null;	
		nextPlayer = null;
		
		player.currentRoom = newRoom;
		if (oldRoom != null){
			world.disableRoom(oldRoom);
		}
		world.enableRoom(player.currentRoom);
		
		updateSkyBox(player.currentRoom);
	}

	
	/// <summary>
	/// A null animator is ignored. When there is no tuning, panoramic keeps its previous value,
	/// while invertpath and cameratargetPath are reset.
	/// </summary>
	public void setAnimator(CameraPathAnimator newAnimator){
		
		if ( newAnimator ){
			currentAnimator = newAnimator;
			currentPath = currentAnimator.cameraPath;
			invertpath = false;
			cameratargetPath = null;
			CameraPathTuning tuning = currentAnimator.GetComponent<CameraPathTuning>();
			if (tuning){
				cameratargetPath = tuning.cameraTargetPath;
				invertpath = tuning.inverted;
				panoramic = tuning.panoramicPosition != null;
				if (panoramic){
					panoramicPosition = tuning.panoramicPosition.transform.position;
				}
			}
			// Makes the next LateUpdate compute the pose without writing it, so the camera holds
			// still for one frame.
			cameraSwitched = true;

			
			if (player){
				// Storing the animator on the player lets a later avatar switch restore this same
				// path.
				player.currentAnimator = currentAnimator;
			}
			
		}
	}

	/// <summary>
	/// With no followPlayer tuning, the current animator becomes the blend animator. It is played
	/// in reverse from its end on the blend camera while oldAnimator's path becomes current.
	/// onCurrentPathComplete then commits oldAnimator. With followPlayer set, it cuts straight to
	/// oldAnimator.
	/// </summary>
	public void setAnimatorBack(CameraPathAnimator oldAnimator){

		CameraPathTuning oldTuning = null;
		if (oldAnimator != null){
			oldTuning = oldAnimator.GetComponent<CameraPathTuning>();
		}else{
			Debug.Log("setAnimatorBack >> OLD ANIMATOR UNDEFINED");
			return;
		}
		bool followPlayer = false;
		panoramic = false;
		invertpath = false;
		cameratargetPath = null;	
		if (oldTuning != null){
			cameratargetPath = oldTuning.cameraTargetPath;
			invertpath = oldTuning.inverted;
			followPlayer = oldTuning.followPlayer;
			if (oldTuning.panoramicPosition != null){
				panoramic = true;
				panoramicPosition = oldTuning.panoramicPosition.transform.position;
			}
		}
		
		if (!followPlayer){
			nextAnimator = currentAnimator;
			nextPath = nextAnimator.cameraPath;
			currentAnimator = oldAnimator;
			currentPath = currentAnimator.cameraPath;			
			// The transition animator drives the blend camera, not the main camera; LateUpdate
			// uses that camera's rotation as the blend target.
			nextAnimator.animationObject = GUIHelper.BlendCamera.transform;
			nextAnimator.AnimationFinishedEvent += new CameraPathAnimator.AnimationFinishedEventHandler(onCurrentPathComplete);
			nextAnimator.animationMode = CameraPathAnimator.animationModes.reverse;
			nextAnimator.Seek(1);
			nextAnimator.Play();		
		}else{
			switchCamera(oldAnimator);
		}

	}

	void onCurrentPathComplete(){
		Debug.Log("on path end");
		// A fresh delegate instance can remove the handler because delegates compare equal by
		// target and method.
		nextAnimator.AnimationFinishedEvent -= new CameraPathAnimator.AnimationFinishedEventHandler(onCurrentPathComplete);
		setAnimator(currentAnimator);
	}

	/// <summary>
	/// An immediate cut: no blend, and the previous blend is cancelled.
	/// </summary>
	void switchCamera(CameraPathAnimator pAnimator){
		
		currentAnimator = pAnimator;
		currentPath = currentAnimator.cameraPath;
		nextAnimator = null;
		nextPath = null;
	}



	/// <summary>
	/// The tuning fields take effect at once, so invert and panoramic apply during the blend too.
	/// Without followPlayer, newAnimator plays once from 0 on the blend camera, and
	/// onNextPathComplete makes it current.
	/// </summary>
	public void changePath(CameraPathAnimator newAnimator){

		if (newAnimator != null ){
		}else{
			Debug.Log("changePath >> OLD ANIMATOR UNDEFINED");
			return;
		}
		CameraPathTuning tuning = newAnimator.GetComponent<CameraPathTuning>();
		bool followPlayer = false;
		invertpath = false;
		panoramic = false;

		cameratargetPath = null;
		if (tuning){
			cameratargetPath = tuning.cameraTargetPath;
			invertpath = tuning.inverted;
			followPlayer = tuning.followPlayer;
			if (tuning.panoramicPosition  != null){
				panoramic = true;
				panoramicPosition = tuning.panoramicPosition.transform.position;
			}
		}
		if (!followPlayer){
			nextAnimator = newAnimator;
			nextPath = nextAnimator.cameraPath;
			nextAnimator.animationObject = GUIHelper.BlendCamera.transform;
			nextAnimator.AnimationFinishedEvent += new CameraPathAnimator.AnimationFinishedEventHandler(onNextPathComplete);
			nextAnimator.animationMode = CameraPathAnimator.animationModes.once;
			nextAnimator.Seek(0);
			nextAnimator.Play();
		}else{
			switchCamera(newAnimator);
		}
	}

	void onNextPathComplete(){
		Debug.Log("on path end");
		nextAnimator.AnimationFinishedEvent -= new CameraPathAnimator.AnimationFinishedEventHandler(onNextPathComplete);
		// setAnimator promotes the finished animator to current; clearing next afterwards stops
		// the blend in LateUpdate.
		setAnimator(nextAnimator);
		nextAnimator = null;
		nextPath = null;
	}
	
	float currentPathLastPercent = 0;
	float nextPathLastPercent = 0;

	/// <summary>
	/// Returns the percentage along path of the point nearest lookAtPosition, sampled at the class
	/// accuracy of 5.
	/// </summary>
	float getPathPercentage(CameraPath path, Vector3 lookAtPosition, float lastPersentage){


		return path.GetNearestPoint(lookAtPosition,ignoreNormalise,accuracy);
	}

	
	/// <summary>
	/// Set by setAnimator and cleared at the end of every LateUpdate, so it suppresses exactly one
	/// frame of writes.
	/// </summary>
	bool cameraSwitched = false;
	CameraPathAnimator cameraSwitchTo;
	/// <summary>
	/// Runs after objects have moved, so the camera tracks the player's final position for the
	/// frame.
	/// </summary>
	void LateUpdate(){
		if (player && initialized ) {
			Transform pathTransform = cameraTransform;
			Vector3 currentPathPosition = cameraTransform.position;
			Quaternion currentPathOrientation = cameraTransform.rotation;

			Vector3 playerPosition = player.transform.position;
			// Aims one unit above the player's pivot.
			playerPosition.y += 1;



			float currentPathPercent;
			if (cameratargetPath != null){
				currentPathPercent = getPathPercentage(cameratargetPath,playerPosition,currentPathLastPercent); //accuracy = 5
				
			}else{
				currentPathPercent = getPathPercentage(currentPath,playerPosition,currentPathLastPercent); //accuracy = 5
				
			}
			
			if (invertpath){
				// For example, a nearest point at 0.25 becomes 0.75, so the camera moves against
				// the player's direction along the path.
				currentPathPercent = 1-currentPathPercent;
			}
			
			currentPathLastPercent = currentPathPercent ;
			
			Vector3 newCurrentPathPosition = currentPath.GetPathPosition(currentPathPercent,ignoreNormalise);
			float currentPathFOV = currentPath.GetPathFOV(currentPathPercent);

			// Eases 40% of the way each frame: a camera at x=0 aiming for x=10 goes to 4, then
			// 7.6, and so on.
			currentPathPosition = Vector3.Lerp(cameraTransform.position,newCurrentPathPosition,0.4f);
			
			float percent = 0;
			
			
			
			if (nextAnimator) {
				
				percent = nextAnimator.percentage;
				
				pathTransform = GUIHelper.BlendCamera.transform;
				
				Vector3 nextPathPosition = nextPath.GetPathPosition(percent);

				// percent 0 keeps the current path position and percent 1 reaches the next path;
				// for example, 0.5 gives the midpoint.
				currentPathPosition = Vector3.Lerp(currentPathPosition,nextPathPosition,percent);
				
			}

			if (!cameraSwitched){
				// A panoramic spot fixes position only; orientation is still computed below.
				if (panoramic == true){
					cameraTransform.position = panoramicPosition;
				}else{
					cameraTransform.position = currentPathPosition;
				}
			}


			if (currentAnimator){
				// Compares the enum's name as a string; any mode not listed keeps the camera's
				// current rotation.
				switch (currentAnimator.orientationMode.ToString()){
				case "custom":
				case "fixedOrientation":
					currentPathOrientation = currentAnimator.GetAnimatedOrientation(currentPathPercent,ignoreNormalise);
					break;
				case "reverseFollowpath":
				case "followpath":
					currentPathOrientation = currentAnimator.GetAnimatedOrientation(currentPathPercent,ignoreNormalise);
					break;
				case "followTransform":
					currentPathOrientation = Quaternion.LookRotation( playerPosition - cameraTransform.position );
					break;	
				case "target":
					// The animator's orientationTarget must be set for this mode.
					currentPathOrientation = Quaternion.LookRotation( currentAnimator.orientationTarget.transform.position - cameraTransform.position );
					break;
				}				
			}
			if (nextAnimator) {
				float nextPathFOV = nextPath.GetPathFOV(percent);
				// A linear mix: for example, FOV 60 on the current path and 40 on the next at
				// percent 0.25 gives 55.
				currentPathFOV = currentPathFOV*(1-percent) + nextPathFOV*percent;
				currentPathOrientation = Quaternion.Lerp(currentPathOrientation,pathTransform.rotation,percent);
			}
			if (!cameraSwitched){
				camera.fieldOfView = currentPathFOV;
				cameraTransform.rotation = currentPathOrientation;
			}
		}
		// Reset even when the player or initialize check fails, so the flag never outlives one
		// frame.
		cameraSwitched = false;
	}
	
	/// <summary>
	/// Tweens fadePercent from its current value to 1 (fully covered); a new fade stops the running
	/// one and replaces its pending callback.
	/// </summary>
	public void fadeOut(FadeCallBack callBack = null,float time = 0.3f, float delay = 0f){
		iTween.Stop(gameObject);
		fadeCallBack = callBack;

		iTween.ValueTo(gameObject, iTween.Hash(
			"from",fadePercent,
			"to",1.0f,
			"time",time,
			"delay",delay,
			"easetype",iTween.EaseType.easeInCubic,
			"onupdate","onFadeUpdate",
			"oncomplete","onFadeComplete"
			)
		);
	}
	
	/// <summary>
	/// Mirrors fadeOut toward 0 with an easeOutCubic curve. It starts from the current fadePercent,
	/// so it reverses a half-finished fade-out smoothly instead of jumping.
	/// </summary>
	public void fadeIn(FadeCallBack callBack = null,float time = 0.6f, float delay = 0.1f){
		iTween.Stop(gameObject);
		fadeCallBack = callBack;

		iTween.ValueTo(gameObject, iTween.Hash(
			"from",fadePercent,
			"to",0f,
			"time",time,
			"delay",delay,
			"easetype",iTween.EaseType.easeOutCubic,
			"onupdate","onFadeUpdate",
			"oncomplete","onFadeComplete"
			)
		);
	}
	
	/// <summary>
	/// iTween calls this by name. The callback is cleared after it runs, so it fires once.
	/// </summary>
	void onFadeComplete(){
		if (fadeCallBack != null) {
			fadeCallBack();
		}
		fadeCallBack = null;
	}
	
	/// <summary>
	/// Public because iTween calls it by name each tween step with the eased value.
	/// </summary>
	public void onFadeUpdate(float val){
		fadePercent = val;
	}
	
	public void log(string pMessage){
		messages += pMessage+"\n";
	}
	
	float timeleft;
	float accum = 0;
	int frames = 0;
	string formatedFPS = "";
	public float updateInterval = 0.5F;
	
	/// <summary>
	/// Sums timeScale/deltaTime per call and averages over updateInterval. For example, with 0.02 s
	/// steps and timeScale 1 over 0.5 s, 25 samples of 50 give "50.00 FPS".
	/// </summary>
	void computeFPS () {
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		frames++;
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			formatedFPS = System.String.Format("{0:F2} FPS",fps);
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}

	}
	
	public void OnGUI() {
		computeFPS();
 
		if (InventoryManager.GetInstance().clickedItem != null){
		}
		// Before initialize, the first pass forces fadePercent to 0 and draws fully opaque once,
		// because player is null. After that the loading screen covers the scene. Once
		// initialized, the overlay stays opaque until a player exists, then follows fadePercent.
		if(fadePercent > 0 || (player == null && initialized ) ){
			GUI.depth = 0;  // to hide the Texture
			Color temp = GUI.color;
			if (!initialized){
				fadePercent = 0;
			}

			if (player == null ){
				GUI.color = new Color(1,1,1,1.0f);
			}else{
				GUI.color = new Color(1,1,1,fadePercent);
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), overlayTexture);
			GUI.color = temp;
		}
		// Checks activeInHierarchy first, so SetActive is only called when the state actually
		// changes.
		if (!initialized && ! loadingScreen.activeInHierarchy){
			loadingScreen.SetActive(true);
		}else if (initialized && loadingScreen.activeInHierarchy){
			loadingScreen.SetActive(false);
		}
	}
}
