// Stand-in for NGUI's EventDelegate: a callback, or a method of a MonoBehaviour by name (called with its parameters' defaults).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();
	Callback callback;
	MonoBehaviour target;
	string methodName;

	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute() {
		if (callback != null) callback();
		else if (target) Engine.call(target, methodName);
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}
