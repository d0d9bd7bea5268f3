/*
 * Handles dragging one inventory item's icon in the NGUI inventory and routes the drop by which
 * component the target surface carries. The targets are an avatar portrait, an in-world avatar, a
 * drop zone, another item icon (start a craft or swap), a craft slot, or the inventory itself.
 * Accepted drops hand the item to InventoryManager and destroy the icon. Refused drops set the
 * surface to null, so the base drag-drop class sends the icon back and a return sound plays. While
 * dragging, the button state changes over targets that would accept it.
 */
using UnityEngine;

public class InventoryButton : UIDragDropItem {

	/// <summary>
	/// The world object for this item; when itemName is left empty, the name is read from this
	/// prefab's PickObject.
	/// </summary>
	public GameObject prefab;
	private InputManager inputManager;
	private InventoryManager inventoryManager;
	public InventoryItem item;
	private bool inRecipeZone=false;
	public UIButton iconeDrag;
	private AudioManager audioManager;

	public string itemName = string.Empty;
	
	/// <summary>
	/// Only stored and returned through setSourcePrefab and getSourcePrefab.
	/// </summary>
	private GameObject source;

	// Use this for initialization
	void Start () {
		inputManager = InputManager.GetInstance();
		inventoryManager = InventoryManager.GetInstance();
		iconeDrag = gameObject.GetComponent<UIButton>();
		audioManager = AudioManager.GetInstance();

		// The prefab must carry a PickObject when itemName is empty.
		if ( itemName == string.Empty && prefab != null ){
			itemName = prefab.GetComponent<PickObject>().itemName ;
		}
		
		base.Start();
	}
	private void disableInputManager(){
	}
	
	private void enableInputManager(){
	}
	
	/// <summary>
	/// Resets to Normal on every move, then feedBackInteraction may set Disabled, so the state
	/// follows whatever is under the pointer.
	/// </summary>
	protected override void OnDragDropMove(Vector3 delta){
	
		iconeDrag.SetState(UIButtonColor.State.Normal, true);
		feedBackInteraction(UICamera.hoveredObject);
		base.OnDragDropMove(delta);
	}

