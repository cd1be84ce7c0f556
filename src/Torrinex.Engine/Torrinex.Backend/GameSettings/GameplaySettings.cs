/*
 * Gameplay preferences; CameraShaker skips every shake while camShakeEnabled is false.
 */
using System;

namespace Torrinex.Backend.GameSettings
{
	[Serializable]
	public sealed class GameplaySettings
	{
		public float normMouseSensX = 0.5f;
		public float normMouseSensY = 0.5f;
		public bool camShakeEnabled = true;
	}
}
