using System;

namespace Torrinex.Backend.GameSettings
{
	/// <summary>
	/// Graphics settings; each quality level has a preset for the others.
	/// </summary>
	[Serializable]
	public sealed class QualitySettings
	{
		public enum QualityLevel
		{
			Low,
			Medium,
			High,
			Ultra
		}

		private static readonly int[] _PRESET_SHADOW_CASCADES = { 1, 2, 4, 4 };
		private static readonly float[] _PRESET_SHADOW_DISTANCES = { 25f, 50f, 100f, 150f };

		public QualityLevel quality;
		public int shadowCascades;
		public float shadowDistance;
		public bool postProcessEnabled;
		public bool bloomEnabled;
		public bool vignetteEnabled;
		public bool tonemappingEnabled;

		public QualitySettings()
		{
			SetAndOverrideQualityLevel(QualityLevel.High);
		}

		/// <summary>
		/// Sets the level and overrides the other settings with its preset.
		/// </summary>
		public void SetAndOverrideQualityLevel(QualityLevel level)
		{
			quality = level;
			shadowCascades = _PRESET_SHADOW_CASCADES[(int)level];
			shadowDistance = _PRESET_SHADOW_DISTANCES[(int)level];
			postProcessEnabled = level >= QualityLevel.Medium;
			vignetteEnabled = level >= QualityLevel.Medium;
			bloomEnabled = level >= QualityLevel.High;
			tonemappingEnabled = level >= QualityLevel.High;
		}
	}
}
