using UnityEngine;

namespace Torrinex.Backend.ItemSystem
{
	/// <summary>
	/// Shared description of an item.
	/// </summary>
	public sealed class ItemData : ScriptableObject
	{
		public string itemName;
		public ItemUseType useType;
		public Sprite icon;
	}
}
