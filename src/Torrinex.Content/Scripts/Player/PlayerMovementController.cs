/*
 * Drives a CharacterController from input on each Tick. It rebuilds horizontal velocity from
 * camera-relative input, turns the body toward the movement or, while aiming, toward the camera,
 * and then applies gravity, jumping and the move. Grounded and speed values come from the previous
 * frame's move. Initialize must run before Tick, because it caches the controller, camera and
 * transform and subscribes to ability unlocks. Unlocking "double-jump" raises the jump limit from
 * one to two, and Dispose removes the subscription.
 */
using System;
using UnityEngine;
using Torrinex.Backend.InputSystem;

namespace Torrinex.Core.PlayerCore
{
    [Serializable]
    public sealed class PlayerMovementController : IMonoComponentAttachment<Player>
    {
        [SerializeField] private float _walkSpeed = 5f;
        [SerializeField] private float _runSpeed = 8f;
        [SerializeField] private float _angularSpeed = 22f;
        [SerializeField] private float _aimAngularSpeed = 30f;
        [SerializeField] private float _jumpSpeed = 7f;
        [SerializeField] private float _gravity = -20f;
        [SerializeField] private Transform _orientation;

        // Properties
        public float CurrentMoveSpeed { get; private set; }
        /// <summary>
        /// This is the ratio to run speed: walking at the default 5 against 8 gives 0.625, and full
        /// sprint gives 1.
        /// </summary>
        public float NormalizedMoveSpeed { get; private set; }
        public bool IsStationary { get; private set; }
        public bool IsGrounded { get; private set; }
        public bool IsSprinting { get; private set; }
        public bool IsWalking { get; private set; }
        public bool IsAiming { get; private set; }

        public event Action OnFirstJump = null;
        public event Action OnSecondJump = null;

        // Fields
        private Player _player = null;
        private Camera _mainCamera = null;
        private CharacterController _controller = null;
        private Transform _transform = null;
        private Vector3 _inputDirection = Vector3.zero;
        private Vector3 _velocity = Vector3.zero;
        private int _maxJumpCount = 1;
        /// <summary>
        /// Speed cap chosen from sprint input. It starts at walk speed and changes only while
        /// grounded.
        /// </summary>
        private float _maxMoveSpeed = 0f;
        private int _jumpCount = 0;

        // ---- IMonoComponent ---- //
        public void Initialize(Player player)
        {
            _player = player;
            _transform = player.transform;
            _controller = player.GetComponent<CharacterController>();
            _mainCamera = Camera.main;
            _maxMoveSpeed = _walkSpeed;

            _player.abilityCatalog.onAbilityUnlocked += OnPlayerAbilityUnlocked;
        }

        public void Dispose()
        {
            Debug.Log($"Disposing {nameof(PlayerMovementController)}");
            _player.abilityCatalog.onAbilityUnlocked -= OnPlayerAbilityUnlocked;
        }

        private void OnPlayerAbilityUnlocked(string id)
        {
            if (id == "double-jump")
            {
                _maxJumpCount = 2;
            }
        }

        public void Tick()
        {
            // Order matters: values read last frame's state, input sets the velocity and direction
            // that orientation then uses, and motion runs last. InputEvaluation reads IsAiming
            // before UpdateOrientation updates it, so the view direction lags aiming by one frame.
            UpdateValues();
            InputEvaluation();
            UpdateOrientation();
            ApplyMotion();
        }

        // ---- PRIVATE METHODS ---- //
        private void UpdateValues()
        {
            CurrentMoveSpeed = new Vector2(_velocity.x, _velocity.z).magnitude;
            NormalizedMoveSpeed = CurrentMoveSpeed / _runSpeed;
            IsStationary = _inputDirection.magnitude <= 0.001f;
            IsGrounded = _controller.isGrounded;
            // Both sprint and walk require movement input and ground contact, so both are false in
            // the air.
            IsSprinting = _maxMoveSpeed == _runSpeed && !IsStationary && IsGrounded;
            IsWalking = _maxMoveSpeed == _walkSpeed && !IsStationary && IsGrounded;
        }
        
        private void ApplyMotion()
        {
            // Gravity
            if (!IsGrounded)
            {
                _velocity.y += _gravity * Time.deltaTime;
            }
            else
            {
                // A small downward speed keeps the next Move pressing into the ground, so
                // isGrounded stays true. It is set before JumpLogic so that a jump can overwrite
                // it in the same frame.
                _velocity.y = -0.5f;
            }

            // Jump
            JumpLogic();
            
            // Final Move
            _controller.Move(_velocity * Time.deltaTime);
        }

        private void JumpLogic()
        {
            // Restore if grounded
            if (_jumpCount > 0 && IsGrounded)
            {
                _jumpCount = 0;
            }
            
            // if jump count has been exceeded, return
            if (_jumpCount >= _maxJumpCount)
            {
                return;
            }
            
            // if jump inpit pressed
            if (InputManager.InputProvider.Jump)
            {
                ++_jumpCount;
                if (_jumpCount == 1)
                {
                    OnFirstJump?.Invoke();
                }
                else if (_jumpCount == 2)
                {
                    OnSecondJump?.Invoke();
                }
                Jump(_jumpSpeed);
            }
        }

        private void Jump(float speed)
        {
            _velocity.y = speed;
        }

        private void InputEvaluation()
        {
            float hor = InputManager.InputProvider.RawInputX;
            float ver = InputManager.InputProvider.RawInputZ;

            _orientation.forward = CalculateViewDirection();

            // Input direction
            _inputDirection = (_orientation.forward * ver + _orientation.right * hor).normalized;
            if (IsGrounded)
            {
                if (InputManager.InputProvider.Sprint)
                {
                    _maxMoveSpeed = _runSpeed;
                }
                else
                {
                    _maxMoveSpeed = _walkSpeed;
                }
            }
            
            // Final direction
            _velocity = Vector3.up * _velocity.y + _inputDirection * _maxMoveSpeed;
        }

        private void UpdateOrientation()
        {
            if (InputManager.InputProvider.Aim)
            {
                IsAiming = true;
                Vector3 desiredTransform = new Vector3(_mainCamera.transform.forward.x, 0, _mainCamera.transform.forward.z);
                // The Slerp factor is speed times frame time, for example 30 × 0.016 ≈ 0.48 of the
                // remaining turn per frame. Slerp clamps it at 1.
                _transform.forward = Vector3.Slerp(_transform.forward, desiredTransform, _aimAngularSpeed * Time.deltaTime);
            }
            else
            {
                IsAiming = false;
                if (!IsStationary)
                {
                    _transform.forward = Vector3.Slerp(_transform.forward, _inputDirection, _angularSpeed * Time.deltaTime);
                }
            }
        }
        
        private Vector3 CalculateViewDirection()
        {
            if (IsAiming)
            {
                // While aiming, movement follows the body's facing. Otherwise it uses the flat
                // direction from the camera to the player.
                return _transform.forward;
            }
            Vector3 cameraPos = new Vector3(_mainCamera.transform.position.x, 0, _mainCamera.transform.position.z);
            Vector3 playerPos = new Vector3(_transform.position.x, 0, _transform.position.z);
            return (playerPos - cameraPos).normalized;
        }
    }
}
