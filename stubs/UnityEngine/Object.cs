// Stand-in for UnityEngine.Object: names, Unity's null for destroyed objects, scene lookups, Destroy and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool dead => destroyed;

		static bool isNull(Object o) => ReferenceEquals(o, null) || o.dead;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (ReferenceEquals(a, null) ? isNull(b) : ReferenceEquals(b, null) && isNull(a));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !isNull(o);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(Engine.active(typeof(T)).ToArray(), c => (T)(Object)c);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.active(type).Find(c => true);

		/// Destroyed at the end of the frame, as the engine does.
		public static void Destroy(Object o) {
			if (o) Engine.doomed.Add(o);
		}

		public static GameObject Instantiate(GameObject original) => copy(original, original.transform.parent);

		static GameObject copy(GameObject original, Transform parent) {
			GameObject clone = new GameObject(original.name + "(Clone)") { layer = original.layer, tag = original.tag, active = original.active };
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				// A shallow copy: component fields that point into the original's hierarchy keep
				// pointing there, while Unity's Instantiate points them at the clone.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = clone;
				if (k is MonoBehaviour m) m.started = m.awoken = false;
				clone.components.Add(k);
			}
			foreach (Transform child in original.transform.children.ToArray()) copy(child.gameObject, clone.transform);
			clone.wake();
			return clone;
		}
	}
}
