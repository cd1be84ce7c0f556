using System;

namespace Torrinex.Core.PlayerCore
{
	/// <summary>
	/// This class is an utility catalog containing serialized strings as identifiers (for read-only buttons that need to be unlocked upon game progression),
	/// there are probably better ways of doing this (it is not scripable and is easy to hardcode coding style).
	/// This is used to unlock UI components before and after gameplay progression.
	/// </summary>
	[Serializable]
	public sealed class PlayerAbilityCatalog
	{
		public PlayerAbility[] abilities;

		public event Action<string> onAbilityUnlocked;

		/// <summary>
		/// Calling with no arguments gives an empty array. Only an explicit null leaves abilities
		/// unassigned.
		/// </summary>
		public PlayerAbilityCatalog(params string[] abilityIdentifiers)
		{
			if (abilityIdentifiers == null)
				return;

			abilities = new PlayerAbility[abilityIdentifiers.Length];

			for (int i = 0; i < abilityIdentifiers.Length; ++i)
			{
				abilities[i] = new PlayerAbility(abilityIdentifiers[i], false);
			}
		}

		/// <summary>
		/// Unlock and invokes unlock events.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool UnlockAbility(string id)
		{
			// Only the first entry with a matching id is unlocked. The event fires even if that
			// entry was already unlocked.
			foreach (PlayerAbility ability in abilities)
			{
				if (ability.id == id)
				{
					ability.unlocked = true;
					onAbilityUnlocked?.Invoke(id);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Replays every unlocked id, so listeners that subscribe late can catch up.
		/// </summary>
		public void ForceNotifyOnAbilityUnlockedListeners()
		{
			foreach (PlayerAbility ab in abilities)
			{
				if (ab.unlocked)
				{
					onAbilityUnlocked?.Invoke(ab.id);
				}
			}
		}

		public bool IsUnlocked(string id)
		{
			for (int i = 0; i < abilities.Length; ++i)
			{
				// Returns the first match. An unknown id reads as locked.
				if (abilities[i].id == id)
					return abilities[i].unlocked;
			}
			return false;
		}

		[Serializable]
		public class PlayerAbility
		{
			public string id;
			public bool unlocked;

			public PlayerAbility(string id, bool unlocked = false)
			{
				this.id = id;
				this.unlocked = unlocked;
			}
		}
	}

}
