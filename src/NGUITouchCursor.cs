using UnityEngine;

/// <summary>
/// A marker shown where the player sent the current avatar, hidden once it gets there or acts.
/// </summary>
public class NGUITouchCursor : MonoBehaviour {

	public static NGUITouchCursor instance;
	public GameObject marker;

	void Awake () {
		instance = this;
	}

	private void show(Vector3 position){
		marker.transform.position = position;
		marker.SetActive(true);
	}

	private void hide(){
		marker.SetActive(false);
	}

	public void showOnGround(Vector3 position){ show(position); }
	public void showOnAvatar(GameAvatar avatar){ show(avatar.transform.position); }
	public void showOnItem(PickObject item){ show(item.transform.position); }
	public void showOnPortal(NavMeshPortal portal){ show(portal.transform.position); }

	public void reachedDestination(){ hide(); }
	public void pickup(){ hide(); }
	public void drop(){ hide(); }
	public void give(){ hide(); }
	public void takePortal(){ hide(); }
	public void talk(){ hide(); }
}
