using UnityEngine;

/// <summary>
/// A place in the world where an item can be dropped; with no required item, any item is taken.
/// </summary>
public class DropZone : MonoBehaviour {

	public PickObject requiredItem;
	// Spoken by the current avatar when another item is dropped here.
	public string reject = string.Empty;

	void Start () {
		gameObject.layer = LayerMask.NameToLayer("dropZones");
	}
}
