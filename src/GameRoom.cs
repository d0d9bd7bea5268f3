using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One room of the world: its skybox, its default camera path, the avatars in it and its portals.
/// </summary>
public class GameRoom : MonoBehaviour {

	public string roomName = "";
	public Material skyBox;
	public CameraPathAnimator defaultAnimator;
	public List<GameAvatar> avatarList = new List<GameAvatar>();

	public NavMeshPortal getPortalByName(string portalName){
		foreach (NavMeshPortal portal in GetComponentsInChildren<NavMeshPortal>(true)){
			if (portal.portalName == portalName){
				return portal;
			}
		}
		return null;
	}

	public NavMeshPortal getNearestPortal(Vector3 position){
		NavMeshPortal nearest = null;
		foreach (NavMeshPortal portal in GetComponentsInChildren<NavMeshPortal>(true)){
			if (nearest == null || Vector3.Distance(position, portal.transform.position) < Vector3.Distance(position, nearest.transform.position)){
				nearest = portal;
			}
		}
		return nearest;
	}
}
