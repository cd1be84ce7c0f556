using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Torrinex.Backend
{
	/// <summary>
	/// Game state: pausing, resuming, reloading the level and quitting.
	/// </summary>
	public sealed class GameManager : PersistentSingletonMonobehaviour<GameManager>
	{
		public static event Action OnGamePaused;
		public static event Action OnGameResumed;

		public static bool IsPaused { get; private set; }

		public void PauseGame()
		{
			Time.timeScale = 0f;
			IsPaused = true;
			OnGamePaused?.Invoke();
		}

		public void ResumeGame()
		{
			Time.timeScale = 1f;
			IsPaused = false;
			OnGameResumed?.Invoke();
		}

		/// <summary>
		/// Loads the active scene again, with time running.
		/// </summary>
		public static void ReloadScene()
		{
			Time.timeScale = 1f;
			IsPaused = false;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}

		public void QuitGame()
		{
			Application.Quit();
		}
	}
}
