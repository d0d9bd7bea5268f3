// Stand-in for iTween: ValueTo and RotateTo as a tween component on the target that runs one step a frame; Stop removes them.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInCubic, easeOutCubic, linear }
	Hashtable args;
	float elapsed;
	Quaternion startRotation;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// After the delay, sends onupdate with the eased value to the target each frame, then oncomplete.
	public static void ValueTo(GameObject target, Hashtable args) {
		target.AddComponent<iTween>().args = args;
	}

	/// Turns the target to rotation, given as Euler angles.
	public static void RotateTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.startRotation = target.transform.rotation;
	}

	/// Stops every tween on the target before it completes.
	public static void Stop(GameObject target) {
		foreach (iTween tween in target.components.OfType<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	float number(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	void Update() {
		elapsed += Time.deltaTime;
		float time = number("time", 1);
		float t = time > 0 ? Mathf.Clamp01((elapsed - number("delay", 0)) / time) : 1;
		if (t <= 0 && elapsed < number("delay", 0)) return;
		EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		float e = ease == EaseType.easeInCubic ? t * t * t : ease == EaseType.easeOutCubic ? 1 - (1 - t) * (1 - t) * (1 - t) : t;
		if (args.ContainsKey("rotation")) {
			transform.rotation = Quaternion.Lerp(startRotation, Quaternion.Euler((Vector3)args["rotation"]), e);
		} else if (args.ContainsKey("onupdate")) {
			float from = number("from", 0);
			gameObject.SendMessage((string)args["onupdate"], from + (number("to", 0) - from) * e);
		}
		if (t < 1) return;
		if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
		Destroy(this);
	}
}
