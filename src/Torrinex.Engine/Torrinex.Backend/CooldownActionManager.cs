using System;
using System.Collections.Generic;
using UnityEngine;

namespace Torrinex.Backend
{
	/// <summary>
	/// Calls registered actions once their cooldown has run out.
	/// </summary>
	public sealed class CooldownActionManager : PersistentSingletonMonobehaviour<CooldownActionManager>
	{
		private readonly List<CooldownAction> _actions = new List<CooldownAction>();

		/// <summary>
		/// Calls <paramref name="onComplete"/> once <paramref name="seconds"/> have passed, game time or, when <paramref name="unscaledTime"/>, real time;
		/// <paramref name="onTick"/>, when given, gets the seconds left each frame.
		/// </summary>
		public void RegisterAction(Action onComplete, Action<float> onTick, float seconds, bool unscaledTime)
		{
			_actions.Add(new CooldownAction { onComplete = onComplete, onTick = onTick, remaining = seconds, unscaledTime = unscaledTime });
		}

		private void Update()
		{
			foreach (CooldownAction action in _actions.ToArray())
			{
				action.remaining -= action.unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
				action.onTick?.Invoke(Math.Max(action.remaining, 0f));
				if (action.remaining <= 0f)
				{
					_actions.Remove(action);
					action.onComplete?.Invoke();
				}
			}
		}

		private sealed class CooldownAction
		{
			public Action onComplete;
			public Action<float> onTick;
			public float remaining;
			public bool unscaledTime;
		}
	}
}
