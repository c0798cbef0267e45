// Plain stand-in of Unity's GameObject: a name, an active flag, a tag, a transform and a list of components.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool dormant;      // a root whose life cycle has not begun (scene being built, prefab template)
		[NonSerialized] internal bool template;     // a prefab template root kept by Resources: never in the scene
		[NonSerialized] internal bool dontDestroy;  // kept across scene loads
		private bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) {
			EngineRuntime.placeNewRoot(this);
		}

		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool register) {
			this.name = name;
			// Every object here gets a RectTransform as its first component, while Unity gives a
			// new GameObject a plain Transform.
			attach(new RectTransform());
			if (register) EngineRuntime.objects.Add(this);
		}

		internal void attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		// Active along the whole parent chain, ignoring whether the root's life cycle has begun.
		internal bool activeChain {
			get {
				Transform p = transform.parent;
				return active && (p == null || p.gameObject.activeChain);
			}
		}

		public bool activeInHierarchy {
			get {
				if (!active || destroyed) return false;
				Transform p = transform.parent;
				return p == null ? !dormant : p.gameObject.activeInHierarchy;
			}
		}

		internal bool isTemplate { get { return transform.root.gameObject.template; } }

		public void SetActive(bool value) {
			if (active == value) return;
			EngineRuntime.changeActivation(this, () => active = value);
		}

		internal void setActiveRaw(bool value) { active = value; }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (!c.destroyed && c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() { return collect<T>(false, true, false).ToArray(); }

		public Component[] GetComponents(Type type) { return collect<Component>(type, false, true, false).ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			List<T> found = collect<T>(true, includeInactive, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false) {
			List<Component> found = collect<Component>(type, true, includeInactive, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return collect<T>(true, includeInactive, false).ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return collect<Component>(type, true, includeInactive, false).ToArray(); }

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				if (!t.gameObject.activeChain) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		private List<T> collect<T>(bool children, bool includeInactive, bool firstOnly) { return collect<T>(typeof(T), children, includeInactive, firstOnly); }

		private List<T> collect<T>(Type type, bool children, bool includeInactive, bool firstOnly) {
			List<T> found = new List<T>();
			List<GameObject> nodes = children ? EngineRuntime.subtree(this) : new List<GameObject> { this };
			foreach (GameObject go in nodes) {
				if (!includeInactive && !go.activeChain) continue;
				foreach (Component c in go.components) {
					if (c.destroyed || !type.IsInstanceOfType(c)) continue;
					found.Add((T)(object)c);
					if (firstOnly) return found;
				}
			}
			return found;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			Component c = addRaw(componentType);
			if (c != null && activeInHierarchy) EngineRuntime.enableComponent(c);
			return c;
		}

		// Adds the component without running its life cycle.
		[ThreadStatic] internal static GameObject constructing;

		internal Component addRaw(Type componentType) {
			if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
			GameObject previous = constructing;
			constructing = this;
			try {
				Component c = (Component)Activator.CreateInstance(componentType, true);
				if (c.gameObject != this) attach(c);
				return c;
			} catch (Exception e) {
				Debug.LogException(e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e);
				return null;
			} finally {
				constructing = previous;
			}
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in EngineRuntime.allGameObjects)
				if (go.activeInHierarchy && (go.name == name || (name.Contains("/") && EngineRuntime.path(go).EndsWith(name.TrimStart('/')))))
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives an empty array here, and so null from
		/// FindGameObjectWithTag and FindWithTag, unlike Unity, which throws a UnityException for
		/// it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineRuntime.allGameObjects)
				if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
