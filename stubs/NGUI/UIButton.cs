// Stand-in for NGUI's UIButton: runs its onClick list when clicked while enabled.
using System.Collections.Generic;

public class UIButton : UIButtonColor {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;

	void OnClick() {
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
