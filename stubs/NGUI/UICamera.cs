// Stand-in for NGUI's UICamera: which layers a camera sends events to, and the event statics.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public int eventReceiverMask = -1;
	public static GameObject fallThrough;
	public static GameObject hoveredObject;
}
