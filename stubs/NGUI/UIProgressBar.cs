// Stand-in for NGUI's UIProgressBar: a value from 0 to 1 that runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
	public enum FillDirection { LeftToRight }
	public FillDirection fillDirection;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float _value = 1;

	public float value {
		get => _value;
		set {
			float v = Mathf.Clamp01(value);
			if (v == _value) return;
			_value = v;
			EventDelegate.Execute(onChange);
		}
	}

	public void ForceUpdate() { }
}
