// Stand-in for UnityEngine.Material: a plain asset.
namespace UnityEngine {
	public class Material : Object {
	}
}
