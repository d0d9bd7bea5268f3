// Stand-in only, not a Unity API: the engine's player loop and scene registry. Frame() runs one frame; Reset() clears the scene for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<(MonoBehaviour owner, string name, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, string, IEnumerator, int)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frameCount;

		/// Start, Update, coroutines, agents, trigger contacts, LateUpdate, animators, OnGUI, then the frame's destroys.
		public static void Frame() {
			frameCount++;
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours) {
				if (b.started || !b.running) continue;
				b.started = true;
				if (call(b, "Start") is IEnumerator routine) startCoroutine(b, "Start", routine);
			}
			each(behaviours, "Update");
			foreach (var c in coroutines.ToArray()) {
				if (c.frame == frameCount || !coroutines.Contains(c)) continue;
				if (!c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()) coroutines.Remove(c);
			}
			foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>()) {
				if (agent.running) agent.step();
			}
			touch();
			each(behaviours, "LateUpdate");
			foreach (Animator animator in Object.FindObjectsOfType<Animator>()) animator.step();
			each(behaviours, "OnGUI");
			foreach (Object o in doomed.ToArray()) {
				if (o is GameObject g) kill(g);
				else if (o is Component c) c.gameObject.components.Remove(c);
				o.destroyed = true;
			}
			doomed.Clear();
		}

		/// Destroys every object and clears the stand-ins' static state.
		public static void Reset() {
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			doomed.Clear();
			coroutines.Clear();
			contacts.Clear();
			PlayerPrefs.values.Clear();
			Localization.reset();
			Input.mousePosition = Vector3.zero;
			Time.timeScale = 1;
		}

		static void each(MonoBehaviour[] behaviours, string method) {
			foreach (MonoBehaviour b in behaviours) {
				if (b.started && b.running) call(b, method);
			}
		}

		static void kill(GameObject o) {
			o.destroyed = true;
			o.transform.parent = null;
			foreach (Transform child in o.transform.children.ToArray()) kill(child.gameObject);
			objects.Remove(o);
		}

		/// Sends OnTriggerEnter / OnTriggerExit to both objects when a trigger starts or stops overlapping another collider.
		static void touch() {
			Collider[] colliders = Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					// Any trigger overlap counts here without a Rigidbody; Unity sends trigger
					// messages only when one of the two colliders has a Rigidbody.
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
				}
			}
			foreach (var pair in now.Except(contacts)) send(pair, "OnTriggerEnter");
			foreach (var pair in contacts.Except(now)) send(pair, "OnTriggerExit");
			contacts = now;
		}

		static void send((Collider a, Collider b) pair, string message) {
			pair.a.gameObject.SendMessage(message, pair.b);
			pair.b.gameObject.SendMessage(message, pair.a);
		}

		internal static List<Component> active(Type type) {
			List<Component> found = new List<Component>();
			foreach (GameObject o in objects.ToArray()) {
				if (o.activeInHierarchy) found.AddRange(o.components.Where(c => type.IsInstanceOfType(c) && !c.dead));
			}
			return found;
		}

		internal static void startCoroutine(MonoBehaviour owner, string name, IEnumerator routine) {
			if (routine.MoveNext()) coroutines.Add((owner, name, routine, frameCount));
		}

		/// Calls a method by name, private ones too; a parameter gets value, or its default when value is null.
		internal static object call(object target, string name, object value = null) {
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
				}
				methods[(type, name)] = method;
			}
			if (method == null) return null;
			object[] args = method.GetParameters().Select(p => value ?? (p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray();
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}
}
