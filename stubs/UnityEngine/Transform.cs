// Stand-in for UnityEngine.Transform: position in a parent hierarchy (no rotation or scale hierarchy).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		/// Keeps the world position.
		public Transform parent {
			get => _parent;
			set {
				Vector3 p = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = p;
			}
		}

		public Transform FindChild(string name) => children.Find(c => c.name == name);
	}
}
