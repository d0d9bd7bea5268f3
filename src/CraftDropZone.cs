using UnityEngine;

/// <summary>
/// A slot of the craft panel: an ingredient slot, or the result slot.
/// </summary>
public class CraftDropZone : RecipeItem {

	public bool isResultZone = false;

	/// <summary>
	/// The drop itself reparents the icon.
	/// </summary>
	public void addToRecipe(InventoryButton button){
		InventoryManager.GetInstance().craftManager.addToRecipe(button);
	}
}
