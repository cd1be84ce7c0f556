/*
 * Shows a single notification panel by filling a horizontal Image from the left, and hides it by
 * running the fill back to 0 before deactivating the object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Torrinex.Core.UI
{
	/// <summary>
	/// Contains logic and methods that allows the NotificationManager class to consume and display notifications.
	/// </summary>
	[RequireComponent(typeof(Mask))]
	[RequireComponent(typeof(Image))]
	public sealed class NotificationUI : MonoBehaviour
	{
		[SerializeField] private float _transitionDuration = 0.2f;
		[SerializeField] private TextMeshProUGUI _text;

		private Image _image;
		private bool _isChangingActiveState;

		public bool IsActive { get => gameObject.activeSelf; }

		private void Awake()
		{
			_image = GetComponent<Image>();
			_image.type = Image.Type.Filled;
			_image.fillMethod = Image.FillMethod.Horizontal;
			_image.fillOrigin = 0;
		}

		private void Start()
		{
			gameObject.SetActive(false);
		}

		public void Show(string message)
		{
			_text.text = message;
			Activate();
		}

		public void Activate()
		{
			// While a fill transition runs, further Activate or Deactivate calls are dropped; Show
			// still replaces the text in that case.
			if (_isChangingActiveState)
				return;

			_isChangingActiveState = true;
			// The fill is reset first so the reveal starts from empty.
			_image.fillAmount = 0;
			gameObject.SetActive(true);

			LeanTween.value(0f, 1f, _transitionDuration)
			.setOnUpdate((t) =>
			   {
				   _image.fillAmount = t;
			   })
			   .setOnComplete(() =>
			   {
				   _isChangingActiveState = false;
			   });
		}

		public void Deactivate()
		{
			if (_isChangingActiveState)
				return;

			_isChangingActiveState = true;

			LeanTween.value(1f, 0f, _transitionDuration)
			.setOnUpdate((t) =>
			   {
				   _image.fillAmount = t;
			   })
			   .setOnComplete(() =>
			   {
				   _isChangingActiveState = false;
				   // The object turns off only after the fill reaches 0, so IsActive stays true
				   // through the fade-out.
				   gameObject.SetActive(false);
			   });
		}

	}
}
