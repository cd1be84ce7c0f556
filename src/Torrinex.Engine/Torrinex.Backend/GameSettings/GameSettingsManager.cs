namespace Torrinex.Backend.GameSettings
{
	/// <summary>
	/// Holds the current settings and pushes them to the engine.
	/// </summary>
	public static class GameSettingsManager
	{
		private static SettingsData _currentSettingsData;

		public static SettingsData CurrentSettingsData => _currentSettingsData ??= new SettingsData();

		/// <summary>
		/// Pushes the quality settings to the engine.
		/// </summary>
		public static void ApplyAllSettings()
		{
			QualitySettings quality = CurrentSettingsData.qualitySettings;
			UnityEngine.QualitySettings.SetQualityLevel((int)quality.quality);
			UnityEngine.QualitySettings.shadowCascades = quality.shadowCascades;
			UnityEngine.QualitySettings.shadowDistance = quality.shadowDistance;
		}

		/// <summary>
		/// Back to factory settings, applied.
		/// </summary>
		public static void ResetAndApplySettings()
		{
			_currentSettingsData = new SettingsData();
			ApplyAllSettings();
		}
	}
}
