// Stand-in for NGUI's NGUITools.
using UnityEngine;

public static class NGUITools {
	public static void Destroy(Object obj) => Object.Destroy(obj);

	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>
	/// Does nothing here; NGUI's version tells the widgets under go that their parent changed.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go) { }
}
