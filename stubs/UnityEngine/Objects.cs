// Stand-in for the Unity engine: objects, game objects, components and transforms.
// Positions are world positions; a parent only groups its children (nothing here moves a parent).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name = string.Empty;

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return obj != null;
		}

		/// <summary>
		/// Destroys at once, unlike Unity, which defers destruction until after the current Update
		/// loop; here the object tests as null straight after this call.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj != null) obj.DestroyNow();
		}

		internal virtual void DestroyNow() {
			destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		/// <summary>
		/// Unlike Unity, which accepts any object and applies the given rotation, this stub ignores
		/// rotation and casts the original to GameObject, so passing a component throws an
		/// InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject)original).Clone(null);
			clone.transform.position = position;
			return clone;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className) {
			return AddComponent(Engine.FindType(className));
		}

		Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects)
				if (go.name == name) return go;
			return null;
		}

		// Instantiate: a copy with copies of every component and child.
		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.transform.position = transform.position;
			copy.transform.parent = parent;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component k = c.CopyFor(copy);
				copy.components.Add(k);
				Engine.Added(k);
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal override void DestroyNow() {
			base.DestroyNow();
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyFor(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}

		internal override void DestroyNow() {
			base.DestroyNow();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		// A child by name, or a root object by "/name".
		public Transform Find(string name) {
			if (name.StartsWith("/")) {
				foreach (GameObject go in Engine.objects)
					if (go.transform.parentTransform == null && go.name == name.Substring(1)) return go.transform;
				return null;
			}
			foreach (Transform child in children)
				if (child.gameObject.name == name) return child;
			return null;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			// Adds the angles to the stored Euler angles, whereas Unity applies them as a rotation
			// about the object's local axes, which gives different results once more than one axis
			// is turned.
			eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) {
			return StartCoroutine(routine);
		}

		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
