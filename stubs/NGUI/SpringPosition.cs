// Stand-in for NGUI's SpringPosition: brings the local position to its target, then switches itself off.
using UnityEngine;

public class SpringPosition : MonoBehaviour {
	public Vector3 target;

	void Update() {
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, 0.5f);
		if (transform.localPosition == target) enabled = false;
	}
}
