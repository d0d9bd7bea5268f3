using UnityEngine;

/// <summary>
/// On the GUI root: the loading screen, the cameras and the inventory container.
/// </summary>
public class InGameGuiHelper : MonoBehaviour {

	public GameObject loadingScreen;
	public GameObject BlendCamera;
	public GameObject GUICamera;
	public GameObject MainCamera;
	public GameObject inventoryContainer;

	private static InGameGuiHelper instance = null;

	public static InGameGuiHelper GetInstance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(InGameGuiHelper)) as InGameGuiHelper;
		return instance;
	}
}
