// Stand-in for the engine's legacy UnityEngine.Animation: lists its states; nothing plays legacy clips.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animation : Behaviour, IEnumerable {
		public List<AnimationState> states = new List<AnimationState>();
		public int GetClipCount() => states.Count;
		public IEnumerator GetEnumerator() => states.GetEnumerator();
	}
}
