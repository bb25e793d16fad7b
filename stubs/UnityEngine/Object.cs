// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members that the game's scripts call. A destroyed
// object compares equal to null and tests false, as in the engine. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string ownName;

		public virtual string name {
			get { return ownName; }
			set { ownName = value; }
		}

		internal static bool Dead (Object o) {
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static implicit operator bool (Object o) {
			return !Dead (o);
		}

		public static bool operator == (Object a, Object b) {
			if (Dead (a) || Dead (b)) {
				return Dead (a) && Dead (b);
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode () {
			return id;
		}

		/// <summary>
		/// Gives the bare name here, while Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString () {
			return name;
		}

		internal Object Copy () {
			Object copy = (Object)MemberwiseClone ();
			copy.id = ++lastId;
			copy.destroyed = false;
			return copy;
		}

		public static Object Instantiate (Object original) {
			return Engine.Clone (original, null, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone (original, position, rotation);
		}

		public static void Destroy (Object obj) {
			Engine.Destroy (obj);
		}

		public static void DestroyObject (Object obj) {
			Engine.Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal bool inScene;
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool register) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			if (register) {
				Engine.Register (this);
			}
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive (value); }
		}

		public void SetActive (bool value) {
			bool was = activeSelf;
			activeSelf = value;
			if (value && !was && inScene && !Engine.building) {
				Engine.Wake (Engine.Tree (this));
			}
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default (T);
		}

		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> ();
			foreach (GameObject g in Engine.Tree (this)) {
				if (g.activeInHierarchy) {
					foreach (Component c in g.components) {
						if (c is T t) {
							found.Add (t);
						}
					}
				}
			}
			return found.ToArray ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (inScene && activeInHierarchy && !Engine.building) {
				Engine.Wake (new List<GameObject> { this });
			}
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.Scene ().Find (g => g.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return FindGameObjectWithTag (tag);
		}

		/// <summary>
		/// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag
		/// below, while Unity throws for such a tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.Scene ().Find (g => g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Scene ().FindAll (g => g.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () {
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}

		public void StartCoroutine (string methodName) {
			if (Engine.Call (this, methodName) is IEnumerator routine) {
				Engine.StartCoroutine (this, routine);
			}
		}

		public void Invoke (string methodName, float time) {
			Engine.Invoke (this, methodName, time);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		// Setting the parent keeps the child's place in the world.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = p;
				rotation = r;
			}
		}

		public void Translate (float x, float y, float z) {
			position += rotation * new Vector3 (x, y, z);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		/// <summary>
		/// No scale is applied in this stub, while Unity's TransformPoint also applies the
		/// transform's scale.
		/// </summary>
		public Vector3 TransformPoint (Vector3 point) {
			return position + rotation * point;
		}

		public void DetachChildren () {
			foreach (Transform child in children.ToArray ()) {
				child.parent = null;
			}
		}
	}
}
