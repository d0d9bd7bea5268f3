// Stand-in for UnityEngine.GameObject: a named node holding components, with its layer, tag and active state.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class GameObject : Object {
		public Transform transform;
		public int layer;
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
			wake();
		}

		internal void wake() {
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) b.wake();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) b.wake();
			return c;
		}

		public T GetComponent<T>() where T : class => components.Find(c => c is T && !c.dead) as T;

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class {
			List<T> found = new List<T>();
			collect(found, includeInactive);
			return found.ToArray();
		}

		void collect<T>(List<T> found, bool includeInactive) where T : class {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T t && !c.dead) found.Add(t);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.collect(found, includeInactive);
		}

		/// Calls the method, private ones too, on each MonoBehaviour of this object that has it.
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !c.dead) Engine.call(c, methodName, value);
			}
		}

		/// <summary>
		/// Unity also reads a name holding '/' as a path down the hierarchy; this stub only
		/// compares whole names.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
	}
}
