/*
 * Patrols an NPC along the x axis around its start position, alternating between moving to a
 * random target and waiting a random time. FixedUpdate either steps toward the target or counts
 * down the wait. Arriving sets a new wait from WaitTimeRange, and when the wait expires a new
 * target is picked, facing flips and the animator IsMoving flag is set.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// NPC 패트럴(순찰) 스크립트
    /// </summary>
    public class NPCPatrolMovement : MonoBehaviour
    {
        // 컴포넌트
        public Animator Animator;

        // Configurable
        public Vector2 Range;
        public Vector2 WaitTimeRange;
        public float MinDistance = 0.1f;

        // Cached
        private bool _isMoving;
        private Vector2 _originPosition;
        private Vector2 _targetPosition;
        private float _waitTime;

        private void Start()
        {
            _originPosition = transform.position;
            // This target is replaced before use: _waitTime starts at 0, so the first FixedUpdate
            // ends the wait at once and StartMove picks another target.
            SetRandomTargetPosition();
        }

        private void FixedUpdate()
        {
            if (_isMoving)
            {
                MoveToTarget();
                return;
            }

            WaitAtTarget();
        }

        private void MoveToTarget()
        {
            transform.position = Vector2.MoveTowards(transform.position, _targetPosition, Time.fixedDeltaTime);

            if (Vector2.Distance(transform.position, _targetPosition) < MinDistance)
            {
                StopMove();
            }
        }

        private void WaitAtTarget()
        {
            _waitTime -= Time.fixedDeltaTime;
            if (_waitTime <= 0f)
            {
                StartMove();
            }
        }

        private void StartMove()
        {
            SetRandomTargetPosition();

            // 방향 전환
            if (_targetPosition.x > transform.position.x)
            {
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
            // 일정 시간 대기 후 재시작
            _waitTime = TSRandomEx.Range(WaitTimeRange.x, WaitTimeRange.y);
            _isMoving = false;
            Animator.UpdateAnimatorBoolIfExists("IsMoving", _isMoving, true);
        }

        private void SetRandomTargetPosition()
        {
            // Only x is offset, drawn from Range.x and Range.y and measured from the origin rather
            // than the current position, so every target stays at the start height.
            _targetPosition = _originPosition + new Vector2(TSRandomEx.Range(Range.x, Range.y), 0f);
        }

        #region Debug

        private void OnDrawGizmosSelected()
        {
            // The gizmo is centred on the current position, not the origin, and its width is the
            // difference between the Range bounds.
            TSGizmoEx.DrawGizmoRectangle(transform.position, new Vector2(Range.x.GetDifference(Range.y), 0.1f));
        }
        #endregion Debug
    }
}
