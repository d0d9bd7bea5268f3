// Stand-in for NJGMapItem, the map's icon of an item: remembers whether it is selected.
using UnityEngine;

public class NJGMapItem : MonoBehaviour {
	public bool isSelected;
	public void Select() => isSelected = true;
	public void UnSelect() => isSelected = false;
}
