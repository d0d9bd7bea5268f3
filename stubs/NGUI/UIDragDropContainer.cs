// Stand-in for NGUI's UIDragDropContainer: marks a surface that takes dropped items.
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour {
}
