// Stand-in for UnityEngine.Texture: a plain asset.
namespace UnityEngine {
	public class Texture : Object {
	}
}
