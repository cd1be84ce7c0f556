/*
 * Ranged weapon item that spawns a projectile at a set origin on each accepted Use, then refuses
 * further shots until a delayed reset runs. The Use argument must be a boxed bool saying whether
 * the player is aiming. The projectile receives it inverted, as its shoot-forward flag.
 */
using UnityEngine;
using Torrinex.Backend;
using Torrinex.Backend.ItemSystem;

namespace Torrinex.Core.Items
{
    public sealed class Item_WeaponRanged : Item
    {
        [Space]
        [SerializeField, Range(0.0001f, 5f)] private float _fireRate = 1.5f;
        [SerializeField] private GameObject _projectilePrefab = null;
        [SerializeField] private Transform _projectileOrigin = null;
        
        private Camera _mainCamera = null;
        private bool _readyToFire = true;

        private void Awake()
        {
            _mainCamera = Camera.main;
        }

        public sealed override bool Use(object isAiming)
        {
            if (_readyToFire)
            {
                Fire((bool)isAiming);
                return true;
            }
            else
            {
                return false;
            }
        }

        private void Fire(bool isAiming)
        {
            _readyToFire = false;
            AudioManager.Instance.PlayOnce(AudioManager.Instance.sfx_shoot);
            GameObject projectileGO = Instantiate(_projectilePrefab, _projectileOrigin.position, _projectileOrigin.rotation);
            Projectile projectile = projectileGO.GetComponent<Projectile>();
            projectile.Init(_projectileOrigin.forward, _mainCamera, !isAiming);
            // The cooldown is 1 / _fireRate seconds, so the default 1.5 gives about 0.67 s. The
            // Range minimum keeps the divisor above zero.
            Invoke(nameof(ResetFire), 1 / _fireRate);
        }

        private void ResetFire()
        {
            _readyToFire = true;
        }
    }
}
