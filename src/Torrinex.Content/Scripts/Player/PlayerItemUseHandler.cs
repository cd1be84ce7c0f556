using Torrinex.Backend.InputSystem;
using Torrinex.Backend.ItemSystem;
using System;
using UnityEngine;

namespace Torrinex.Core.PlayerCore
{
	/// <summary>
	/// ItemUseHandlers contains logic for item uses by type: Aiming, Passive, both which feed into the Player HUD
	/// through the OnItemUsed event invincation.
	/// </summary>
	public sealed class PlayerItemUseHandler : IMonoComponentAttachment<Player>
	{
		[SerializeField] private Transform _rightHandNode;

		public event Action<ItemUseType, bool> OnItemUsed;

		private Player _player;

		/// <summary>
		/// This is evaluated on every access, so ItemUseLogic queries the inventory several times
		/// per frame.
		/// </summary>
		private Item SelectedItem { get => _player.inventory.GetSelectedItem(); }

		public void Initialize(Player player)
		{
			_player = player;
		}

		public void Dispose()
		{
			Debug.Log("Disposing PlayerItemUseHandler");
		}

		public void Tick()
		{
			ItemUseLogic();
		}

		private void ItemUseLogic()
		{
			// With nothing selected, input is not read at all.
			if (SelectedItem == null)
				return;

			//using control logic based on use type (various options like: left click, right click, etc...) (using input events)
			if (InputManager.InputProvider.PrimaryUse)
			{
				ItemUseType useType = SelectedItem.data.useType;
				object context = GetUseContext(SelectedItem);
				bool success = SelectedItem.Use(context);
				// Fires on every primary use press, whether or not Use succeeded.
				OnItemUsed?.Invoke(useType, success);
			}
		}

		/// <summary>
		/// Aiming items receive a boxed bool holding IsAiming, Passive items receive the Player,
		/// and any other type receives null.
		/// </summary>
		private object GetUseContext(Item item)
		{
			switch (item.data.useType)
			{
				case ItemUseType.Aiming:
					{
						return _player.movementController.IsAiming;
					}
				case ItemUseType.Passive:
					{
						return _player;
					}
			}

			return null;
		}

	}
}
