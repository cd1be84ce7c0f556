/*
 * Builds the player's runtime parts in Awake and drives them each frame. Awake creates the health
 * system, a new inventory and the two handlers not set in the inspector. It then initializes all
 * five handlers with this player, hooks inventory and death events, raises OnPlayerInitialized,
 * and finally adds the default item and applies start health. Update turns wheel scrolling into
 * inventory selection and ticks four handlers in a fixed order. Controller hits lead to pickup,
 * which parents an accepted item to the player and posts a notification.
 */
using System;
using UnityEngine;
using Torrinex.Backend.ItemSystem;
using Torrinex.Backend.TweeningUtils;
using Torrinex.Core.UI;

namespace Torrinex.Core.PlayerCore
{
	/// <summary>
	/// Player class containing all references to components made using mono-attachment
	/// which are then initialized in Awake.
	/// 
	/// This class is used to sequentially create handlers and manages their lifespan end to end.
	/// </summary>
	[DefaultExecutionOrder(10)]
	public sealed class Player : MonoBehaviour
	{
		public static event Action OnPlayerInitialized;

		public VitalSystem vitals;

		//MONOBEHAVIOUR COMPONENTS
		public PlayerMovementController movementController;
		public PlayerItemEquipHandler itemEquipHandler;
		public PlayerParticleEffectsHandler particleHandler;
		public PlayerAnimationHandler animationHandler;
		public PlayerItemUseHandler itemUseHandler;

		public ItemContainer inventory;
		public PlayerAbilityCatalog abilityCatalog;
		public Item defaultItem; //for testing starter weps
		public float itemScrollSpeed = 0.6f;

		[Space]
		[SerializeField] private int _maxHealth;
		[SerializeField] private int _startHealth;


		private void Awake()
		{

			// Health starts at max here; OnPostInitialize then clamps _startHealth into range,
			// e.g. max 5 with start 8 gives 5.
			vitals = new VitalSystem(_maxHealth);
			inventory = new ItemContainer();
			animationHandler = new PlayerAnimationHandler();
			itemUseHandler = new PlayerItemUseHandler();

			movementController.Initialize(this);
			itemEquipHandler.Initialize(this);
			particleHandler.Initialize(this);
			animationHandler.Initialize(this);
			itemUseHandler.Initialize(this);

			inventory.onItemNewlyAdded += OnItemAddedToInventory;
			vitals.onDead += OnPlayerDead;

			// Raised before the default item and start health are applied, so listeners that
			// subscribe in response are already attached when those changes happen.
			OnPlayerInitialized?.Invoke();
			OnPostInitialize();
		}

		
		/// <summary>
		/// Initialize post set of events.
		/// </summary>
		private void OnPostInitialize()
		{
			inventory.Add(defaultItem);
			vitals.SetCurrentHealth(_startHealth);
		}

		private void Update()
		{
			// Wheel delta is scaled, rounded and negated: 1 × 0.6 rounds to 1 and scrolls by −1,
			// while 0.5 × 0.6 = 0.3 rounds to 0 and does not scroll.
			inventory.ScrollSelection(-Mathf.RoundToInt(Input.mouseScrollDelta.y * itemScrollSpeed));
			
			itemUseHandler.Tick();
			movementController.Tick();
			particleHandler.Tick();
			animationHandler.Tick();
		}

		private void OnDestroy()
		{
			movementController.Dispose();
			itemEquipHandler.Dispose();
			particleHandler.Dispose();
			animationHandler.Dispose();
			itemUseHandler.Dispose();
		}

		private void OnControllerColliderHit(ControllerColliderHit hit)
		{
			CheckForItemCollision(hit.transform);
		}

		private void OnPlayerDead()
		{ }

		private void OnItemAddedToInventory(Item item)
		{
			item.transform.tag = "PartOfPlayer";
		}

		/// <param name="hit"></param>
		private void CheckForItemCollision(Transform hit)
		{
			if (hit.TryGetComponent(out Item item))
			{
				PickUpItem(item);
			}
		}

		private void PickUpItem(Item item)
		{
			if (inventory.Add(item))
			{
				if (item.TryGetComponent(out Tweener tween))
					Destroy(tween);

				item.Deactivate();
				item.SetParent(transform);
				item.ResetTransform();

				NotificationManager.Instance.Push($"Item picked up [{item.data.itemName}]");
			}
		}
	}
}
