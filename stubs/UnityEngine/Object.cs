// Stand-in for the Unity engine, which is not here: the scene's objects, components and
// transforms. A transform keeps its own world position; a child doesn't follow its parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Takes a GameObject, with its children, out of the scene.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
				gameObject.transform.siblings.Remove(gameObject.transform);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class GameObject : Object {
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			transform.parent = null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// The first component of type T or of a subclass of it; null if there is none.
		/// </summary>
		public T GetComponent<T> () where T : Component {
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}
	}

	public class Transform : Component, IEnumerable {
		/// <summary>
		/// The scene's root objects; the host starts a new list for each scene it loads.
		/// </summary>
		internal static List<Transform> roots = new List<Transform>();
		internal List<Transform> children = new List<Transform>();
		internal List<Transform> siblings;
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (siblings != null)
					siblings.Remove(this);
				parentTransform = value;
				siblings = value == null ? roots : value.children;
				siblings.Add(this);
			}
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// The direct child of that name; null if there is none.
		/// </summary>
		public Transform Find (string name) {
			return children.Find(child => child.gameObject.name == name);
		}

		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler(eulers);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator();
		}
	}
}
