// Plain stand-in of Unity's Object: name, the destroyed-is-null test, Instantiate, Destroy and the finders.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object {
		/// <summary>
		/// Ids count up from 1 in creation order for the whole process, and copyPlain gives each
		/// copy a fresh one; Unity promises no such order.
		/// </summary>
		private static int lastId;

		[NonSerialized] internal bool destroyed;
		[NonSerialized] private int id = Interlocked.Increment(ref lastId);
		[NonSerialized] private string objectName = "";

		public string name {
			get { Component c = this as Component; return c != null ? (c.gameObject == null ? "" : c.gameObject.name) : objectName; }
			set { Component c = this as Component; if (c != null) { if (c.gameObject != null) c.gameObject.name = value; } else objectName = value; }
		}

		public int GetInstanceID() { return id; }

		private static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !isNull(o); }

		public static bool operator ==(Object a, Object b) {
			bool aNull = isNull(a), bNull = isNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) {
			Object o = other as Object;
			return (other == null || o != null) && this == o;
		}

		public override int GetHashCode() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Instantiate: a GameObject (or a component's GameObject) is cloned with its children and components.
		public static Object Instantiate(Object original) { return EngineRuntime.instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return EngineRuntime.instantiate(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return EngineRuntime.instantiate(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineRuntime.instantiate(original, null, false, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return EngineRuntime.instantiate(original, parent, false, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)EngineRuntime.instantiate(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)EngineRuntime.instantiate(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)EngineRuntime.instantiate(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)EngineRuntime.instantiate(original, null, false, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)EngineRuntime.instantiate(original, parent, false, position, rotation); }

		internal Object copyPlain() {
			Object copy = (Object)MemberwiseClone();
			copy.id = Interlocked.Increment(ref lastId);
			return copy;
		}

		// Destroy takes effect at the end of the frame (or t seconds later); DestroyImmediate at once.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (isNull(obj)) return;
			EngineRuntime.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0, t)));
		}

		public static void DestroyImmediate(Object obj) { EngineRuntime.destroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (isNull(go)) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (Object o in FindObjectsOfType(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Results come in allGameObjects order, with each GameObject ahead of its own components,
		/// so FindObjectOfType returns the first of these; Unity promises no order.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineRuntime.allGameObjects) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
