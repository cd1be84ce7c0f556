/*
 * Mirrors the settings data held by GameSettingsManager in sliders, toggles and a quality
 * dropdown. Enabling the menu copies the current data into the widgets. Disabling it writes every
 * widget back into that data and applies all settings. Changing the dropdown overrides the quality
 * level in the data at once and re-reads the widgets. ResetToFactory resets and applies the data
 * before re-reading them.
 */
using Torrinex.Backend.GameSettings;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using Torrinex.Backend.UI;
using Torrinex.Core.Extensions;
using QualitySettings = Torrinex.Backend.GameSettings.QualitySettings;

namespace Torrinex.Core.UI
{
	/// <summary>
	/// SettingsMenuUI handles all of the behavior for the settings options.
	/// Sets up all of the events associated to UI components that plethora of settings.
	/// </summary>
	public sealed class SettingsMenuUI : UIElement
	{
		[Header("Gameplay Settings")]
		[SerializeField]
		private Slider _mouseSensX;

		[SerializeField]
		private Slider _mouseSensY;

		[SerializeField]
		private Toggle _camShake;

		[Header("Quality Settings")]
		[SerializeField]
		private TMP_Dropdown _qualityLevel;

		[SerializeField]
		private Slider _shadowCasc;

		[SerializeField]
		private Slider _shadowDist;

		[SerializeField]
		private Toggle _postProcess;

		[SerializeField]
		private Toggle _bloom;

		[SerializeField]
		private Toggle _vignette;

		[SerializeField]
		private Toggle _tonemap;

		//INITIALIZE
		public override void Init()
		{
			// The dropdown listener is added after the base setup; it is the only widget here that
			// acts before the menu closes.
			base.Init();

			//events needed entirely for UI tethering to settings
			_qualityLevel.onValueChanged.AddListener(OnQualityLevelChange);
		}

		private void OnEnable()
		{
			CaptureCurrentSettingsToUI();
		}

		private void OnDisable()
		{
			UpdateSettingsData();
		}

		/// <summary>
		/// Reset to factory settings... set as event to a button.
		/// </summary>
		public void ResetToFactory()
		{
			GameSettingsManager.ResetAndApplySettings();
			CaptureCurrentSettingsToUI();
		}


		private void CaptureCurrentSettingsToUI()
		{
			SettingsData currentData = GameSettingsManager.CurrentSettingsData;

			_mouseSensX.SetValue(currentData.gameplaySettings.normMouseSensX);
			_mouseSensY.SetValue(currentData.gameplaySettings.normMouseSensY);
			_camShake.SetValue(currentData.gameplaySettings.camShakeEnabled);

			// SetValueWithoutNotify keeps this refresh from firing OnQualityLevelChange, which
			// itself calls back into this method.
			_qualityLevel.SetValueWithoutNotify((int)currentData.qualitySettings.quality);
			_shadowCasc.SetValue(currentData.qualitySettings.shadowCascades);
			_shadowDist.SetValue(currentData.qualitySettings.shadowDistance);
			_postProcess.SetValue(currentData.qualitySettings.postProcessEnabled);
			_bloom.SetValue(currentData.qualitySettings.bloomEnabled);
			_vignette.SetValue(currentData.qualitySettings.vignetteEnabled);
			_tonemap.SetValue(currentData.qualitySettings.tonemappingEnabled);

			Canvas.ForceUpdateCanvases();
		}

		/// <summary>
		/// UI to settings data
		/// </summary>
		private void UpdateSettingsData()
		{
			SettingsData currentData = GameSettingsManager.CurrentSettingsData;

			currentData.gameplaySettings.normMouseSensX = _mouseSensX.value;
			currentData.gameplaySettings.normMouseSensY = _mouseSensY.value;
			currentData.gameplaySettings.camShakeEnabled = _camShake.isOn;

			// The dropdown index is cast straight to the enum, so the option order must match the
			// enum order.
			QualitySettings.QualityLevel level = (QualitySettings.QualityLevel)_qualityLevel.value;
			// The level is set before the individual quality fields, so the slider and toggle
			// values below are written after it and are what gets applied.
			GameSettingsManager.CurrentSettingsData.qualitySettings.SetAndOverrideQualityLevel(level);
			// The cascade count is truncated: a slider value of 2.7 is stored as 2.
			currentData.qualitySettings.shadowCascades = (int)_shadowCasc.value;
			currentData.qualitySettings.shadowDistance = _shadowDist.value;
			currentData.qualitySettings.postProcessEnabled = _postProcess.isOn;
			currentData.qualitySettings.bloomEnabled = _bloom.isOn;
			currentData.qualitySettings.vignetteEnabled = _vignette.isOn;
			currentData.qualitySettings.tonemappingEnabled = _tonemap.isOn;

			GameSettingsManager.ApplyAllSettings(); //push settings to engine
		}

		private void OnQualityLevelChange(int level)
		{
			QualitySettings.QualityLevel qualityLevel = (QualitySettings.QualityLevel)level;
			GameSettingsManager.CurrentSettingsData.qualitySettings.SetAndOverrideQualityLevel(qualityLevel);
			// Re-reading the data lets the widgets show whatever the level change wrote.
			CaptureCurrentSettingsToUI();
		}
	}
}
