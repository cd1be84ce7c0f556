using System;
using System.Collections.Generic;

namespace Torrinex.Backend.ItemSystem
{
	/// <summary>
	/// Inventory: the items held and which one is selected.
	/// </summary>
	public sealed class ItemContainer
	{
		public event Action<Item> onItemNewlyAdded;
		public event Action<Item> itemSelectionChanged;

		private readonly List<Item> _items = new List<Item>();
		private int _selectedIndex;

		public int Count => _items.Count;

		/// <summary>
		/// Adds an item not held yet; the first item added becomes the selection.
		/// </summary>
		public bool Add(Item item)
		{
			if (item == null || _items.Contains(item))
				return false;

			_items.Add(item);
			onItemNewlyAdded?.Invoke(item);

			if (_items.Count == 1)
			{
				_selectedIndex = 0;
				itemSelectionChanged?.Invoke(item);
			}
			return true;
		}

		public Item GetSelectedItem()
		{
			return _items.Count > 0 ? _items[_selectedIndex] : null;
		}

		/// <summary>
		/// Moves the selection by <paramref name="offset"/>, wrapping around.
		/// </summary>
		public void ScrollSelection(int offset)
		{
			if (offset == 0 || _items.Count == 0)
				return;

			_selectedIndex = ((_selectedIndex + offset) % _items.Count + _items.Count) % _items.Count;
			itemSelectionChanged?.Invoke(_items[_selectedIndex]);
		}

		/// <summary>
		/// Removes the selected item; the one before it becomes the selection.
		/// </summary>
		public void RemoveSelectedItem()
		{
			if (_items.Count == 0)
				return;

			_items.RemoveAt(_selectedIndex);
			_selectedIndex = Math.Max(_selectedIndex - 1, 0);

			if (_items.Count > 0)
			{
				itemSelectionChanged?.Invoke(_items[_selectedIndex]);
			}
		}
	}
}
