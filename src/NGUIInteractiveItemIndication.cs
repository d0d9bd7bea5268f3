using UnityEngine;

/// <summary>
/// Marks a GUI surface that shows an interactive item; InventoryButton looks for it on drop.
/// </summary>
public class NGUIInteractiveItemIndication : MonoBehaviour {
}
