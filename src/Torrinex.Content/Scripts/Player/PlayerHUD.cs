using Torrinex.Backend.ItemSystem;
using Torrinex.Backend.TweeningUtils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Torrinex.Core.PlayerCore
{
	/// <summary>
	/// PlayerHUD to prototype asset swapping tweening - extending on Icon toggling affect when player is selecting item: associating item icon with HUD toggle-tween.
	/// </summary>
	public sealed class PlayerHUD : MonoBehaviour
	{
		[SerializeField] private Player _player;
		[SerializeField] private Image _iconImage;
		[SerializeField] private GameObject _crossair;
		[SerializeField] private TextMeshProUGUI _lifeCountText;

		private void OnEnable()
		{
			// itemUseHandler is only assigned in Player.Awake, so non-null means the player is
			// already set up. Otherwise this waits for the static event, since this OnEnable can
			// run before Player's Awake.
			if (_player.itemUseHandler != null)
				SubscribeToPostInitializeEvents();
			else
				Player.OnPlayerInitialized += SubscribeToPostInitializeEvents;
		}

		private void OnDisable()
		{
			_player.inventory.itemSelectionChanged -= OnItemSelectionChanged;
			_player.itemUseHandler.OnItemUsed -= OnItemUsed;
			_player.vitals.onHealthModified -= OnHealthModified;
		}

		private void LateUpdate()
		{
			_crossair.SetActive(ShowCrossair());
		}

		private void SubscribeToPostInitializeEvents()
		{
			_player.inventory.itemSelectionChanged += OnItemSelectionChanged;
			_player.itemUseHandler.OnItemUsed += OnItemUsed;
			_player.vitals.onHealthModified += OnHealthModified;
			// Unsubscribes from the static event so each enable subscribes to the player events at
			// most once.
			Player.OnPlayerInitialized -= SubscribeToPostInitializeEvents;
		}


		/// <summary>
		/// Simple UI text update.
		/// </summary>
		/// <param name="newHealth"></param>
		private void OnHealthModified(float newHealth)
		{
			// The cast truncates toward zero, so a health of 2.7 shows as "x2".
			_lifeCountText.text = $"x{(int)newHealth}";
		}

		private bool ShowCrossair()
		{
			return _player.movementController.IsAiming;
		}

		private void OnItemSelectionChanged(Item newItem)
		{
			var item = newItem.data;
			_iconImage.sprite = item.icon;

			//Scale icon up/down tween
			Tweener.Run(_iconImage);
		}

		/// <summary>
		/// reads item event from Player.cs (PlayerItemUseHandler -> Player) which passes down item useType and its use successful flag.
		/// </summary>
		/// <param name="useType"></param>
		/// <param name="success"></param>
		private void OnItemUsed(ItemUseType useType, bool success)
		{
			// The crosshair tween plays only while aiming, with an Aiming-type item, and only
			// after a successful use.
			if (ShowCrossair() && useType == ItemUseType.Aiming && success)
			{
				//crossair tween hack: using a tweener singleton torun a coroutine
				Tweener.Run(_crossair.transform);
			}
		}
	}
}
