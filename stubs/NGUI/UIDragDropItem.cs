// Stand-in for NGUI's UIDragDropItem: a dragged widget that goes under the container it is dropped on, else back where it was.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour {
	Transform startParent;

	protected virtual void Start() { }

	protected void OnDragStart() {
		startParent = transform.parent;
	}

	protected void OnDrag(Vector3 delta) {
		OnDragDropMove(delta);
	}

	protected void OnDragEnd() {
		OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropMove(Vector3 delta) {
		transform.localPosition += delta;
	}

	protected virtual void OnDragDropRelease(GameObject surface) {
		UIDragDropContainer container = surface ? surface.GetComponent<UIDragDropContainer>() : null;
		if (container) transform.parent = container.transform;
		else if (startParent) transform.parent = startParent;
	}
}
