// Stand-in for UnityEngine.AnimationClip: keeps its events.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationClip : Object {
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) => events.Add(e);
	}
}
