// Stand-in for LeanTween: linear tweens on unscaled time, advanced by the stand-in's frame loop. Not the library.
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class LTDescr
{
	internal GameObject target;
	internal float duration, elapsed;
	internal Action<float> progress;
	internal Action<float> onUpdate;
	internal Action onComplete;

	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		// Handlers add up in this stub, and so do those of setOnComplete; LeanTween's own setters
		// replace the earlier handler.
		this.onUpdate += onUpdate;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete += onComplete;
		return this;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr value(float from, float to, float time)
	{
		LTDescr tween = Add(null, time);
		tween.progress = t => tween.onUpdate?.Invoke(from + (to - from) * t);
		return tween;
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr tween = Add(gameObject, time);
		Vector3 from = gameObject.transform.localScale;
		tween.progress = t => gameObject.transform.localScale = Vector3.Lerp(from, to, t);
		return tween;
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		LTDescr tween = Add(gameObject, time);
		Transform transform = gameObject.transform;
		float from = transform.localPosition.y;
		tween.progress = t => transform.localPosition = new Vector3(transform.localPosition.x, from + (to - from) * t, transform.localPosition.z);
		return tween;
	}

	private static LTDescr Add(GameObject target, float time)
	{
		var tween = new LTDescr { target = target, duration = time };
		tweens.Add(tween);
		return tween;
	}

	internal static void Update(float unscaledDeltaTime)
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.target is not null && tween.target == null)
			{
				tweens.Remove(tween);
				continue;
			}
			tween.elapsed += unscaledDeltaTime;
			float t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
			tween.progress(t);
			if (t >= 1f)
			{
				tweens.Remove(tween);
				tween.onComplete?.Invoke();
			}
		}
	}
}
