using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The craft panel: two icons put in its ingredient slots that make a recipe give the result's icon in
/// the result slot.
/// </summary>
public class CraftManager : MonoBehaviour {

	public GameObject craftPanel;
	public CraftDropZone[] ingredientZones;
	public CraftDropZone resultZone;
	// Recipe i combines ingredients[2 * i] and ingredients[2 * i + 1] into results[i].
	public string[] ingredients = new string[0];
	public PickObject[] results = new PickObject[0];

	public bool recipeValidated = false;
	// The icons in the ingredient slots.
	public List<InventoryButton> recipe = new List<InventoryButton>();

	public bool isInCraftPanel(InventoryButton button){
		return recipe.Contains(button) || button.transform.parent == resultZone.transform;
	}

	/// <summary>
	/// Nothing moves unless two ingredient slots are free.
	/// </summary>
	public bool initiateCraft(InventoryButton dragged, InventoryButton target){
		List<CraftDropZone> free = new List<CraftDropZone>();
		foreach (CraftDropZone zone in ingredientZones){
			if (!recipe.Exists(button => button.transform.parent == zone.transform)){
				free.Add(zone);
			}
		}
		if (free.Count < 2){
			return false;
		}
		craftPanel.SetActive(true);
		dragged.dropInCraft(free[0].gameObject);
		target.dropInCraft(free[1].gameObject);
		addToRecipe(dragged);
		addToRecipe(target);
		return true;
	}

	public void swapButtons(InventoryButton dragged, InventoryButton target){
		Transform draggedPlace = dragged.transform.parent;
		int draggedIndex = recipe.IndexOf(dragged);
		int targetIndex = recipe.IndexOf(target);
		dragged.setParent(target.transform.parent);
		target.setParent(draggedPlace);
		if (targetIndex >= 0){
			recipe[targetIndex] = dragged;
		}
		if (draggedIndex >= 0){
			recipe[draggedIndex] = target;
		}
		dragged.setInRecipeZone(recipe.Contains(dragged));
		target.setInRecipeZone(recipe.Contains(target));
		checkRecipe();
	}

	public void addToRecipe(InventoryButton button){
		if (!recipe.Contains(button)){
			recipe.Add(button);
		}
		button.setInRecipeZone(true);
		checkRecipe();
	}

	public void removeFromRecipe(InventoryButton button){
		recipe.Remove(button);
		button.setInRecipeZone(false);
	}

	/// <summary>
	/// When the ingredients make a recipe, they leave the inventory and the result becomes the
	/// current avatar's, with its icon in the result slot.
	/// </summary>
	private void checkRecipe(){
		if (recipe.Count != 2){
			return;
		}
		string first = recipe[0].item.itemName;
		string second = recipe[1].item.itemName;
		for (int i = 0; i < results.Length; i++){
			if ((ingredients[2 * i] == first && ingredients[2 * i + 1] == second) || (ingredients[2 * i] == second && ingredients[2 * i + 1] == first)){
				InventoryManager inventory = InventoryManager.GetInstance();
				foreach (InventoryButton ingredient in recipe){
					inventory.items.Remove(ingredient.item);
					NGUITools.Destroy(ingredient.gameObject);
				}
				recipe.Clear();
				InventoryItem result = new InventoryItem();
				result.itemName = results[i].itemName;
				result.owner = inventory.currentAvatar.avatarName;
				result.prefab = results[i].gameObject;
				inventory.items.Add(result);
				inventory.createButton(result, resultZone.transform);
				recipeValidated = true;
				return;
			}
		}
	}
}
