/*
 * Connects the pause key and the pause-menu buttons to GameManager, and opens panels under a root
 * UIElement by name. OnGamePaused shows the "pause" child on its own and records it. OnGameResumed
 * clears the record and deactivates the whole tree.
 */
using System.Collections.Generic;
using Torrinex.Backend;
using Torrinex.Backend.InputSystem;
using Torrinex.Backend.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Torrinex.Core.UI
{
	/// <summary>
	/// pauseUI references a navigation and interaction model using UIElement.
	/// </summary>
	public sealed class PauseMenuUI : MonoBehaviour
	{
		[SerializeField] private UIElement _root;
		private readonly Stack<string> _activeUIStack = new();

		public void OnEnable()
		{
			GameManager.OnGamePaused += OnGamePause;
			GameManager.OnGameResumed += OnGameResume;
		}

		private void OnDisable()
		{
			GameManager.OnGamePaused -= OnGamePause;
			GameManager.OnGameResumed -= OnGameResume;
		}

		private void Update()
		{
			if (InputManager.InputProvider.PauseGame)
			{
				if (GameManager.IsPaused)
				{
					// When already paused, the key calls PopDeactivate on the root and resumes
					// only if it returns true.
					if (_root.PopDeactivate())
					{
						GameManager.Instance.ResumeGame();
					}
				}
				else
				{
					GameManager.Instance.PauseGame();
				}
			}
		}

		private void OnGamePause()
		{
			if (_root.ActivateChildExclusive("pause"))
			{
				_activeUIStack.Push("pause");
			}
		}

		public void OnClickedSettings()
		{
			if (_root.ActivateChildExclusive("settings"))
			{
				_activeUIStack.Push("settings");
			}
		}

		private void OnGameResume()
		{
			_activeUIStack.Clear();
			_root.DeactivateRecursively();
		}

		public void OnClickedResume()
		{
			GameManager.Instance.ResumeGame();
		}

		public void OnClickedRestart()
		{
			GameManager.ReloadScene();
		}

		public void OnClickedQuit()
		{
			GameManager.Instance.QuitGame();
		}
	}
}
