using System;
using UnityEngine;
using Torrinex.Backend.ItemSystem;

namespace Torrinex.Core.PlayerCore
{
	/// <summary>
	/// Logic class
	/// </summary>
	[Serializable]
	public sealed class PlayerItemEquipHandler : IMonoComponentAttachment<Player>
	{
		[SerializeField] private Transform _rightHandNode;

		private Player _player;
		private Item _selectedItem;

		public void Initialize(Player player)
		{
			_player = player;
			_player.inventory.itemSelectionChanged += Equip_OnItemSelectionChanged;
		}

		public void Tick()
		{ }

		public void Dispose()
		{
			Debug.Log("Disposing PlayerItemEquipHandler");
		}

		private void Equip_OnItemSelectionChanged(Item selectedItem)
		{
			// Reselecting the same item does not deactivate it. Only a switch to a different item
			// unequips the previous one.
			if (_selectedItem != null && _selectedItem != selectedItem)
			{
				UnequipItem(_selectedItem);
			}

			// Only Aiming items are placed in the hand. Other selected items stay in whatever
			// state pickup left them, which is deactivated.
			if (selectedItem.data.useType == ItemUseType.Aiming)
			{
				EquipItem(selectedItem, _rightHandNode);
			}

			_selectedItem = selectedItem;
		}

		/// <summary>
		/// Equips an item to an arbitrary equip node.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="equipNode"></param>
		private void EquipItem(Item item, Transform equipNode)
		{
			// The item is parented to the node first, then activated, then reset.
			item.SetParent(equipNode);
			item.Activate();
			item.ResetTransform();
		}

		/// <summary>
		/// Internal logic for unequipping an item.
		/// </summary>
		/// <param name="item"></param>
		private void UnequipItem(Item item)
		{
			item.Deactivate();
		}
	}
}
