// Stand-in for DOTween (DG.Tweening): the members the game calls. Tweens move their values
// linearly, frame by frame in game time (StandIn.Frame), once Play is called.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public enum RotateMode
	{
		LocalAxisAdd
	}

	public class Tween
	{
		internal static readonly List<Tween> playing = new List<Tween>();
		internal float duration;
		float delay, elapsed;
		int loops = 1;
		LoopType loopType;
		bool started;
		readonly Action start;
		readonly Action<float> apply;

		/// <param name="start">Takes the start value when the tween begins.</param>
		/// <param name="apply">Sets the value for a progress from 0 to 1.</param>
		internal Tween(float duration, Action start, Action<float> apply)
		{
			this.duration = duration;
			this.start = start;
			this.apply = apply;
		}

		public Tween SetDelay(float delay)
		{
			this.delay = delay;
			return this;
		}

		/// <param name="loops">-1 loops forever.</param>
		public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		/// <summary>
		/// Here a tween does nothing until Play adds it to the playing list that Update advances.
		/// In DOTween, a new tween or Sequence starts playing by itself unless autoplay is turned
		/// off.
		/// </summary>
		public Tween Play()
		{
			if (!playing.Contains(this))
			{
				playing.Add(this);
			}
			return this;
		}

		public void Kill() => playing.Remove(this);

		internal virtual void Goto(float position)
		{
			if (!started)
			{
				started = true;
				start();
			}
			// Progress is applied unchanged, with no easing. DOTween's default ease is OutQuad, so
			// durations match but the values in between differ.
			apply(duration > 0f ? Mathf.Clamp(position / duration, 0f, 1f) : 1f);
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tween tween in playing.ToArray())
			{
				tween.elapsed += deltaTime;
				float t = tween.elapsed - tween.delay;
				if (t < 0f)
				{
					continue;
				}
				int loop = tween.duration > 0f ? (int)(t / tween.duration) : 0;
				bool done = tween.loops >= 0 && loop >= tween.loops;
				if (done)
				{
					playing.Remove(tween);
					loop = tween.loops - 1;
				}
				float position = done ? tween.duration : t - loop * tween.duration;
				// A yoyo runs every other loop backwards.
				tween.Goto(tween.loopType == LoopType.Yoyo && loop % 2 == 1 ? tween.duration - position : position);
			}
		}
	}

	public class Sequence : Tween
	{
		readonly List<(Tween tween, float at)> items = new List<(Tween, float)>();
		float lastAt;

		internal Sequence() : base(0f, null, null)
		{
		}

		public Sequence Append(Tween tween)
		{
			lastAt = duration;
			return Join(tween);
		}

		public Sequence Join(Tween tween)
		{
			items.Add((tween, lastAt));
			duration = Math.Max(duration, lastAt + tween.duration);
			return this;
		}

		internal override void Goto(float position)
		{
			foreach (var (tween, at) in items)
			{
				tween.Goto(Mathf.Clamp(position - at, 0f, tween.duration));
			}
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence() => new Sequence();
	}

	public static class ShortcutExtensions
	{
		public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float from = 0f;
			return new Tween(duration, () => from = target.alpha, p => target.alpha = from + (endValue - from) * p);
		}

		public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			Vector3 from = default;
			return new Tween(duration, () => from = target.localPosition,
				p => target.localPosition = new Vector3(from.x, from.y + (endValue - from.y) * p, from.z));
		}

		/// <summary>LocalAxisAdd: turns by endValue from the start rotation, about the local axes.</summary>
		public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			Quaternion from = default;
			return new Tween(duration, () => from = target.localRotation, p => target.localRotation = from * Quaternion.Euler(endValue * p));
		}
	}
}
