// Plain stand-in of UnityEngine.Events: actions and events. Listeners stand for the ones a scene or
// prefab wires, so Instantiate copies them, pointed at the copies of the objects they call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEventBase {
		/// <summary>
		/// Always 0 in this stub, even for listeners that stand for ones a scene wires, unlike
		/// Unity, which counts the listeners set in the Inspector.
		/// </summary>
		public int GetPersistentEventCount() { return 0; }

		internal abstract UnityEventBase copy(Func<object, object> remapTarget);

		protected static List<T> copyListeners<T>(List<T> listeners, Func<object, object> remapTarget) where T : Delegate {
			List<T> copies = new List<T>();
			foreach (T call in listeners) {
				object target = remapTarget(call.Target);
				copies.Add(target == call.Target ? call : (T)Delegate.CreateDelegate(typeof(T), target, call.Method));
			}
			return copies;
		}
	}

	public class UnityEvent : UnityEventBase {
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		internal override UnityEventBase copy(Func<object, object> remapTarget) {
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
			copy.listeners.AddRange(copyListeners(listeners, remapTarget));
			return copy;
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}

		internal override UnityEventBase copy(Func<object, object> remapTarget) {
			UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
			copy.listeners.AddRange(copyListeners(listeners, remapTarget));
			return copy;
		}
	}
}
