// Stand-in for DOTween (DG.Tweening): our own small tween runner driven by the host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	/// <summary>
	/// Only eight of the library's ease types exist here, and their numeric values differ, since
	/// DOTween's own enum starts with Unset before Linear.
	/// </summary>
	public enum Ease { Linear, InSine, OutSine, InOutSine, OutQuad, InBack, OutBack, OutElastic }
	/// <summary>
	/// The library also has an Incremental loop type, which this stub lacks.
	/// </summary>
	public enum LoopType { Restart, Yoyo }
	/// <summary>
	/// DOTween also offers WorldAxisAdd and LocalAxisAdd, which this stub lacks.
	/// </summary>
	public enum RotateMode { Fast, FastBeyond360 }

	public abstract class Tween {
		static readonly List<Tween> running = new List<Tween>();
		static Tween() { Host.Tick += Tick; }
		// Advances every free-standing tween by one frame; tweens inside a sequence are moved by it.
		static void Tick() {
			foreach (var t in running.ToArray()) {
				if (!t.nested && !t.killed) {
					t.elapsed += Time.deltaTime;
					t.Goto(t.elapsed);
				}
				if (t.nested || t.killed || t.completed) running.Remove(t);
			}
		}

		internal float duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal float overshoot = 1.70158f;
		internal TweenCallback onComplete;
		internal bool nested, killed, completed, started;
		internal object target;
		float elapsed;

		protected Tween(object target, float duration) {
			this.target = target;
			this.duration = duration;
			running.Add(this);
		}

		internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;

		// Puts the tween at time t counted over all its loops; a destroyed target stops it.
		internal void Goto(float t) {
			if (killed) return;
			if (target is UnityEngine.Object o && o == null) { killed = true; return; }
			if (!started) { started = true; Startup(); }
			int cycle = 0;
			float local = 0f;
			if (duration > 0f) {
				cycle = (int)(t / duration);
				local = t - cycle * duration;
				if (loops >= 0 && cycle >= loops) { cycle = loops - 1; local = duration; }
			}
			Render(cycle, local);
			if (killed) return;
			bool done = t >= Full;
			if (done && !completed) { completed = true; onComplete?.Invoke(); } else if (!done) completed = false;
		}

		protected virtual void Startup() { }
		protected abstract void Render(int cycle, float local);

		public void Kill(bool complete = false) {
			if (complete) Goto(Full);
			killed = true;
		}
	}

	public class Tweener : Tween {
		readonly Func<Action<float>> setup;
		Action<float> apply;

		// setup runs when the tween first plays (reading start values) and returns the setter of the eased fraction.
		internal Tweener(object target, float duration, Func<Action<float>> setup) : base(target, duration) {
			this.setup = setup;
			if (duration <= 0f) Goto(0f);
		}

		protected override void Startup() { apply = setup(); }

		protected override void Render(int cycle, float local) {
			float u = duration > 0f ? local / duration : 1f;
			if (loopType == LoopType.Yoyo && cycle % 2 == 1) u = 1f - u;
			apply(Eval(ease, u, overshoot));
		}

		static float Eval(Ease ease, float t, float s) {
			const float hp = MathF.PI / 2f;
			switch (ease) {
				case Ease.InSine: return 1f - MathF.Cos(t * hp);
				case Ease.OutSine: return MathF.Sin(t * hp);
				case Ease.InOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
				case Ease.OutQuad: return -t * (t - 2f);
				case Ease.InBack: return t * t * ((s + 1f) * t - s);
				case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
				case Ease.OutElastic: {
					// s is the amplitude; the period is 0.3 of the duration.
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					const float p = 0.3f;
					float a = s, o;
					if (a < 1f) { a = 1f; o = p / 4f; } else o = p / (2f * MathF.PI) * MathF.Asin(1f / a);
					return a * MathF.Pow(2f, -10f * t) * MathF.Sin((t - o) * (2f * MathF.PI) / p) + 1f;
				}
				default: return t;
			}
		}
	}

	public class Sequence : Tween {
		class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
		readonly List<Item> items = new List<Item>();
		float cur;
		int lastCycle;

		internal Sequence() : base(null, 0f) { }

		public Sequence Append(Tween t) => Insert(duration, t);
		public Sequence Insert(float at, Tween t) {
			t.nested = true;
			items.Add(new Item { at = at, tween = t });
			duration = Math.Max(duration, at + t.Full);
			return this;
		}
		public Sequence AppendCallback(TweenCallback cb) => InsertCallback(duration, cb);
		public Sequence InsertCallback(float at, TweenCallback cb) {
			items.Add(new Item { at = at, callback = cb });
			duration = Math.Max(duration, at);
			return this;
		}

		protected override void Render(int cycle, float local) {
			if (cycle != lastCycle && loopType == LoopType.Restart) {
				// A new loop: finish the last one, then rewind the nested tweens to their start.
				MoveTo(duration);
				MoveTo(0f);
			}
			lastCycle = cycle;
			MoveTo(loopType == LoopType.Yoyo && cycle % 2 == 1 ? duration - local : local);
		}

		void MoveTo(float to) {
			bool fwd = to >= cur;
			for (int i = 0; i < items.Count; i++) {
				var it = items[fwd ? i : items.Count - 1 - i];
				if (it.callback != null) {
					if (fwd && !it.fired && it.at <= to) { it.fired = true; it.callback(); } else if (!fwd && it.at > to) it.fired = false;
					continue;
				}
				float end = it.at + it.tween.Full;
				if (!(fwd ? it.at <= to && end >= cur : it.at <= cur && end >= to)) continue;
				it.tween.Goto(Math.Clamp(to - it.at, 0f, it.tween.Full));
				if (it.tween.killed) { killed = true; return; }  // its target was destroyed: the whole sequence stops
			}
			cur = to;
		}
	}

	public static class DOTween {
		public static Sequence Sequence() => new Sequence();
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			new Tweener(null, duration, () => { var s = getter(); return e => setter(s + (endValue - s) * e); });
		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
			new Tweener(null, duration, () => { var s = getter(); return e => setter((int)Math.Round(s + (endValue - s) * e)); });
		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
			new Tweener(null, duration, () => { var s = getter(); return e => setter(Color.LerpUnclamped(s, endValue, e)); });
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	// The shortcuts src/ calls. Plain tweens go from the value at their start to the end value;
	// blendable ones add each frame's change, so several can move one transform at once.
	public static class ShortcutExtensions {
		static Tweener Blend(Transform t, Vector3 by, float duration, Action<Vector3> add) =>
			new Tweener(t, duration, () => { var last = Vector3.zero; return e => { var v = by * e; add(v - last); last = v; }; });

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
			new Tweener(t, duration, () => { var s = t.position; return e => t.position = s + (endValue - s) * e; });
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
			new Tweener(t, duration, () => { var s = t.localPosition; return e => t.localPosition = s + (endValue - s) * e; });
		/// <summary>
		/// The snapping flag is ignored in this stub, while DOTween rounds the tweened value to
		/// whole numbers when it is true.
		/// </summary>
		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
			new Tweener(t, duration, () => { var s = t.localPosition.x; return e => { var p = t.localPosition; p.x = s + (endValue - s) * e; t.localPosition = p; }; });
		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
			new Tweener(t, duration, () => { var s = t.localScale; return e => t.localScale = s + (endValue - s) * e; });
		public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			new Tweener(t, duration, () => {
				var s = t.eulerAngles;
				var d = mode == RotateMode.Fast
					? new Vector3(Mathf.DeltaAngle(s.x, endValue.x), Mathf.DeltaAngle(s.y, endValue.y), Mathf.DeltaAngle(s.z, endValue.z))
					: endValue - s;
				return e => t.rotation = Quaternion.Euler(s + d * e);
			});

		/// <summary>
		/// As with DOLocalMoveX, snapping is ignored here, unlike the library, which snaps to whole
		/// numbers.
		/// </summary>
		public static Tweener DOBlendableMoveBy(this Transform t, Vector3 byValue, float duration, bool snapping = false) =>
			Blend(t, byValue, duration, d => t.position += d);
		public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration) =>
			Blend(t, byValue, duration, d => t.localPosition += d);
		public static Tweener DOBlendableScaleBy(this Transform t, Vector3 byValue, float duration) =>
			Blend(t, byValue, duration, d => t.localScale += d);
		public static Tweener DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Blend(t, byValue, duration, d => t.rotation = t.rotation * Quaternion.Euler(d));

		public static Tweener DOFade(this Material m, float endValue, float duration) =>
			new Tweener(m, duration, () => { var s = m.color.a; return e => { var c = m.color; c.a = s + (endValue - s) * e; m.color = c; }; });
		public static Tweener DOFloat(this Material m, float endValue, string property, float duration) =>
			new Tweener(m, duration, () => { var s = m.GetFloat(property); return e => m.SetFloat(property, s + (endValue - s) * e); });
		public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
			new Tweener(r, duration, () => { var s = r.color; return e => r.color = Color.LerpUnclamped(s, endValue, e); });
	}
}
