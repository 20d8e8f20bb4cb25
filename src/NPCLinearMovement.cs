/*
 * Moves an NPC once in a straight line toward a destination captured at Start, while an animator
 * IsMoving flag follows the motion. Nothing moves until StartMove is called, which faces the
 * target by flipping horizontal scale. FixedUpdate then steps toward the target until it is within
 * MinDistance.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// NPC 이동 스크립트
    /// </summary>
    public class NPCLinearMovement : MonoBehaviour
    {
        // 컴포넌트
        public Animator Animator;

        // Configurable
        public Transform DestinationPoint;
        public float MinDistance = 0.1f;

        // Cached
        private bool _isMoving;
        private Vector2 _originPosition;
        private Vector2 _targetPosition;

        private void Start()
        {
            _originPosition = transform.position;
            // Read once, so moving DestinationPoint later does not change the path, though the
            // gizmo still draws to it.
            _targetPosition = DestinationPoint.position;
        }

        private void FixedUpdate()
        {
            if (_isMoving)
            {
                MoveToTarget();
            }
        }

        private void MoveToTarget()
        {
            // The step is fixedDeltaTime, so the speed is one unit per second, for example 0.02
            // units per tick at a 0.02 s fixed step.
            transform.position = Vector2.MoveTowards(transform.position, _targetPosition, Time.fixedDeltaTime);

            if (Vector2.Distance(transform.position, _targetPosition) < MinDistance)
            {
                StopMove();
            }
        }

        public void StartMove()
        {
            // 방향 전환
            if (_targetPosition.x > transform.position.x)
            {
                // When the x values are equal, neither branch runs and the current facing is kept.
                transform.localScale = new Vector3(1f, 1f);
            }
            else if (_targetPosition.x < transform.position.x)
            {
                transform.localScale = new Vector3(-1, 1f);
            }

            // 이동
            _isMoving = true;
            Animator.UpdateAnimatorBoolIfExists("IsMoving", _isMoving, true);
        }

        private void StopMove()
        {
            _isMoving = false;
            Animator.UpdateAnimatorBoolIfExists("IsMoving", _isMoving, true);
        }

        #region Debug

        private void OnDrawGizmosSelected()
        {
            TSGizmoEx.DrawGizmoLine(transform.position, DestinationPoint.position);
            TSGizmoEx.DrawGizmoCross(DestinationPoint.position, 0.2f);
        }
        #endregion Debug
    }
}
