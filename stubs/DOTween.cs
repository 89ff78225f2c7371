// Stand-in for DOTween (DG.Tweening): tweens really run on the engine's frames, moving their target
// from its value at the first frame to the end value over the duration, then OnComplete and OnKill.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack }
	public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public class Tween
	{
		internal static readonly List<Tween> running = new List<Tween>();
		static Tween()
		{
			Engine.LateTick += UpdateAll;
			Engine.ResetHooks += () => running.Clear();
		}

		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal UnityEngine.Object target;
		internal TweenCallback onComplete, onKill;
		internal bool killed, started;
		internal Action begin;
		internal Action<float> apply;

		internal Tween() { running.Add(this); }

		static void UpdateAll()
		{
			foreach (var t in running.ToArray()) if (!t.killed) t.Update(Time.deltaTime);
		}

		internal virtual void Update(float dt)
		{
			if (!ReferenceEquals(target, null) && target == null) { Kill(false); return; }
			if (!started) { started = true; begin?.Invoke(); }
			elapsed += dt;
			float p = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			apply?.Invoke(p >= 1f ? 1f : Eval(ease, p));
			if (p >= 1f) Kill(true);
		}

		public void Kill(bool complete = false)
		{
			if (killed) return;
			killed = true;
			running.Remove(this);
			if (complete) Engine.Safe(() => onComplete?.Invoke());
			Engine.Safe(() => onKill?.Invoke());
		}

		static float Eval(Ease e, float t)
		{
			const float s = 1.70158f;
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
				case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
				case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
				case Ease.OutBack: return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (float)Math.Pow(t - 1, 2);
				case Ease.InOutBack: return t < 0.5f ? (float)(Math.Pow(2 * t, 2) * ((s * 1.525f + 1) * 2 * t - s * 1.525f)) / 2 : (float)(Math.Pow(2 * t - 2, 2) * ((s * 1.525f + 1) * (t * 2 - 2) + s * 1.525f) + 2) / 2;
				default: return 1 - (1 - t) * (1 - t);
			}
		}
	}

	public class Tweener : Tween { }

	public class Sequence : Tween
	{
		readonly List<(float at, TweenCallback cb)> callbacks = new List<(float, TweenCallback)>();
		public Sequence AppendInterval(float interval) { duration += interval; return this; }
		public Sequence AppendCallback(TweenCallback cb) { callbacks.Add((duration, cb)); return this; }

		internal override void Update(float dt)
		{
			elapsed += dt;
			foreach (var c in callbacks.ToArray())
				if (c.at <= elapsed + 1e-5f) { callbacks.Remove(c); Engine.Safe(() => c.cb()); }
			if (elapsed >= duration - 1e-5f && callbacks.Count == 0) Kill(true);
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence() { return new Sequence(); }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T OnKill<T>(this T t, TweenCallback cb) where T : Tween { t.onKill = cb; return t; }
		public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween { t.onComplete = cb; return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener Make<V>(UnityEngine.Object target, Func<V> get, Action<V> set, V end, float duration, Func<V, V, float, V> lerp)
		{
			var t = new Tweener { target = target, duration = duration };
			V start = default(V);
			t.begin = () => start = get();
			t.apply = p => set(p >= 1f ? end : lerp(start, end, p));
			return t;
		}
		static Tweener Move(Transform tr, Vector3 end, float d) { return Make(tr, () => tr.localPosition, v => tr.localPosition = v, end, d, Vector3.LerpUnclamped); }

		/// <summary>Kills the target's running tweens; with complete, each first jumps to its end value.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			var tweens = Tween.running.FindAll(t => ReferenceEquals(t.target, target));
			foreach (var t in tweens) { if (complete) t.apply?.Invoke(1f); t.Kill(complete); }
			return tweens.Count;
		}
		/// <summary>
		/// snapping is ignored here, so values are never rounded to whole numbers, unlike DOTween,
		/// which rounds them when snapping is true.
		/// </summary>
		public static Tweener DOLocalMove(this Transform tr, Vector3 end, float duration, bool snapping = false) { return Move(tr, end, duration); }
		public static Tweener DOLocalMoveX(this Transform tr, float end, float duration, bool snapping = false)
		{
			return Make(tr, () => tr.localPosition.x, v => tr.localPosition = new Vector3(v, tr.localPosition.y, tr.localPosition.z), end, duration, (a, b, p) => a + (b - a) * p);
		}
		public static Tweener DOLocalMoveY(this Transform tr, float end, float duration, bool snapping = false)
		{
			return Make(tr, () => tr.localPosition.y, v => tr.localPosition = new Vector3(tr.localPosition.x, v, tr.localPosition.z), end, duration, (a, b, p) => a + (b - a) * p);
		}
		public static Tweener DOScale(this Transform tr, Vector3 end, float duration) { return Make(tr, () => tr.localScale, v => tr.localScale = v, end, duration, Vector3.LerpUnclamped); }
		public static Tweener DOScale(this Transform tr, float end, float duration) { return tr.DOScale(new Vector3(end, end, end), duration); }
		/// <summary>
		/// mode is ignored here: each axis always turns the shortest way round, so FastBeyond360
		/// and the axis-add modes act as Fast, unlike DOTween.
		/// </summary>
		public static Tweener DOLocalRotate(this Transform tr, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Make(tr, () => tr.localEulerAngles, v => tr.localEulerAngles = v, end, duration, (a, b, p) =>
				new Vector3(Angle(a.x, b.x, p), Angle(a.y, b.y, p), Angle(a.z, b.z, p)));
		}
		static float Angle(float a, float b, float p)
		{
			float d = ((b - a) % 360f + 540f) % 360f - 180f;
			return a + d * p;
		}

		public static Tweener DOFade(this Graphic g, float end, float duration)
		{
			return Make(g, () => g.color.a, v => g.color = new Color(g.color.r, g.color.g, g.color.b, v), end, duration, (a, b, p) => a + (b - a) * p);
		}
		public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
		{
			return Make(r, () => r.color.a, v => r.color = new Color(r.color.r, r.color.g, r.color.b, v), end, duration, (a, b, p) => a + (b - a) * p);
		}
		/// <summary>Types the text in, from what the Text already shows.</summary>
		public static Tweener DOText(this Text t, string end, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
		{
			// richTextEnabled and the scramble arguments are ignored here, so no scramble
			// characters appear and rich-text tags are typed out as letters. The start text is not
			// used: each frame shows the first Length×p letters of end, so 10 letters at p 0.45
			// give 4.
			return Make(t, () => t.text, v => t.text = v, end, duration, (a, b, p) => b.Substring(0, (int)(b.Length * p)));
		}
	}

	/// <summary>The inspector-made tween component: plays its move backwards to where it started.</summary>
	public class DOTweenAnimation : MonoBehaviour
	{
		public float duration = 0.3f;
		Vector3 from;
		void Awake() { from = transform.localPosition; }
		/// <summary>
		/// Whatever tween the component was set up with in DOTween, this stub only makes a local
		/// move back to the Awake position over duration.
		/// </summary>
		public void DOPlayBackwards() { transform.DOLocalMove(from, duration); }
	}
}
