/*
 * Plays footstep debris particles only while the movement controller reports sprinting, and stops
 * them otherwise. Initialize takes the controller from the player, so that player's
 * movementController must already be set.
 */
using System;
using UnityEngine;

namespace Torrinex.Core.PlayerCore
{
    [Serializable]
    public sealed class PlayerParticleEffectsHandler : IMonoComponentAttachment<Player>
    {
        [SerializeField] private ParticleSystem _footstepDebris;
        
        // Fields
        private Player _player = null;
        private PlayerMovementController _movementController = null;
        
        public void Initialize(Player player)
        {
            _player = player;
            _movementController = player.movementController;
        }

        public void Tick()
        {
            Particle_FootstepDebris();
        }

        public void Dispose()
        {
            Debug.Log($"Disposing {nameof(PlayerParticleEffectsHandler)}");
        }

        private void Particle_FootstepDebris()
        {
            if (_movementController.IsSprinting)
            {
                // Checking isStopped avoids calling Play again on every sprinting frame, while
                // Stop runs on every frame without sprinting.
                if(_footstepDebris.isStopped)
                    _footstepDebris.Play();
            }
            else
            {
                _footstepDebris.Stop();
            }
        }
    }
}
