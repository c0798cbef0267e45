// Plain stand-in of the Unity player loop (stand-in only, for the player and the tests): frames, the life cycle
// of components, serialized-field filling, Instantiate and Destroy. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {
	public static class EngineRuntime {
		internal class PendingInvoke {
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeatRate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();   // every live non-template object, in creation order
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static int sceneBuilding;                                               // > 0 while a scene builder runs
		internal static readonly List<GameObject> newRoots = new List<GameObject>();   // roots made by the running scene builder
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
		private static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();

		// Every live object that is not a prefab template: roots and children.
		public static IEnumerable<GameObject> allGameObjects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		// One frame, in Unity's order: Start, Invoke, Update, coroutines, tweens, LateUpdate, end-of-frame
		// coroutines, Destroy, scene load.
		public static void frame(float deltaTime) {
			// No FixedUpdate, physics step, OnGUI or rendering happens in this frame; Unity calls
			// FixedUpdate on its fixed timestep before Update.
			Time.advance(deltaTime);
			List<MonoBehaviour> scripts = liveScripts();
			foreach (MonoBehaviour mb in scripts) {
				if (mb.started || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				IEnumerator routine = call(mb, "Start") as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			runInvokes();
			foreach (MonoBehaviour mb in scripts)
				if (mb.started && mb.isActiveAndEnabled) call(mb, "Update");
			runCoroutines(false);
			DOTween.update(deltaTime);
			foreach (MonoBehaviour mb in scripts)
				if (mb.started && mb.isActiveAndEnabled) call(mb, "LateUpdate");
			runCoroutines(true);
			runDestroys();
			SceneManager.loadPending();
		}

		// A root object of the current scene with that component (none if null), its serialized fields filled.
		// Inside a scene builder its Awake/OnEnable wait until the builder returns; otherwise they run now.
		public static GameObject createSceneObject(string name, Type componentType) {
			GameObject go = new GameObject(name, true);
			go.dormant = true;
			if (componentType != null) {
				Component c = go.addRaw(componentType);
				if (c != null) fill(c);
			}
			if (sceneBuilding > 0) newRoots.Add(go); else wake(go);
			return go;
		}

		// OnApplicationPause(paused) on every active and enabled script.
		public static void sendApplicationPause(bool paused) {
			foreach (MonoBehaviour mb in liveScripts())
				if (mb.isActiveAndEnabled) call(mb, "OnApplicationPause", paused);
		}

		// Destroys every object and clears every static of the engine stand-in, Time back to 0.
		public static void reset() {
			foreach (GameObject go in allGameObjects)
				if (go.transform.parent == null) destroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			newRoots.Clear();
			sceneBuilding = 0;
			Resources.clear();
			SceneManager.clear();
			DOTween.clear();
			EventSystem.current = null;
			Time.reset();
		}

		internal static List<MonoBehaviour> liveScripts() {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			return scripts;
		}

		internal static List<GameObject> subtree(GameObject root) {
			List<GameObject> nodes = new List<GameObject> { root };
			for (int i = 0; i < nodes.Count; i++)
				foreach (Transform child in nodes[i].transform.children) nodes.Add(child.gameObject);
			return nodes;
		}

		internal static string path(GameObject go) {
			Transform p = go.transform.parent;
			return p == null ? go.name : path(p.gameObject) + "/" + go.name;
		}

		// ---- methods called by name, like Unity: the most derived declaration, public or not ----

		internal static MethodInfo findMethod(Type type, string name, int parameterCount) {
			(Type, string, int) key = (type, name, parameterCount);
			MethodInfo found;
			lock (methods) {
				if (methods.TryGetValue(key, out found)) return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount) { found = m; break; }
			lock (methods) {
				methods[key] = found;
			}
			return found;
		}

		internal static object call(Object target, string name, params object[] args) {
			MethodInfo m = findMethod(target.GetType(), name, args.Length);
			if (m == null) return null;
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		// ---- life cycle ----

		internal static void enableComponent(Component c) {
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken) {
				mb.awoken = true;
				call(mb, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) {
				b.live = true;
				if (mb != null) call(mb, "OnEnable");
			}
		}

		internal static void disable(Behaviour b) {
			if (!b.live) return;
			b.live = false;
			if (b is MonoBehaviour) call(b, "OnDisable");
		}

		private static void enableObject(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (!go.activeInHierarchy) return;
				enableComponent(c);
			}
		}

		private static void disableObject(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour) disable((Behaviour)c);
			foreach (Coroutine c in coroutines)
				if (c.owner.gameObject == go) c.stop();
		}

		// Runs the change, then OnDisable / Awake+OnEnable on every object of the tree whose activeInHierarchy changed.
		internal static void changeActivation(GameObject root, Action change) {
			List<GameObject> nodes = subtree(root);
			bool[] was = nodes.Select(n => n.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < nodes.Count; i++)
				if (was[i] && !nodes[i].activeInHierarchy && !nodes[i].destroyed) disableObject(nodes[i]);
			for (int i = 0; i < nodes.Count; i++)
				if (!was[i] && nodes[i].activeInHierarchy) enableObject(nodes[i]);
		}

		internal static void wake(GameObject root) { changeActivation(root, () => root.dormant = false); }

		internal static void placeNewRoot(GameObject go) {
			if (sceneBuilding == 0) return;
			go.dormant = true;
			newRoots.Add(go);
		}

		// ---- serialized fields: a blank object for each engine-object field still null ----

		internal static void fill(Component c) { fill(c, new HashSet<Type> { c.GetType() }); }

		/// <summary>
		/// Unity leaves an unassigned GameObject, Transform or component field null; here each gets
		/// a new child object named after the field, carrying that component (an Image first under
		/// a Selectable), filled the same way, with path leaving a type null where it would nest
		/// inside itself. Strings, one-dimensional arrays, lists and events get blanks as Unity's
		/// serializer gives them, but a [Serializable] class field stays null where Unity would
		/// make an instance.
		/// </summary>
		private static void fill(Component c, HashSet<Type> path) {
			foreach (FieldInfo f in serializedFields(c.GetType())) {
				if (f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				object value = null;
				if (ft == typeof(string)) value = "";
				else if (ft.IsArray && ft.GetArrayRank() == 1) value = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
				else if (typeof(UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) value = Activator.CreateInstance(ft);
				else if (ft == typeof(GameObject)) value = child(c, f.Name);
				else if (ft == typeof(Transform) || ft == typeof(RectTransform)) value = child(c, f.Name).transform;
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters
						&& ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour) && !path.Contains(ft)) {
					GameObject go = child(c, f.Name);
					if (typeof(Selectable).IsAssignableFrom(ft)) go.addRaw(typeof(Image));
					Component added = go.addRaw(ft);
					if (added != null) {
						path.Add(ft);
						fill(added, path);
						path.Remove(ft);
					}
					value = added;
				}
				if (value != null) f.SetValue(c, value);
			}
		}

		private static GameObject child(Component owner, string name) {
			GameObject go = new GameObject(name, !owner.gameObject.isTemplate);
			go.transform.attachTo(owner.transform);
			return go;
		}

		// Unity's serialized fields: public or [SerializeField], not static, readonly or [NonSerialized].
		private static FieldInfo[] serializedFields(Type type) {
			lock (serialized) {
				FieldInfo[] fields;
				if (!serialized.TryGetValue(type, out fields))
					serialized[type] = fields = instanceFields(type).Where(f => isSerialized(f)).ToArray();
				return fields;
			}
		}

		// What Instantiate copies: the serialized fields, and the engine's own value fields.
		private static FieldInfo[] copiedFields(Type type) {
			lock (copied) {
				FieldInfo[] fields;
				if (!copied.TryGetValue(type, out fields))
					copied[type] = fields = instanceFields(type).Where(f => isSerialized(f) || (!f.IsDefined(typeof(NonSerializedAttribute), false) && f.DeclaringType.Assembly == typeof(Object).Assembly)).ToArray();
				return fields;
			}
		}

		private static bool isSerialized(FieldInfo f) {
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && serializable(f.FieldType);
		}

		// The field types Unity serializes: values, engine objects and events, [Serializable] types, and arrays or lists of those.
		private static bool serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
			return !t.IsAbstract && !t.IsInterface && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		private static IEnumerable<FieldInfo> instanceFields(Type type) {
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					yield return f;
		}

		// ---- Instantiate ----

		internal static Object instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null) {
				Object copy = original.copyPlain();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = copyTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.dormant = true;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in copiedFields(pair.Key.GetType()))
						f.SetValue(pair.Value, remap(f.GetValue(pair.Key), map));
			Transform t = clone.transform;
			t.localPosition = source.transform.position;
			t.localRotation = source.transform.rotation;
			Vector3 worldPos = t.localPosition;
			Quaternion worldRot = t.localRotation;
			objects.AddRange(subtree(clone));
			changeActivation(clone, () => {
				if (parent != null) {
					t.attachTo(parent);
					clone.dormant = false;
					if (worldPositionStays) { t.position = worldPos; t.rotation = worldRot; }
				} else if (sceneBuilding > 0) newRoots.Add(clone);
				else clone.dormant = false;
				if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			});
			return original is GameObject ? clone : map[original];
		}

		private static GameObject copyTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.setActiveRaw(source.activeSelf);
			go.transform.copyFrom(source.transform);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.ToArray()) {
				if (c is Transform || c.destroyed) continue;
				Component copy = go.addRaw(c.GetType());
				if (copy != null) map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray())
				copyTree(child.gameObject, map).transform.attachTo(go.transform);
			return go;
		}

		// References into the copied tree point at the copies; lists and arrays are new; event listeners are copied the same way.
		private static object remap(object value, Dictionary<Object, Object> map) {
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			if (value is UnityEventBase) return ((UnityEventBase)value).copy(target => target is Object ? remap(target, map) : target);
			Array array = value as Array;
			if (array != null && array.Rank == 1) {
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(remap(array.GetValue(i), map), i);
				return result;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) result.Add(remap(item, map));
				return result;
			}
			// A [Serializable] class instance, alone or inside a list or array, comes back
			// unchanged, so the clone shares it with the original; Unity's Instantiate gives the
			// clone its own copy.
			return value;
		}

		// ---- Destroy ----

		internal static void destroyNow(Object obj) {
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if ((go ?? (component != null ? component.gameObject : null))?.isTemplate == true) {
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (go != null) {
				List<GameObject> nodes = subtree(go);
				foreach (GameObject n in nodes) disableObject(n);
				foreach (GameObject n in nodes)
					foreach (Component c in n.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) call(c, "OnDestroy");
				go.transform.attachTo(null);
				foreach (GameObject n in nodes) {
					n.destroyed = true;
					foreach (Component c in n.components) c.destroyed = true;
				}
				objects.RemoveAll(n => n.destroyed);
			} else if (component is Transform) {
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			} else if (component != null) {
				MonoBehaviour mb = component as MonoBehaviour;
				if (component is Behaviour) disable((Behaviour)component);
				if (mb != null) {
					foreach (Coroutine c in coroutines) if (c.owner == mb) c.stop();
					if (mb.awoken) call(mb, "OnDestroy");
				}
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			} else {
				obj.destroyed = true;
			}
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		// ---- the frame's phases ----

		private static void runInvokes() {
			foreach (PendingInvoke i in invokes.ToArray()) {
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.time) continue;
				if (i.repeatRate > 0) i.time += i.repeatRate; else invokes.Remove(i);
				if (findMethod(i.owner.GetType(), i.method, 0) == null)
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else
					call(i.owner, i.method);
			}
		}

		private static void runCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.stop();
				if (c.ready(endOfFrame)) c.step();
				if (c.done) coroutines.Remove(c);
			}
		}

		private static void runDestroys() {
			List<KeyValuePair<Object, float>> due = pendingDestroys.Where(p => p.Value <= Time.time).ToList();
			pendingDestroys.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) destroyNow(p.Key);
		}
	}
}
