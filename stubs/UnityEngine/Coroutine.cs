// Plain stand-in of Unity's coroutines and yield instructions, stepped by EngineRuntime.frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator startedWith;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		private object waitFor;        // a Coroutine or a CustomYieldInstruction (WWW)
		private float resumeAt;
		private int yieldFrame;
		internal bool atEndOfFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			startedWith = routine;
			stack.Push(routine);
		}

		internal void stop() { done = true; }

		internal bool ready(bool endOfFramePhase) {
			if (done || endOfFramePhase != atEndOfFrame) return false;
			if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
			if (waitFor is CustomYieldInstruction) return !((CustomYieldInstruction)waitFor).keepWaiting;
			return atEndOfFrame || (Time.frameCount > yieldFrame && Time.time >= resumeAt);
		}

		// A routine waiting on this one goes on in the same frame, as in Unity.
		private void finish() {
			done = true;
			foreach (Coroutine c in EngineRuntime.coroutines.ToArray())
				if (c.waitFor == this && !c.done && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy) c.step();
		}

		// Runs the routine up to its next yield.
		internal void step() {
			while (!done) {
				if (stack.Count == 0) { finish(); return; }
				IEnumerator top = stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					finish();
					return;
				}
				if (done) return;
				if (!moved) { stack.Pop(); continue; }
				object y = top.Current;
				waitFor = null;
				atEndOfFrame = false;
				resumeAt = 0;
				yieldFrame = Time.frameCount;
				if (y is CustomYieldInstruction) { waitFor = y; return; }
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) {
					if (((Coroutine)y).done) continue;
					waitFor = y;
					return;
				}
				if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) atEndOfFrame = true;
				return;
			}
		}
	}
}
