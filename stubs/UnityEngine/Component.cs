// Plain stand-in of Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke by method name).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] private GameObject owner;

		/// <summary>
		/// Attaches itself to the object that GameObject.constructing names, then clears that
		/// field, so only the first component built afterwards is attached; in Unity a component
		/// made with new belongs to no GameObject.
		/// </summary>
		protected Component() {
			GameObject g = GameObject.constructing;
			GameObject.constructing = null;
			if (g != null) g.attach(this);
		}

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string tag) { return owner.tag == tag; }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return owner.GetComponentInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		private bool isEnabled = true;
		[NonSerialized] internal bool live;   // OnEnable has run and OnDisable not yet

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject == null || !gameObject.activeInHierarchy) return;
				if (value) EngineRuntime.enableComponent(this); else EngineRuntime.disable(this);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			EngineRuntime.coroutines.Add(c);
			c.step();
			return c;
		}

		/// <summary>
		/// A name with no parameterless method, or one not returning an IEnumerator, gives null
		/// here with no message, where Unity logs that the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(EngineRuntime.call(this, methodName) as IEnumerator);
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null && routine.owner == this) routine.stop();
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine c in EngineRuntime.coroutines.ToArray())
				if (c.owner == this && c.startedWith == routine) c.stop();
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in EngineRuntime.coroutines.ToArray())
				if (c.owner == this) c.stop();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			EngineRuntime.invokes.Add(new EngineRuntime.PendingInvoke { owner = this, method = methodName, time = Time.time + Math.Max(0, time), repeatRate = repeatRate });
		}

		public void CancelInvoke() { EngineRuntime.invokes.RemoveAll(i => i.owner == this); }

		public void CancelInvoke(string methodName) { EngineRuntime.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public bool IsInvoking() { return EngineRuntime.invokes.Exists(i => i.owner == this); }

		public bool IsInvoking(string methodName) { return EngineRuntime.invokes.Exists(i => i.owner == this && i.method == methodName); }
	}
}
