// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform): the plain work the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Builds the object tree on GameObject and Transform. Each GameObject registers in
	/// Engine.objects and holds its Transform as its first component, and Copy clones that tree for
	/// Instantiate. Destroy takes objects out of the registry and marks them destroyed, so the bool
	/// and == operators treat them as null.
	/// </summary>
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		/** A running copy of a GameObject, its children and their components */
		public static Object Instantiate(Object original) => Copy((GameObject)original, null);

		/// <summary>
		/// Only GameObjects can be copied here, and a component fails the cast, where Unity also
		/// copies a component's object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent) {
			// The copy keeps the original's name, where Unity adds "(Clone)" to it.
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1)) {
				copy.components.Add(c.Clone(copy));
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		/** Destroys a GameObject with its children, or takes a component off its object */
		public static void Destroy(Object o) {
			// Takes effect at once, where Unity destroys at the end of the frame.
			if (o is Component c) {
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			} else if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
				g.transform.parent = null;
				foreach (Component k in g.components) k.destroyed = true;
				g.destroyed = true;
				Engine.objects.Remove(g);
			}
		}

		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

		public static Object FindObjectOfType(Type type) =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		bool active = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;
		public bool CompareTag(string t) => tag == t;

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();

		/** The components of this object and its children, skipping inactive objects */
		public T[] GetComponentsInChildren<T>() where T : class => Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Hierarchy() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Hierarchy()));

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Matches the whole name only, where Unity also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		/** Calls every method of that name on this object's components */
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		/** SendMessage on this object and every active child */
		public void BroadcastMessage(string methodName, object value = null) {
			foreach (GameObject g in Hierarchy().Where(g => g.activeInHierarchy)) g.SendMessage(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal virtual Component Clone(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;

		internal override Component Clone(GameObject owner) {
			Behaviour b = (Behaviour)base.Clone(owner);
			b.started = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		/** Starts the named coroutine method of this behaviour, with its one argument where it takes one */
		public void StartCoroutine(string methodName, object value = null) =>
			Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, value), methodName);

		public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/** Setting the parent keeps the world position and rotation */
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Parent scale is left out of the world position, where Unity applies it.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Looks only at direct children by name, where Unity also follows a slash-separated path.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
		public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) => forward = target.position - position;
	}
}