	/// <summary>
	/// Sets Disabled over an avatar portrait, a drop zone with no required item, or a drop zone
	/// whose required item matches by name. These are the drop-zone and portrait cases that the
	/// release handler accepts.
	/// </summary>
	void feedBackInteraction(GameObject surface){
		if (surface != null ){
			AvatarButton avatar= surface.GetComponent<AvatarButton>();
			DropZone dropZone = surface.GetComponent<DropZone>();
			if (avatar != null){
				iconeDrag.SetState(UIButtonColor.State.Disabled, true);
			}else{
				if (dropZone != null){
					if (dropZone.requiredItem){
						if (dropZone.requiredItem.itemName == item.itemName){
							iconeDrag.SetState(UIButtonColor.State.Disabled, true);
						}
					}else{
						iconeDrag.SetState(UIButtonColor.State.Disabled, true);
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs on both press and release: drop zones are enabled while the button is held, and
	/// use2DItem is called each time.
	/// </summary>
	void OnPress(bool isDown){
		inputManager.enableDropZones(isDown);
		inventoryManager.use2DItem(item,inventoryManager.currentPlayer);
	}
	protected override void OnDragDropRelease(GameObject surface) 
	{
		if (surface != null)
		{
			Debug.Log("dropping "+item.itemName+" to : "+surface);	
			
			AvatarButton avatar= surface.GetComponent<AvatarButton>();
			DropZone dropZone = surface.GetComponent<DropZone>();
			GameAvatar targetAvatar = surface.GetComponent<GameAvatar>();
			InventoryButton inventoryItemButton = surface.GetComponent<InventoryButton>();
			CraftDropZone craftDropZone = surface.GetComponent<CraftDropZone>();
			NGUIInteractiveItemIndication indicator = surface.GetComponent<NGUIInteractiveItemIndication>();
			
			// Ownership moves by avatar name, and the icon is removed because the item now belongs
			// elsewhere.
			if (avatar != null){
				Debug.Log("cheat giving item : "+item.itemName+" to "+avatar.avatarName);
				inventoryManager.changeItemOwner(item,avatar.avatarName);
				NGUITools.Destroy(this.gameObject);
			}else if (targetAvatar != null){
				inventoryManager.closeCraftPanel();
				// The craft panel closes first. The transfer is allowed only if the manager
				// accepts this item name for the target avatar.
				if(inventoryManager.isObjectTransferable(item.itemName,targetAvatar.avatarName)){
					Debug.Log("giving item : "+item.itemName+" to "+targetAvatar.avatarName);
					inventoryManager.currentAvatar.GiveObject(item,targetAvatar,prefab);
					NGUITools.Destroy(this.gameObject);
				}else{
					Debug.Log("cancel drop (target avatar do not require item) : "+item.itemName);
					inventoryManager.cancelDrop(this);
					NGUITools.Destroy(this.gameObject);
				}	
			}else if (dropZone != null){
				inventoryManager.closeCraftPanel();
				if (dropZone.requiredItem){
					if (dropZone.requiredItem.itemName == item.itemName){
						Debug.Log ("droping/using (required) item : "+item.itemName+" to "+ dropZone);
						inventoryManager.currentAvatar.DropObject(item,dropZone,prefab);	
						NGUITools.Destroy(this.gameObject);
					}else{
						Debug.Log("cancel drop (not the required item) : "+item.itemName);
						
						// The zone's reject line is spoken only when it is not the empty string.
						string message = dropZone.reject;
						if (message != string.Empty){
							inventoryManager.currentAvatar.SpeakToSelf(message);
						}
						
						inventoryManager.cancelDrop(this);
						NGUITools.Destroy(this.gameObject);
					}
				}else{
					Debug.Log ("droping/using (not required) item : "+item.itemName+" to "+ dropZone);
					inventoryManager.currentAvatar.DropObject(item,dropZone,prefab);	
					NGUITools.Destroy(this.gameObject);
				}
			}else if (inventoryItemButton != null){
				// A disabled target icon or an already validated recipe counts as a refused drop:
				// surface becomes null and the icon springs back.
				if(inventoryItemButton.enabled){
					if(!inventoryManager.craftManager.recipeValidated){
						if(!inventoryManager.craftManager.isInCraftPanel(inventoryItemButton) && !inventoryManager.craftManager.isInCraftPanel(this)){
							// A successful craft start returns early, skipping the spring, the
							// sound and the base release, and leaves placement to the craft
							// manager.
							if(inventoryManager.craftManager.initiateCraft(this, inventoryItemButton) == true){
								return;
							}
						}else{
							//dropped on recipe, should be swap
							base.OnDragDropRelease(null);
							inventoryManager.craftManager.swapButtons(this,inventoryItemButton);
							return;
						}
					}else{
						surface = null;
					}
					 
				}else{
					surface = null;
				}

			}else if (craftDropZone != null){
				// Added to the recipe only if it is not already in the panel, the slot is not the
				// result slot, and the recipe is not validated.
				if(!inventoryManager.craftManager.isInCraftPanel(this) && !craftDropZone.isResultZone && !inventoryManager.craftManager.recipeValidated){
					craftDropZone.addToRecipe(this);
				}else{
					surface = null;
				}
			}else if (surface.name == InGameGuiHelper.GetInstance().inventoryContainer.name){
				Debug.Log("backInInventory");
				inventoryManager.craftManager.removeFromRecipe(this);
				playSoundBackToInventory();
			}else{
				playSoundBackToInventory();
			}
		}

		// Re-enabling the spring lets the icon animate to its target position after the drag.
		SpringPosition spring = this.GetComponent<SpringPosition>();
		if (spring != null){
			spring.enabled = true;
		}

		if (surface == null ){
			playSoundBackToInventory();
		}
		
		base.OnDragDropRelease(surface);
		
		// Runs after the base release: a drop on a container named "craftContainer" or
		// "inventoryContainer" invalidates the current craft.
		if (surface ){
			if (surface.name == "craftContainer" || surface.name == "inventoryContainer"){
				inventoryManager.invalidateCraft();
			}
		}
	}

	void playSoundBackToInventory(){
		audioManager.playGUISound(audioManager.onItemBackToInventory);
	}
	
	/// <summary>
	/// Reparents the icon, tells NGUI its parent changed, and springs it to its new parent's local
	/// origin, adding a SpringPosition if none exists.
	/// </summary>
	public void setParent(Transform newParent){
		transform.parent = newParent;
		NGUITools.MarkParentAsChanged(this.gameObject);
		SpringPosition spring = this.GetComponent<SpringPosition>();
		if ( spring != null ){
			spring.target = Vector3.zero ;
			spring.enabled = true;
		} else {
			spring = this.gameObject.AddComponent<SpringPosition>();
			spring.target = Vector3.zero ;
			spring.enabled = true;
		}
	}
	
	/// <summary>
	/// Unlike setParent, this adds no SpringPosition, so the icon only animates when one is already
	/// present.
	/// </summary>
	public void dropInCraft(GameObject craftEmplacement){
		base.OnDragDropRelease(craftEmplacement);
		SpringPosition spring = this.GetComponent<SpringPosition>();
		if ( spring != null ){
			spring.target = Vector3.zero ;
			spring.enabled = true;
		}
	}
	public void setInRecipeZone(bool pBool){
		inRecipeZone = pBool;
	}

	public void setSourcePrefab(GameObject pSource){
		source = pSource;
	}

	public GameObject getSourcePrefab(){
		return source;
	}
}
