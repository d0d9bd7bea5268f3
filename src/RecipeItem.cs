using UnityEngine;



/// <summary>
/// Container that marks a recipe slot.
/// </summary>
public class RecipeItem : UIDragDropContainer {
	
	// Use this for initialization
	void Start () {
	
	}

}
