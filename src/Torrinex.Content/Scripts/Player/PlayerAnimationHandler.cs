/*
 * Drives the player's Animator from movement and inventory state. Initialize looks up a child
 * Animator, including inactive ones. Only if one is found does it cache the aim layer index,
 * subscribe to the movement controller's two jump events and the inventory's selection event, and
 * set the flag that lets Tick push the normalized move speed each frame.
 */
using Torrinex.Backend.ItemSystem;
using UnityEngine;

namespace Torrinex.Core.PlayerCore
{
	/// <summary>
	/// Animation handler for the player, expects Player class to initialize it and
	/// manage its lifespan from awake to destruction.
	/// </summary>
	public sealed class PlayerAnimationHandler : IMonoComponentAttachment<Player>
	{
		private Player _player;
		private Animator _animator;
		private ItemContainer _playerInventory;
		private PlayerMovementController _movementController;
		private bool _initSuccessful;
		private int _aimLayerIndex;

		public void Initialize(Player player)
		{
			_player = player;
			_animator = player.GetComponentInChildren<Animator>(true);
			_playerInventory = player.inventory;

			// Without an Animator no events are subscribed and _initSuccessful stays false, so
			// Tick does nothing.
			if (!_animator)
			{
				Debug.LogWarning("init failure: player does not have an animator component.");
				return;
			}

			_aimLayerIndex = _animator.GetLayerIndex("AimLayer");

			_movementController = player.movementController;
			_movementController.OnFirstJump += Anim_OnFirstJumpTriggered;
			_movementController.OnSecondJump += Anim_OnSecondJumpTriggered;

			_playerInventory.itemSelectionChanged += Anim_ItemSelection;

			_initSuccessful = true;
		}

		public void Dispose()
		{
			Debug.Log("Disposing PlayerAnimationHandler");
		}

		public void Tick()
		{
			//prevent running if inititialization fails
			if (!_initSuccessful)
				return;

			Anim_Movement();
		}

		private void Anim_ItemSelection(Item selectedItem)
		{
			// Aiming items bring the aim layer to full weight (1); every other use type drops it
			// to 0.
			if (selectedItem.data.useType == ItemUseType.Aiming)
			{
				_animator.SetLayerWeight(_aimLayerIndex, 1f);
			}
			else
			{
				_animator.SetLayerWeight(_aimLayerIndex, 0f);
			}
		}

		private void Anim_Movement()
		{
			_animator.SetFloat("NormalizedMoveSpeed", _movementController.NormalizedMoveSpeed);
		}

		private void Anim_OnFirstJumpTriggered()
		{
			_animator.SetTrigger("Jump1");
		}

		private void Anim_OnSecondJumpTriggered()
		{
			_animator.SetTrigger("Jump2");
		}

	}
}
