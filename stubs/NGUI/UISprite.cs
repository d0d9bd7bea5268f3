// Stand-in for NGUI's UISprite: only switched on and off.
using UnityEngine;

public class UISprite : MonoBehaviour {
}
