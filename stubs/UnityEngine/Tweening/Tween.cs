// Plain stand-in of DOTween's tweens: a value moves from start to end over the duration on the frame clock
// (every ease is linear), with delay, loops and callbacks; a Sequence runs its tweens and callbacks in time order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening {
	/// <summary>
	/// A tween moves only when goTo is given a time. The first call at or past the delay runs
	/// startup and onStart, each call renders the loop and fraction and runs onUpdate, and reaching
	/// the end runs onComplete and, outside a Sequence, kills the tween. LoopType.Incremental plays
	/// like Restart here, unlike DOTween, where each loop carries on from where the last one ended.
	/// </summary>
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	public enum Ease {
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart,
		InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic,
		InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
	}

	public enum LoopType { Restart, Yoyo, Incremental }
	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
	public enum PathType { Linear, CatmullRom, CubicBezier }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public abstract class Tween {
		public object id;
		public object target { get; internal set; }

		internal float delay, duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenCallback onStart, onUpdate, onComplete, onKill;
		internal float position;           // time since the tween began, delay included
		internal bool started, completed, killed, playing = true;
		internal Sequence sequence;        // the Sequence that runs this tween, if any
		internal int createdFrame = UnityEngine.Time.frameCount;

		internal bool infinite { get { return loops < 0; } }

		// Delay plus every loop (one loop if infinite): the span a Sequence gives it.
		internal float span { get { return delay + duration * Math.Max(1, loops); } }

		internal abstract void startup();
		internal abstract void render(int loop, float t);

		// Back to the start values, to run again (a Sequence's Restart loop).
		internal virtual void rewind() {
			if (started) render(0, 0);
			completed = false;
		}

		internal static void safe(TweenCallback callback) {
			if (callback == null) return;
			try {
				callback();
			} catch (Exception e) {
				UnityEngine.Debug.LogException(e);
			}
		}

		// Sends the tween to that time (delay included), calling its callbacks on the way.
		internal void goTo(float to) {
			if (killed) return;
			position = to;
			float a = to - delay;
			if (a < 0 && !started) return;
			a = Math.Max(0, a);
			if (!started) {
				started = true;
				startup();
				safe(onStart);
				if (killed) return;
			}
			bool loopsForever = infinite && sequence == null;
			float total = duration * Math.Max(1, loops);
			bool done = !loopsForever && a >= total;
			if (done) a = total;
			int loop = 0;
			float t = 1;
			if (duration > 0) {
				loop = (int)Math.Floor(a / duration);
				float within = a - loop * duration;
				if (done && loop > 0 && within < 1e-6f) { loop--; within = duration; }
				t = within / duration;
			} else if (done) {
				loop = Math.Max(1, loops) - 1;
			}
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			render(loop, t);
			safe(onUpdate);
			if (done && !completed) {
				completed = true;
				safe(onComplete);
				if (sequence == null) kill();
			}
		}

		internal void kill() {
			if (killed) return;
			killed = true;
			safe(onKill);
		}

		internal void complete() {
			if (killed || (infinite && sequence == null)) return;
			goTo(span);
		}
	}

	public class Tweener : Tween {
		internal Action capture;
		internal Action<float> apply;

		internal override void startup() { if (capture != null) capture(); }

		internal override void render(int loop, float t) { apply(t); }
	}

	public sealed class Sequence : Tween {
		private class Item {
			public float at;
			public Tween tween;
			public TweenCallback callback;
		}

		private readonly List<Item> items = new List<Item>();
		private float lastAppendAt;
		private int lastLoop;
		private float lastTime = -1;

		internal void add(float at, Tween tween, TweenCallback callback) {
			if (tween != null) {
				DOTween.active.Remove(tween);
				tween.sequence = this;
				duration = Math.Max(duration, at + tween.span);
			} else {
				duration = Math.Max(duration, at);
			}
			items.Add(new Item { at = at, tween = tween, callback = callback });
		}

		internal void append(Tween tween) { lastAppendAt = duration; add(duration, tween, null); }
		internal void join(Tween tween) { add(lastAppendAt, tween, null); }
		internal void appendInterval(float interval) { duration += interval; }

		internal override void startup() { }

		internal override void render(int loop, float t) {
			float time = t * duration;
			if (loop != lastLoop) {
				bool wasBackwards = loopType == LoopType.Yoyo && lastLoop % 2 == 1;
				run(lastTime, wasBackwards ? 0 : duration);
				if (loopType == LoopType.Yoyo) lastTime = wasBackwards ? 0 : duration;
				else rewind();
				lastLoop = loop;
			}
			run(lastTime, time);
			lastTime = time;
		}

		internal override void rewind() {
			completed = false;
			for (int i = items.Count - 1; i >= 0; i--)
				if (items[i].tween != null && items[i].tween.started) items[i].tween.rewind();
			lastTime = -1;
			lastLoop = 0;
		}

		// Moves every tween and passes every callback between the two times, in time order.
		private void run(float from, float to) {
			bool forward = to >= from;
			List<KeyValuePair<float, Action>> steps = new List<KeyValuePair<float, Action>>();
			foreach (Item item in items) {
				if (item.tween != null) {
					Tween tween = item.tween;
					float end = item.at + tween.span;
					if (forward ? (item.at > to || (end < from && tween.completed)) : (!tween.started || item.at > from)) continue;
					float localTime = Math.Max(0, to - item.at);
					steps.Add(new KeyValuePair<float, Action>(forward ? Math.Min(to, end) : Math.Max(to, item.at), () => tween.goTo(localTime)));
				} else if (forward ? (item.at > from && item.at <= to) : (item.at >= to && item.at < from)) {
					TweenCallback callback = item.callback;
					steps.Add(new KeyValuePair<float, Action>(item.at, () => safe(callback)));
				}
			}
			IEnumerable<KeyValuePair<float, Action>> ordered = forward ? steps.OrderBy(s => s.Key) : steps.OrderByDescending(s => s.Key);
			foreach (KeyValuePair<float, Action> step in ordered.ToList()) {
				if (killed) return;
				step.Value();
			}
		}
	}
}
