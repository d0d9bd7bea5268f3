// Stand-in for UnityEngine.LayerMask: a stable number per layer name (Default 0, others from 8 on).
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

		public static int NameToLayer(string layerName) {
			if (!layers.ContainsKey(layerName)) layers[layerName] = layers.Count + 7;
			return layers[layerName];
		}
	}
}
