// Stand-in for NGUI's UIButtonColor: keeps the state it is shown in.
using UnityEngine;

public class UIButtonColor : MonoBehaviour {
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state;

	public void SetState(State state, bool instant) {
		this.state = state;
	}
}
