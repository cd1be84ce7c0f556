using System.Collections;
using Torrinex.Backend.GameSettings;
using UnityEngine;

namespace Torrinex.Core
{
	/// <summary>
	/// Shakes the main camera it sits on around its position; while a shake runs the camera is locked to it,
	/// so it returns exactly where it was.
	/// </summary>
	public sealed class CameraShaker : MonoBehaviour
	{
		private static CameraShaker _instance;

		private bool _isShaking;

		private void Awake()
		{
			_instance = this;
		}

		public static void ShakeLocked(float intensity, float duration)
		{
			if (!GameSettingsManager.CurrentSettingsData.gameplaySettings.camShakeEnabled || _instance == null || _instance._isShaking)
				return;

			_instance.StartCoroutine(_instance.Shake(intensity, duration));
		}

		private IEnumerator Shake(float intensity, float duration)
		{
			_isShaking = true;
			Vector3 origin = transform.position;

			for (float time = 0f; time < duration; time += Time.deltaTime)
			{
				transform.position = origin + Random.insideUnitSphere * intensity;
				yield return null;
			}

			transform.position = origin;
			_isShaking = false;
		}
	}
}
