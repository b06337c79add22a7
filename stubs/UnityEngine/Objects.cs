// Stand-in for Unity's objects, game objects, components and transforms (UnityEngine), not the engine.
// Only the members the game's scripts and the host call; transforms have no scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// False for null and for a destroyed object, as `if (obj)` reads in Unity.
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		// A clone of a game object with its components' values and its children, named "<name>(Clone)".
		public static T Instantiate<T> (T original) where T : Object {
			// Only a GameObject can be cloned here: a component passed in fails the cast, whereas
			// Unity clones its object and returns the copied component.
			GameObject source = (GameObject) (Object) original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = source.CloneInto(null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			clone.transform.localRotation = source.transform.rotation;
			foreach (Object copy in map.Values) {
				if (!(copy is Component)) continue;
				for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(copy) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(copy, mapped);
			}
			return (T) (Object) clone;
		}

		public static void Destroy (Object obj, float t = 0) { Engine.destroys.Add((obj, Time.timeSinceLevelLoad + t)); }

		internal Object Copy () { return (Object) MemberwiseClone(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		// A RectTransform among the types makes it a UI object.
		public GameObject (string name, params Type[] types) {
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			foreach (Type t in types) if (t != typeof(RectTransform)) AddComponent(t);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only flips the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		// Active objects of the scene only.
		public static GameObject Find (string name) {
			// Compares the object's own name only; Unity also accepts a path of names joined by
			// slashes.
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		void Attach (Component c) { c.gameObject = this; components.Add(c); }
		/// <summary>
		/// No Awake or OnEnable runs here, unlike Unity, which calls them as a script is added to
		/// an active object.
		/// </summary>
		public Component AddComponent (Type type) { var c = (Component) Activator.CreateInstance(type); Attach(c); return c; }
		public T AddComponent<T> () where T : Component { return (T) AddComponent(typeof(T)); }

		public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T> () { return components.OfType<T>().ToArray(); }

		// Self first, then the children depth-first; active objects only.
		public Component GetComponentInChildren (Type type) {
			if (!activeInHierarchy) return null;
			Component found = GetComponent(type);
			foreach (Transform child in transform.children) found = found ?? child.gameObject.GetComponentInChildren(type);
			return found;
		}

		// To every script on the object, whatever the method's visibility.
		public void SendMessage (string methodName, SendMessageOptions options) {
			// The options are ignored: Unity logs an error when RequireReceiver finds no such
			// method, and this stub stays silent.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(script, methodName);
		}

		internal GameObject CloneInto (Transform parent, Dictionary<Object, Object> map) {
			var clone = new GameObject(name) { active = active, layer = layer, tag = tag };
			clone.components.Clear();
			foreach (Component c in components) {
				Component copy = (Component) c.Copy();
				if (copy is MonoBehaviour m) m.started = false;
				if (copy is Transform t) { t.children = new List<Transform>(); clone.transform = t; }
				clone.Attach(copy);
				map[c] = copy;
			}
			map[this] = clone;
			if (parent != null) clone.transform.SetParent(parent);
			else clone.transform.parentTransform = null;
			foreach (Transform child in transform.children) child.gameObject.CloneInto(clone.transform, map);
			return clone;
		}

		internal void DestroyNow () {
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			Engine.objects.Remove(this);
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren (Type type) { return gameObject.GetComponentInChildren(type); }
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }
		// Keeps the local position and rotation, now taken under the new parent.
		public void SetParent (Transform p) {
			// Unity's one-argument SetParent instead keeps the world position and changes the
			// local one.
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}
		/// <summary>
		/// Direct children by name only; Unity's Transform.Find also follows slash-separated paths.
		/// </summary>
		public Transform Find (string n) { return children.FirstOrDefault(c => c.name == n); }
		public Transform FindChild (string n) { return Find(n); }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		// In the object's own axes.
		public void Translate (float x, float y, float z) { position = TransformPoint(new Vector3(x, y, z)); }
		public void Rotate (Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public Vector3 TransformPoint (Vector3 p) { return position + rotation * p; }
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
	}

	// Anchored at its parent's origin: anchoredPosition is the local x and y.
	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction { }

	// Its Start, Update and messages are found by name, whatever their visibility.
	public class MonoBehaviour : Behaviour {
		internal bool started;
		public Coroutine StartCoroutine (IEnumerator routine) { Engine.Resume(this, routine); return new Coroutine(); }
		public Coroutine StartCoroutine_Auto (IEnumerator routine) { return StartCoroutine(routine); }
	}
}
