using Torrinex.Core.UI;
using UnityEngine.UI;

namespace Torrinex.Core.Extensions
{
	public static class UIExtensions
	{
		/// <summary>
		/// Sets the slider's value; a SliderUI shows it in its input field too.
		/// </summary>
		public static void SetValue(this Slider slider, float value)
		{
			if (slider is SliderUI sliderUI)
			{
				sliderUI.UpdateValue(value);
			}
			else
			{
				slider.value = value;
			}
		}

		public static void SetValue(this Toggle toggle, bool value)
		{
			toggle.isOn = value;
		}
	}
}
