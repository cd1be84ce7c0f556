/*
 * Bobs the crosshair up and down while the player is aiming and moving, and eases it back to its
 * starting height otherwise. The movement controller comes from the first Player found during
 * Awake.
 */
using Torrinex.Core.PlayerCore;
using UnityEngine;

namespace Torrinex.Core.UI
{
	/// <summary>
	/// Hacky implementation (aim tween) fix (prototyped this during a period of migraine)
	/// </summary>
	public sealed class CrossairUI : MonoBehaviour
	{
		[SerializeField] private float _swayFrequency = 1f;
		[SerializeField] private float _swayAmplitude;
		[SerializeField] private AnimationCurve _swayCurve;

		private PlayerMovementController movementController;
		private Vector3 startPosition;
		private float _time;
		private bool _swayStart;

		private void Awake()
		{
			Player player = FindObjectOfType<Player>(true);
			movementController = player.movementController;
			startPosition = transform.localPosition;
		}

		private void Update()
		{
			if (movementController.IsStationary || !movementController.IsAiming)
			{
				LeanTween.moveLocalY(gameObject, startPosition.y, 0.25f);
				_swayStart = false;
				_time = 0f;
				return;
			}

			if (!_swayStart)
			{
				_swayStart = true;
				_time = 0f;
			}

			// _time runs from 0 to 1 and then wraps, so _swayFrequency is cycles per second: 2
			// gives one sway every half second.
			_time += Time.deltaTime * _swayFrequency;
			if (_time > 1f)
			{
				_time = 0f;
			}

			float tweenDistance = _swayCurve.Evaluate(_time) * _swayAmplitude;
			transform.localPosition = startPosition + new Vector3(0, tweenDistance, 0);
		}
	}
}
