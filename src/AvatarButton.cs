using UnityEngine;

/// <summary>
/// An avatar's GUI button, which takes items dropped on it.
/// </summary>
public class AvatarButton : MonoBehaviour {

	public string avatarName = "";
}
