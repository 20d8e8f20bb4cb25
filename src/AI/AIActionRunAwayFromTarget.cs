/*
 * Moves the owner directly away from the brain's target while the target is within
 * MinimumDistance. It stops at ledges or walls on the facing side. The Animator bool named by
 * AnimatorParameter mirrors whether the owner is moving, and it is updated every frame and cleared
 * on exit.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI {
    public class AIActionRunAwayFromTarget : AIAction {
        /// <summary>
        /// Fleeing happens only at or inside this distance; farther away the owner stands still.
        /// </summary>
        public float MinimumDistance = 1f;
        public float MovementSpeedMultiplier = 1.0f;
        public string AnimatorParameter = "Tracking";
        public Vector3 Offset;
        public bool AvoidFalling = true;
        public bool AvoidWall = true;

        private Vector3 _raycastOrigin;
        private RaycastHit2D _raycastHit2D;
        private float _holeDetectionRaycastLength;
        private bool _isMoving;

        public override void AutoNaming() {
        }

        public override void OnEnterState() {
            base.OnEnterState();
            // Initialization runs here when HorizontalMovement is still unset, because the next
            // lines use it.
            if (Owner.HorizontalMovement == null)
            {
                Initialization();
            }

            StopMove();
            Owner.HorizontalMovement.SetMovementSpeedMultiplier(MovementSpeedMultiplier);
        }

        public override void OnExitState() {
            base.OnExitState();
            _isMoving = false;
            StopMove();
            Owner.HorizontalMovement.ResetMovementSpeedMultiplier();
            Owner.Animator.UpdateAnimatorBoolIfExists(AnimatorParameter, _isMoving, true);
        }

        public override void PerformAction() {
            Move();
        }

        protected virtual void Move() {
            // The branches are checked in order, and each stop branch leaves _isMoving false
            // through StopMove.
            if (Brain.Target == null) {
                StopMove();
            } else if (CheckForHoles() || CheckForWall()) {
                StopMove();
            } else if (Vector3.Distance(Owner.position, Brain.Target.position) > MinimumDistance) {
                StopMove();
            } else if (Owner.position.x < Brain.Target.position.x) {
                Owner.HorizontalMovement.SetHorizontalMove(-1f);
                _isMoving = true;
            } else {
                Owner.HorizontalMovement.SetHorizontalMove(1f);
                _isMoving = true;
            }

            // This runs after every branch, so the Animator bool always matches this frame's
            // result.
            Owner.Animator.UpdateAnimatorBoolIfExists(AnimatorParameter, _isMoving, true);
        }

        private void StopMove() {
            if (Owner.HorizontalMovement != null) {
                Owner.HorizontalMovement.ResetHorizontalMove();
            }

            _isMoving = false;
        }

        protected bool CheckForHoles() {
            if (AvoidFalling && Owner.Controller.State.IsGrounded) {
                SetRaycastOrigin();
                // The ray reaches half the collider height plus 0.5; example: a height of 2 gives
                // 1.5.
                _holeDetectionRaycastLength = Owner.Controller.ColliderSize.y * 0.5f + 0.5f;
                _raycastHit2D = Physics2D.Raycast(_raycastOrigin, -transform.up, _holeDetectionRaycastLength, Owner.Controller.ObstacleMask);
                if (!_raycastHit2D) {
                    return true;
                }
            }

            return false;
        }

        private bool CheckForWall() {
            // The check uses the facing side, not the movement direction chosen in Move.
            if (AvoidWall) {
                if (Owner.IsFacingRight) {
                    if (Owner.Controller.State.IsCollidingRight) {
                        return true;
                    }
                } else {
                    if (Owner.Controller.State.IsCollidingLeft) {
                        return true;
                    }
                }
            }

            return false;
        }

        private void SetRaycastOrigin() {
            _raycastOrigin = Owner.position;
            if (Owner.IsFacingRight) {
                // Example: Bounds.x 1 and ColliderOffset.x 0.1 put the origin 0.6 ahead when
                // facing right; facing left subtracts the same 0.6.
                _raycastOrigin += ((Owner.Controller.Bounds.x * 0.5f) + Owner.Controller.ColliderOffset.x) * transform.right;
                _raycastOrigin += Owner.Controller.ColliderOffset.y * transform.up;
            } else {
                _raycastOrigin -= ((Owner.Controller.Bounds.x * 0.5f) + Owner.Controller.ColliderOffset.x) * transform.right;
                _raycastOrigin += Owner.Controller.ColliderOffset.y * transform.up;
            }

            // Offset is added in world space after the facing-based shift.
            _raycastOrigin += Offset;
        }
    }
}
