using System;

namespace Torrinex.Backend.GameSettings
{
	/// <summary>
	/// All settings, with factory values when new.
	/// </summary>
	[Serializable]
	public sealed class SettingsData
	{
		public GameplaySettings gameplaySettings = new GameplaySettings();
		public QualitySettings qualitySettings = new QualitySettings();
	}
}
