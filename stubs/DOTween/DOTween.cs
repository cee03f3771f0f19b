// Stands in for DOTween (DG.Tweening): tweens, sequences and DOTweenPath, moving their values on the engine's frame clock (every ease linear).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InQuart, InOutSine, InCirc, OutCirc, InBack, OutBack, InOutBack, InExpo }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { Fast }

	public delegate void TweenCallback ();

	public abstract class Tween
	{
		internal object target, id;
		internal float delay, duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenCallback onStart, onComplete;
		internal bool started;

		/// <summary>Captures the start value; called when the tween starts, after its delay.</summary>
		internal abstract void Begin ();

		/// <summary>Sets the value at a point of one loop, 0 to 1.</summary>
		internal abstract void Apply (float p);

		internal float Length { get { return delay + duration * Math.Max (loops, 1); } }

		internal void Start ()
		{
			if (started)
				return;
			started = true;
			Begin ();
			onStart?.Invoke ();
		}

		/// <summary>Puts the tween at a time after its delay; loops and yoyos as set.</summary>
		internal void Goto (float t)
		{
			int loop = duration > 0 ? (int)(t / duration) : 0;
			float p = duration > 0 ? t / duration - loop : 1;
			if (loops >= 0 && loop >= loops)
			{
				loop = loops - 1;
				p = 1;
			}
			Apply (loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p);
		}

		/// <summary>Advances the tween; true when it has completed.</summary>
		internal bool Advance (float dt)
		{
			elapsed += dt;
			if (elapsed < delay)
				return false;
			Start ();
			Goto (elapsed - delay);
			if (loops < 0 || elapsed < Length)
				return false;
			onComplete?.Invoke ();
			return true;
		}
	}

	public class Tweener : Tween
	{
		readonly Func<Action<float>> capture;
		Action<float> setter;

		internal Tweener (object target, float duration, Func<Action<float>> capture)
		{
			this.target = target;
			this.duration = duration;
			this.capture = capture;
			DOTween.active.Add (this);
		}

		internal override void Begin ()
		{
			setter = capture ();
		}

		internal override void Apply (float p)
		{
			setter (p);
		}
	}

	public class Sequence : Tween
	{
		readonly List<Tween> parts = new List<Tween> ();

		internal Sequence ()
		{
			DOTween.active.Add (this);
		}

		public Sequence Append (Tween t)
		{
			DOTween.active.Remove (t);
			parts.Add (t);
			duration += t.Length;
			return this;
		}

		public Sequence Play ()
		{
			return this;
		}

		internal override void Begin ()
		{
		}

		/// <summary>Plays the part that holds this point; the parts run one after another.</summary>
		internal override void Apply (float p)
		{
			float t = p * duration;
			foreach (Tween part in parts)
			{
				if (t <= part.Length || part == parts [parts.Count - 1])
				{
					if (t >= part.delay)
					{
						part.Start ();
						part.Goto (Math.Min (t, part.Length) - part.delay);
					}
					return;
				}
				t -= part.Length;
			}
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween> ();

		public static Sequence Sequence ()
		{
			return new Sequence ();
		}

		/// <summary>Kills the tweens with this id or target: they stop where they are, with no OnComplete.</summary>
		public static int Kill (object targetOrId, bool complete = false)
		{
			// The complete argument is ignored: matching tweens are dropped where they stand.
			// DOTween with complete true first sends them to their end value and fires OnComplete.
			return active.RemoveAll (t => Equals (t.id, targetOrId) || ReferenceEquals (t.target, targetOrId));
		}

		internal static void KillAll ()
		{
			active.Clear ();
		}

		/// <summary>Advances every tween by a frame; a tween whose target is destroyed stops.</summary>
		internal static void Step (float dt)
		{
			foreach (Tween t in active.ToArray ())
				if (active.Contains (t) && (t.target is UnityEngine.Object o && !o || t.Advance (dt)))
					active.Remove (t);
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// The ease is ignored and every tween moves linearly, whereas DOTween shapes progress by
		/// the chosen curve.
		/// </summary>
		public static T SetEase<T> (this T t, Ease ease) where T : Tween
		{
			return t;
		}

		public static T SetDelay<T> (this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetLoops<T> (this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetId<T> (this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		public static T OnStart<T> (this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale (this Transform t, float endValue, float duration)
		{
			return t.DOScale (Vector3.one * endValue, duration);
		}

		public static Tweener DOScale (this Transform t, Vector3 endValue, float duration)
		{
			return new Tweener (t, duration, () => {
				Vector3 from = t.localScale;
				return p => t.localScale = Vector3.Lerp (from, endValue, p);
			});
		}

		public static Tweener DOMove (this Transform t, Vector3 endValue, float duration)
		{
			return new Tweener (t, duration, () => {
				Vector3 from = t.position;
				return p => t.position = Vector3.Lerp (from, endValue, p);
			});
		}

		public static Tweener DORotate (this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener (t, duration, () => {
				Vector3 from = t.rotation.eulerAngles;
				return p => t.rotation = Quaternion.Euler (Vector3.Lerp (from, endValue, p));
			});
		}

		public static Tweener DOLocalRotate (this Transform t, Vector3 endValue, float duration)
		{
			return new Tweener (t, duration, () => {
				Vector3 from = t.localRotation.eulerAngles;
				return p => t.localRotation = Quaternion.Euler (Vector3.Lerp (from, endValue, p));
			});
		}

		/// <summary>Shakes the scale, fading out, and ends where it started.</summary>
		public static Tweener DOShakeScale (this Transform t, float duration, float strength, int vibrato, float randomness)
		{
			return new Tweener (t, duration, () => {
				Vector3 from = t.localScale;
				// randomness is ignored: the shake is a fading sine applied evenly to all axes,
				// whereas DOTween shakes in random directions.
				return p => t.localScale = from * (1 + strength * (1 - p) * (float)Math.Sin (p * vibrato * 2 * Math.PI));
			});
		}

		public static Tweener DOAnchorPos (this RectTransform t, Vector2 endValue, float duration)
		{
			return new Tweener (t, duration, () => {
				Vector2 from = t.anchoredPosition;
				return p => t.anchoredPosition = Vector2.Lerp (from, endValue, p);
			});
		}

		public static Tweener DOFade (this Image image, float endValue, float duration)
		{
			return new Tweener (image, duration, () => {
				float from = image.color.a;
				return p => image.color = new Color (image.color.r, image.color.g, image.color.b, from + (endValue - from) * p);
			});
		}

		public static Tweener DOFillAmount (this Image image, float endValue, float duration)
		{
			return new Tweener (image, duration, () => {
				float from = image.fillAmount;
				return p => image.fillAmount = from + (endValue - from) * p;
			});
		}

		public static int DOKill (this Component target, bool complete = false)
		{
			return DOTween.Kill (target, complete);
		}
	}

	/// <summary>A path that the editor draws; here it takes its duration and then raises onComplete, as wired.</summary>
	public class DOTweenPath : MonoBehaviour
	{
		public float duration = 5;
		public UnityEvent onComplete = new UnityEvent ();

		public void DORestart ()
		{
			DOTween.Kill (this);
			// This moves nothing: it only waits duration seconds and then fires onComplete,
			// whereas DOTween moves the object along the drawn waypoints.
			new Tweener (this, duration, () => p => {
			}).OnComplete (onComplete.Invoke);
		}
	}
}
