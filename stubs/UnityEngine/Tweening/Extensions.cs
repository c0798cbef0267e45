// Plain stand-in of DOTween's extension methods: transform shortcuts, settings, sequence building and control.
using System;
using UnityEngine;

namespace DG.Tweening {
	/// <summary>
	/// Every shortcut here reads its start value when the tween starts and moves linearly; the
	/// snapping flag is ignored, unlike DOTween, which rounds the moved values to whole numbers
	/// when snapping is true.
	/// </summary>
	public static class ShortcutExtensions {
		private static Tweener move(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) {
			Vector3 start = Vector3.zero;
			return DOTween.make(target, duration, () => start = get(), t => set(Vector3.LerpUnclamped(start, end(start), t)));
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
			return move(target, duration, () => target.position, v => target.position = v, s => endValue);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
			return move(target, duration, () => target.localPosition, v => target.localPosition = v, s => endValue);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) {
			return move(target, duration, () => target.localPosition, v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z), s => new Vector3(endValue, s.y, s.z));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
			return move(target, duration, () => target.localPosition, v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z), s => new Vector3(s.x, endValue, s.z));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return move(target, duration, () => target.localScale, v => target.localScale = v, s => endValue);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration) {
			return move(target, duration, () => target.localScale, v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), s => new Vector3(s.x, endValue, s.z));
		}

		private static Tweener rotate(Transform target, float duration, Func<Quaternion> get, Action<Quaternion> set, Vector3 endValue, RotateMode mode) {
			Quaternion start = Quaternion.identity;
			Vector3 startEuler = Vector3.zero;
			Quaternion end = Quaternion.Euler(endValue);
			// Any mode other than Fast lerps Euler angles from the start to endValue, so
			// WorldAxisAdd and LocalAxisAdd set the rotation instead of adding to it as DOTween
			// does.
			return DOTween.make(target, duration, () => { start = get(); startEuler = start.eulerAngles; },
				t => set(mode == RotateMode.Fast ? Quaternion.Lerp(start, end, t) : Quaternion.Euler(Vector3.LerpUnclamped(startEuler, endValue, t))));
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			return rotate(target, duration, () => target.rotation, q => target.rotation = q, endValue, mode);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			return rotate(target, duration, () => target.localRotation, q => target.localRotation = q, endValue, mode);
		}

		public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration) {
			Quaternion start = Quaternion.identity;
			return DOTween.make(target, duration, () => start = target.localRotation, t => target.localRotation = Quaternion.Lerp(start, endValue, t));
		}

		// Straight lines through the waypoints from the current position, at an even speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10) {
			// pathType, pathMode and resolution are ignored, so a CatmullRom path still runs in
			// straight legs, unlike DOTween, which curves it.
			Vector3[] points = new Vector3[path.Length + 1];
			Array.Copy(path, 0, points, 1, path.Length);
			return DOTween.make(target, duration, () => points[0] = target.position, t => {
				float length = 0;
				for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
				float left = length * t;
				for (int i = 1; i < points.Length; i++) {
					float leg = Vector3.Distance(points[i - 1], points[i]);
					if (left <= leg && leg > 0) { target.position = Vector3.LerpUnclamped(points[i - 1], points[i], left / leg); return; }
					left -= leg;
				}
				target.position = points[points.Length - 1];
			});
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.started) t.delay = delay; return t; }
		/// <summary>
		/// The ease is dropped and the tween stays linear, unlike DOTween, which applies it.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { return SetLoops(t, loops, LoopType.Restart); }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
			if (t != null && !t.started) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; }
			return t;
		}
		public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }

		public static Sequence Append(this Sequence s, Tween t) { if (s != null && t != null) s.append(t); return s; }
		public static Sequence Join(this Sequence s, Tween t) { if (s != null && t != null) s.join(t); return s; }
		public static Sequence Insert(this Sequence s, float atPosition, Tween t) { if (s != null && t != null) s.add(atPosition, t, null); return s; }
		public static Sequence AppendInterval(this Sequence s, float interval) { if (s != null) s.appendInterval(interval); return s; }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { if (s != null) s.add(s.duration, null, callback); return s; }
		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { if (s != null) s.add(atPosition, null, callback); return s; }
	}

	// Like DOTween, a null or killed tween is ignored (no exception).
	public static class TweenExtensions {
		public static void Kill(this Tween t, bool complete = false) {
			if (t == null || t.killed) return;
			if (complete) t.complete();
			t.kill();
			DOTween.active.Remove(t);
		}

		public static bool IsActive(this Tween t) { return t != null && !t.killed; }
		public static bool IsPlaying(this Tween t) { return t != null && !t.killed && t.playing && !t.completed; }
		public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
		public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
	}
}
