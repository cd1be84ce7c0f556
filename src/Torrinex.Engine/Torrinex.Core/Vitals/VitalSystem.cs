/*
 * Tracks current and maximum health, raising an event on each change and one event on death. Each
 * current-health update is clamped to 0 through max. Reaching 0 marks the system dead, after which
 * both setters do nothing.
 */
using System;
using UnityEngine;

namespace Torrinex.Core
{
	/// <summary>
	/// Alternative HP system, takes a custom max HP input.
	/// </summary>
	[Serializable]
	public sealed class VitalSystem
	{
		public event Action<float> onHealthModified;
		public event Action<float> onMaxHealthModified;
		public event Action onDead;

		private bool _isDead;
		private float _health;
		private float _maxHealth;

		public VitalSystem(float maxHealth)
		{
			SetMaxHealth(maxHealth);
			_health = maxHealth;
		}

		public void AddMaxHealth(float value)
		{
			SetMaxHealth(_maxHealth + value);
		}

		public void SetMaxHealth(float value)
		{
			if (_isDead)
				return;

			// Current health is not re-clamped here, so lowering max can leave it above the new
			// max until the next health update.
			_maxHealth = value;
			onMaxHealthModified?.Invoke(_maxHealth);
		}

		public void SetCurrentHealth(float value)
		{
			if (_isDead)
				return;

			// E.g. with max 10, a value of 15 becomes 10, and −3 becomes 0, which triggers onDead
			// after onHealthModified.
			_health = Math.Clamp(value, 0, _maxHealth);
			onHealthModified?.Invoke(_health);

			if (_health <= 0 && !_isDead)
			{
				_isDead = true;
				onDead?.Invoke();
			}
		}

		public void AddHealth(float value)
		{
			SetCurrentHealth(_health + value);
		}

		public float GetHealthNormalized() { return _health / _maxHealth; }
		public float GetHealthPercentage() { return GetHealthNormalized() * 100; }
		public float GetHealth() { return _health; }
		public float MaxHealth() { return _maxHealth; }
		public bool IsDead() { return _isDead; }

	}
}
