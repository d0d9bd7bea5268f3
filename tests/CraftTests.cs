/*
 * Checks the crafting panel. Icons of a recipe's two items make its result in the result slot, and
 * items of no recipe wait in slot1 and slot2. Full slots, the result slot and a validated recipe
 * send a dropped icon back to the inventory container. A drop on an avatar or a drop zone closes
 * the panel. Each test reads where icons are parented and the craft manager's recipe state.
 */
using UnityEngine;
using Xunit;

public class CraftTests : Game {

	static CraftManager craft => inventory.craftManager;
	static Transform slot(string name) => GameObject.Find(name).transform;

	[Fact]
	public void twoItemsOfARecipeMakeItsResult(){
		// Dropping the rope icon on the hook icon opens the panel. The rope and hook leave the
		// items, and the grapple, owned by Jon, waits in resultSlot.
		run("open", "drag rope hook");
		Assert.True(craft.craftPanel.activeSelf);
		Assert.True(craft.recipeValidated);
		Assert.Null(item("rope"));
		Assert.Null(item("hook"));
		Assert.Equal("Jon", item("grapple").owner);
		Assert.Equal(slot("resultSlot"), icon("grapple").transform.parent);
		// Taking the result out to the container clears the validated state.
		run("drag grapple inventoryContainer");
		Assert.Equal(container.transform, icon("grapple").transform.parent);
		Assert.False(craft.recipeValidated);
	}

	[Fact]
	public void twoItemsOfNoRecipeStayUntilDroppedBack(){
		pickKey();
		// Rope and key match no recipe, so each waits in its own slot.
		run("drag rope key");
		Assert.Equal(slot("slot1"), icon("rope").transform.parent);
		Assert.Equal(slot("slot2"), icon("key").transform.parent);
		Assert.False(craft.recipeValidated);
		// Dropping one of them back to the container also returns the other, and the recipe list
		// empties.
		run("drag rope inventoryContainer");
		Assert.Equal(container.transform, icon("rope").transform.parent);
		Assert.Equal(container.transform, icon("key").transform.parent);
		Assert.Empty(craft.recipe);
	}

	[Fact]
	public void theResultSlotAndAValidatedRecipeTakeNoMore(){
		pickKey();
		// Once the recipe is validated, a third item dropped on resultSlot or on a craft slot goes
		// back to the container and never joins the recipe.
		run("drag rope hook", "drag key resultSlot");
		Assert.Equal(container.transform, icon("key").transform.parent);
		run("drag key slot1");
		Assert.Equal(container.transform, icon("key").transform.parent);
		Assert.DoesNotContain(icon("key").GetComponent<InventoryButton>(), craft.recipe);
	}

	[Fact]
	public void anIconDroppedOnOneInThePanelTradesPlaces(){
		pickKey();
		// The hook, dropped on the key's icon in the panel, takes its slot and sends the key back.
		// Rope and hook then make a grapple.
		run("drag rope key", "drag hook key");
		Assert.Equal(container.transform, icon("key").transform.parent);
		Assert.True(craft.recipeValidated);
		Assert.Equal("Jon", item("grapple").owner);
	}

	[Fact]
	public void aDropOnAnAvatarOrADropZoneClosesThePanel(){
		pickKey();
		foreach (string surface in new string[] { "Anna", "Chest" }){
			// The panel closes on each drop, so every pass opens the inventory again. Both waiting
			// icons must come back to the container.
			run("open", "drag rope key", "drag hook " + surface);
			Assert.False(craft.craftPanel.activeSelf);
			Assert.Equal(container.transform, icon("rope").transform.parent);
			Assert.Equal(container.transform, icon("key").transform.parent);
		}
	}
}
