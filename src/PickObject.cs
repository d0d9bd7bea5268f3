using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// An item lying in the world that the current avatar can pick up.
/// </summary>
public class PickObject : MonoBehaviour {

	public string itemName = "";

	void Start () {
		gameObject.layer = LayerMask.NameToLayer("items");
	}

	void OnClick() {
		if(!DialogueManager.IsConversationActive)
		{
			InputManager.GetInstance().clickOnItem(this);
		}
	}

	public void addToInventory(){
		InventoryManager inventory = InventoryManager.GetInstance();
		InventoryItem item = new InventoryItem();
		item.itemName = itemName;
		item.owner = inventory.currentAvatar.avatarName;
		item.prefab = gameObject;
		inventory.items.Add(item);
		gameObject.SetActive(false);
		inventory.forceGUIRefresh();
	}
}
