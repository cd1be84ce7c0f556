/*
 * Punches a transform's scale up to 1.2 and back over 0.2 seconds of unscaled time, so it also
 * plays while paused; each Run starts a coroutine on one Tweener object made on first need.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Torrinex.Backend.TweeningUtils
{
	/// <summary>
	/// Punch tweens (scale up and back) run as coroutines on one shared Tweener.
	/// </summary>
	public sealed class Tweener : MonoBehaviour
	{
		private const float _PUNCH_SCALE = 1.2f;
		private const float _PUNCH_DURATION = 0.2f;

		private static Tweener _instance;

		public static void Run(Image image)
		{
			Run(image.transform);
		}

		public static void Run(Transform target)
		{
			if (_instance == null)
			{
				_instance = new GameObject(nameof(Tweener)).AddComponent<Tweener>();
			}
			_instance.StartCoroutine(Punch(target));
		}

		private static IEnumerator Punch(Transform target)
		{
			for (float time = 0f; time < _PUNCH_DURATION && target != null; time += Time.unscaledDeltaTime)
			{
				// Half a sine wave: at time 0.1 the scale peaks at 1.2.
				target.localScale = Vector3.one * (1f + (_PUNCH_SCALE - 1f) * Mathf.Sin(Mathf.PI * time / _PUNCH_DURATION));
				yield return null;
			}

			if (target != null)
			{
				// Always ends at exactly 1, whatever the scale was before.
				target.localScale = Vector3.one;
			}
		}
	}
}
