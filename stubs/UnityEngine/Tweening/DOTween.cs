// Plain stand-in of DOTween's entry point: makes tweens and sequences and moves every running one each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public static class DOTween {
		internal static readonly List<Tween> active = new List<Tween>();

		public static Sequence Sequence() {
			Sequence s = new Sequence();
			active.Add(s);
			return s;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
			float start = 0;
			return make(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
		}

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) {
			Vector2 start = Vector2.zero;
			return make(null, duration, () => start = getter(), t => setter(Vector2.LerpUnclamped(start, endValue, t)));
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) {
			Vector3 start = Vector3.zero;
			return make(null, duration, () => start = getter(), t => setter(Vector3.LerpUnclamped(start, endValue, t)));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
			Color start = Color.clear;
			return make(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
		}

		public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) {
			float start = 0;
			return make(null, duration, () => start = getter().a, t => { Color c = getter(); c.a = start + (endValue - start) * t; setter(c); });
		}

		internal static Tweener make(object target, float duration, Action capture, Action<float> apply) {
			Tweener tween = new Tweener { target = target, duration = Math.Max(0, duration), capture = capture, apply = apply };
			active.Add(tween);
			return tween;
		}

		// Kills the running tweens whose target or id is that object (completing them first if asked).
		public static int Kill(object targetOrId, bool complete = false) {
			int count = 0;
			foreach (Tween t in active.ToArray()) {
				if (t.killed || !(Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) continue;
				if (complete) t.complete();
				t.kill();
				count++;
			}
			active.RemoveAll(t => t.killed);
			return count;
		}

		public static int KillAll(bool complete = false) {
			int count = 0;
			foreach (Tween t in active.ToArray()) {
				if (t.killed) continue;
				if (complete) t.complete();
				t.kill();
				count++;
			}
			active.Clear();
			return count;
		}

		// One frame: each running tween moves on by the frame's time; a tween whose target is destroyed stops.
		internal static void update(float deltaTime) {
			foreach (Tween t in active.ToArray()) {
				if (t.killed || t.sequence != null) continue;
				UnityEngine.Object target = t.target as UnityEngine.Object;
				if (!ReferenceEquals(target, null) && !target) { t.kill(); continue; }
				if (!t.playing || t.createdFrame == Time.frameCount) continue;
				try {
					t.goTo(t.position + deltaTime);
				} catch (Exception e) {
					Debug.LogException(e);
					t.kill();
				}
			}
			active.RemoveAll(t => t.killed || t.sequence != null);
		}

		internal static void clear() { active.Clear(); }
	}
}
