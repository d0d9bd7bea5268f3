// Stand-in for UnityEngine.Component: a part of a GameObject.
namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => destroyed || gameObject.destroyed;
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class => gameObject.GetComponentsInChildren<T>(includeInactive);
	}
}
