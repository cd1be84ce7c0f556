/*
 * Physics projectile that picks a flight direction at launch and pushes itself with one impulse.
 * It destroys itself after five seconds, or on its first trigger contact with anything not tagged
 * as the player. On impact it spawns a short-lived particle and shakes the camera harder the
 * closer the impact is to the camera horizontally. Init must run first, because it stores the
 * camera that the impact code reads.
 */
using UnityEngine;
using Torrinex.Backend.InputSystem;

namespace Torrinex.Core.Items
{
    [RequireComponent(typeof(Rigidbody))]
    public sealed class Projectile : MonoBehaviour
    {
        private const float _LIFETIME = 5f;
        
        [SerializeField] private GameObject _impactParticle = null;
        [SerializeField] private float _startSpeed = 38f;
        [SerializeField] private float _camShakeIntensity = 2f;
        [SerializeField] private float _camShakeDuration = .1f;
        [SerializeField] private float _maxShakeDistance = 0f;
        [SerializeField] private AnimationCurve _shakeReduction = null;

        private Camera _camera = null;
        private RaycastHit _rayHit = new RaycastHit();
        private Vector3 _shootDir = Vector3.zero;
        private bool _isRayHit = false;
        private static readonly Vector3 _FAR_CLIP_DIRECTION_SHIFT = new Vector3(0, 300f, 0);

        public void Init(Vector3 projectileForward, Camera camera, bool shootForward)
        {
            _camera = camera;
            Ray ray = camera.ScreenPointToRay(InputManager.InputProvider.Cursor);
            _isRayHit = Physics.Raycast(ray, out _rayHit);
            Vector3 shootDir = projectileForward;
            
            // When not shooting forward, it aims at whatever the cursor ray hits. If nothing is
            // hit, it aims at a point built from the ray direction scaled by the far clip distance
            // and lifted 300 units. Either result is normalized, while the forward case uses the
            // given vector as is.
            if (!shootForward)
            {
                if (_isRayHit)
                {
                    shootDir = _rayHit.point - transform.position;
                }
                else
                {
                    shootDir = (ray.direction * camera.farClipPlane) + _FAR_CLIP_DIRECTION_SHIFT - transform.position;
                }
                shootDir.Normalize();
            }
            
            transform.forward = shootDir;
            // An impulse changes the velocity at once by _startSpeed divided by the body's mass.
            GetComponent<Rigidbody>().AddForce(_startSpeed * shootDir, ForceMode.Impulse);
                
            Invoke(nameof(DestroySelf), _LIFETIME);
        }
        
        private void OnTriggerEnter(Collider other)
        {
            if (other.tag == "PartOfPlayer" || other.tag == "Player")
            {
                return;
            }
            OnImpact(other);
        }

        private void OnImpact(Collider col)
        {
            GameObject impactParticleGO = Instantiate(_impactParticle);
            Vector3 closestPointOnBounds = col.ClosestPointOnBounds(transform.position);
            impactParticleGO.transform.position = closestPointOnBounds;
            Destroy(impactParticleGO, 0.15f);
            
            // Gradual camera shake based on distance
            Vector2 projectilePlane = new Vector2(transform.position.x, transform.position.z);
            Vector2 camPlane = new Vector2(_camera.transform.position.x, _camera.transform.position.z);
            // This is a ratio of squared horizontal distances. An impact 10 units from the camera
            // with a max of 20 gives 100 / 400 = 0.25, so the curve is sampled at 0.75.
            float distant = Vector2.SqrMagnitude(projectilePlane - camPlane) / (_maxShakeDistance * _maxShakeDistance);
            CameraShaker.ShakeLocked(_shakeReduction.Evaluate(1f - distant) * _camShakeIntensity, _camShakeDuration);
            
            DestroySelf();
        }

        private void DestroySelf()
        {
            Destroy(gameObject);
        }
    }
}
