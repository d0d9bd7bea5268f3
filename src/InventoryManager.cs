using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Whose turn it is, every item in play and who holds it, and the inventory's icons for the current
/// avatar.
/// </summary>
public class InventoryManager : MonoBehaviour {

	public GameObject inGameGUI;
	public GameAvatar currentAvatar;
	public CraftManager craftManager;
	// Every item in play; the scene sets the starting ones.
	public List<InventoryItem> items = new List<InventoryItem>();
	public InventoryItem clickedItem;

	private static InventoryManager instance = null;

	public static InventoryManager GetInstance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(InventoryManager)) as InventoryManager;
		return instance;
	}

	public GameAvatar currentPlayer{
		get { return currentAvatar; }
	}

	private GameObject inventoryContainer{
		get { return InGameGuiHelper.GetInstance().inventoryContainer; }
	}

	/// <summary>
	/// Only the new current avatar keeps an active agent.
	/// </summary>
	public void onCurrentPlayerChangedTo(string avatarName){
		foreach (GameAvatar avatar in FindObjectsOfType<GameAvatar>()){
			if (avatar.avatarName == avatarName){
				currentAvatar = avatar;
				avatar.setAsActiveAgent(true);
			}else{
				avatar.setAsActiveAgent(false);
				avatar.isCurrentPlayer = false;
			}
		}
	}

	public void closeInventory(){
		inventoryContainer.SetActive(false);
	}

	public void use2DItem(InventoryItem item, GameAvatar player){
		clickedItem = item;
	}

	public void emptyCurrentGUI(){
		foreach (InventoryButton button in inventoryContainer.GetComponentsInChildren<InventoryButton>(true)){
			NGUITools.Destroy(button.gameObject);
		}
		foreach (InventoryButton button in craftManager.craftPanel.GetComponentsInChildren<InventoryButton>(true)){
			NGUITools.Destroy(button.gameObject);
		}
	}

	public void refillCurrentGUI(){
		foreach (InventoryItem item in items){
			if (item.owner == currentAvatar.avatarName){
				createButton(item, inventoryContainer.transform);
			}
		}
	}

	public void forceGUIRefresh(){
		emptyCurrentGUI();
		refillCurrentGUI();
	}

	/// <summary>
	/// The item's icon, made in code, on the GUI layer under parent.
	/// </summary>
	public InventoryButton createButton(InventoryItem item, Transform parent){
		GameObject icon = new GameObject(item.itemName);
		icon.layer = LayerMask.NameToLayer("GUI");
		icon.transform.parent = parent;
		icon.transform.localPosition = Vector3.zero;
		icon.AddComponent<UIButton>();
		InventoryButton button = icon.AddComponent<InventoryButton>();
		button.item = item;
		button.prefab = item.prefab;
		return button;
	}

	public void changeItemOwner(InventoryItem item, string avatarName){
		item.owner = avatarName;
	}

	public bool isObjectTransferable(string itemName, string avatarName){
		return DialogueLua.GetActorField(avatarName, "RequiredItem").AsString == itemName;
	}

	public void cancelDrop(InventoryButton button){
		forceGUIRefresh();
	}

	public void giveItem(InventoryItem item, GameAvatar avatar){
		changeItemOwner(item, avatar.avatarName);
		forceGUIRefresh();
	}

	/// <summary>
	/// The item leaves the inventory and a copy of its world object stands at the zone.
	/// </summary>
	public void dropItem(InventoryItem item, DropZone zone, GameObject prefab){
		items.Remove(item);
		GameObject dropped = Object.Instantiate(prefab);
		dropped.transform.position = zone.transform.position;
		dropped.SetActive(true);
		forceGUIRefresh();
	}

	public void invalidateCraft(){
		craftManager.recipeValidated = false;
		craftManager.recipe.Clear();
		foreach (InventoryButton button in craftManager.craftPanel.GetComponentsInChildren<InventoryButton>(true)){
			button.setInRecipeZone(false);
			button.setParent(inventoryContainer.transform);
		}
	}

	public void closeCraftPanel(){
		invalidateCraft();
		craftManager.craftPanel.SetActive(false);
	}

	public void talkTo(GameAvatar avatar){
		currentAvatar.startConversation(avatar.avatarName);
	}

	/// <summary>
	/// Rebuilds every icon from the items, so none is left mid-drag.
	/// </summary>
	public void triggerDestruction(){
		closeCraftPanel();
		forceGUIRefresh();
	}
}
