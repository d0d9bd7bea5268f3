/*
 * Base for every test class. xUnit builds a new instance for each test, so the constructor resets
 * the engine and starts the program before each one. The helpers drive the program through its
 * text commands, capture what the console prints, and find objects, items and icons by name.
 * Parallel runs are off for the assembly because all tests share the one static Engine that the
 * constructor resets.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, then plays it through the example's commands.
/// </summary>
public abstract class Game {

	protected Game(){
		Engine.Reset();
		Program.start();
	}

	/// <summary>
	/// Runs the commands in the given order, each through Program.execute; for example, run("open",
	/// "wait 30") opens the inventory and then lets 30 frames pass.
	/// </summary>
	protected static void run(params string[] commands){
		foreach (string command in commands){
			Program.execute(command);
		}
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs, and restores it in finally so
	/// that later output still reaches the console when the action throws. In that case the
	/// exception goes on up and the captured text is lost.
	/// </summary>
	protected static string log(Action action){
		TextWriter output = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try {
			action();
		} finally {
			Console.SetOut(output);
		}
		return captured.ToString();
	}

	protected static T find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static InventoryManager inventory => InventoryManager.GetInstance();
	protected static GameAvatar jon => find<GameAvatar>("Jon");
	protected static GameAvatar anna => find<GameAvatar>("Anna");
	protected static GameObject container => InGameGuiHelper.GetInstance().inventoryContainer;

	/// <summary>
	/// Gives the first item with that itemName, or null when none is left; the tests use null to
	/// see that an item was used up or dropped.
	/// </summary>
	protected static InventoryItem item(string name){
		return inventory.items.Find(i => i.itemName == name);
	}

	protected static GameObject icon(string name){
		// Passing true includes inactive buttons, so icons inside hidden panels are found too.
		foreach (InventoryButton button in GameObject.Find("GUI").GetComponentsInChildren<InventoryButton>(true)){
			if (button.name == name) return button.gameObject;
		}
		return null;
	}

	/// <summary>
	/// The key picked up by Jon, its icon in the open inventory.
	/// </summary>
	protected static void pickKey(){
		// Adds the key straight to the inventory, with no walk, and then opens the inventory so
		// its icon can be dragged.
		GameObject.Find("key").GetComponent<PickObject>().addToInventory();
		run("open");
	}

	/// <summary>
	/// Accepts any distance under 0.05 units, and the failure message prints both vectors.
	/// </summary>
	protected static void near(Vector3 expected, Vector3 actual){
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, "expected " + expected + ", got " + actual);
	}
}
