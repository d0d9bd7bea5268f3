using UnityEngine;

/// <summary>
/// An item in play: its name, the avatarName that holds it, and the world object it is made from.
/// </summary>
[System.Serializable]
public class InventoryItem {

	public string itemName;
	public string owner;
	public GameObject prefab;
}
