/*
 * A slider paired with a text field. Moving the slider writes its value to the field, cut to two
 * decimals. Submitting the field parses and clamps the text, then sets the slider without raising
 * onValueChanged.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Torrinex.Core.UI
{
	/// <summary>
	/// Modified slider.
	/// </summary>
	public sealed class SliderUI : Slider
	{
		[SerializeField] 
		private TMP_InputField _inputField;

		protected override void Start()
		{
			base.Start();
			_inputField.onSubmit.AddListener(WriteToSliderRaw);
			onValueChanged.AddListener(WriteToInputRaw);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			UpdateValue(value);
		}

		public void UpdateValue(float floatValue)
		{
			WriteToInputRaw(floatValue);
			WriteToSliderRaw(floatValue.ToString());
		}

		private void WriteToSliderRaw(string stringValue)
		{
			float parsedFloat = ParseInput(stringValue);
			Set(parsedFloat, false);
			WriteToInputRaw(parsedFloat);
		}

		private void WriteToInputRaw(float floatValue)
		{
			// Truncates toward zero: 0.4567 becomes 45.67, then 45, then 0.45; −0.456 becomes
			// −0.45.
			floatValue = ((int)(floatValue * 100.0f)) / 100f;
			_inputField.SetTextWithoutNotify(floatValue.ToString());
		}

		private float ParseInput(string input)
		{
			// Unparsable text keeps the current value; parsed text is clamped, e.g. 150 with a max
			// of 100 gives 100.
			if (float.TryParse(input, out float result))
			{
				return Math.Clamp(result, minValue, maxValue);
			}
			//else
			return value;
		}
	}
}
