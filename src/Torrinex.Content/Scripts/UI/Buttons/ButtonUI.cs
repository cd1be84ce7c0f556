/*
 * A Button that scales itself with LeanTween. Pointer enter grows it to _tweenScaleUp on every
 * axis, while pointer exit, deselect and submit shrink it back to 1, each over _scaleDuratoin
 * seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Torrinex.Core.UI
{
	public sealed class ButtonUI : Button
	{
		//FIELDS
		[SerializeField]
		private float _tweenScaleUp = 1.12f;
		[SerializeField]
		private float _scaleDuratoin = 0.15f;
		private Vector3 _targetScale;

		protected override void Awake()
		{
			base.Awake();
			// With the default 1.12 this is (1.12, 1.12, 1.12).
			_targetScale = Vector3.one * _tweenScaleUp;
			UndoTween();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			UndoTween();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			base.OnDeselect(eventData);
			TweenOut();
		}

		public override void OnSubmit(BaseEventData eventData)
		{
			base.OnSubmit(eventData);
			TweenOut();
		}

		public override void OnPointerEnter(PointerEventData eventData)
		{
			base.OnPointerEnter(eventData);
			TweenIn();
		}

		public override void OnPointerExit(PointerEventData eventData)
		{
			base.OnPointerExit(eventData);
			TweenOut();
		}

		private void TweenOut()
		{
			LeanTween.scale(gameObject, Vector3.one, _scaleDuratoin);
		}

		private void TweenIn()
		{
			LeanTween.scale(gameObject, _targetScale, _scaleDuratoin);
		}

		private void UndoTween()
		{
			// Set directly rather than tweened, so the button is at rest size right after Awake
			// and when disabled.
			transform.localScale = Vector3.one;
		}

	}
}
