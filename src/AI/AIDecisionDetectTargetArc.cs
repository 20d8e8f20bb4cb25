/*
 * Extends target detection with a facing-dependent arc. After the base decision passes, it places
 * a detection origin in front of the character, finds a character within Radius, and can reject it
 * when a platform lies between them. A found target is accepted only when it is in front and
 * inside the allowed angle. Plain mode uses one AngleRange above and below, while custom mode has
 * separate up and down limits. The origin, target position and direction live in inherited fields
 * that each Detect call refreshes.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIDecisionDetectTargetArc : AIDecisionDetectTarget
    {
        //---------------------------------------------------------------------
        // AIDecisionDetectTargetArc
        //---------------------------------------------------------------------
        public float Radius = 3f;

        public float AngleRange = 30f;    // 정면에서 이 범위까지 타겟을 추적합니다
        /// <summary>
        /// Inverts the facing direction used for both the arc and the origin offset.
        /// </summary>
        public bool IsFlipX;
        public bool IsIgnoreWall = true;
        public bool IsCustem;
        public float AngleUpRange = 30f;    // 커스텀 시 적용 - 위쪽 각도 범위
        public float AngleDownRange = 30f;    // 커스텀 시 적용 - 아래쪽 각도 범위

        public Vector3 DetectionOriginOffset = new Vector3(0f, 0f, 0f);    // 캐릭터 센터에서 원점 감지를 오프셋합니다

        /// <summary>
        /// Absolute angle from the origin to the target, refreshed on each detection.
        /// </summary>
        private float _angle;
        private Vector3 _facingDirection;

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------
        public override void AutoNaming()
        {
        }

        //---------------------------------------------------------------------
        // Method
        //---------------------------------------------------------------------
        public override bool Decide(out int index)
        {
            if (!base.Decide(out index))
            {
                return false;
            }

            if (!Detect())
            {
                return false;
            }
            return true;
        }

        protected bool Detect()
        {
            SetFacingDirection();
            // Example: at position (4, 2), facing left, with offset (1, 0.5), the origin becomes
            // (3.5, 2.5). Only half the x offset is applied, and the y offset is never mirrored.
            _raycastOrigin.x = position.x + (_facingDirection.x * DetectionOriginOffset.x * 0.5f);
            _raycastOrigin.y = position.y + DetectionOriginOffset.y;

            _detectedCharacter = DetectCharacterWithinRadius(Radius);

            if (_detectedCharacter != null)
            {
                _angle = TSAngleEx.ToAngle(_targetPosition, _raycastOrigin, false);
                // The range checks treat an angle near 0 as straight ahead when facing left, and
                // near 180 as straight ahead when facing right.
                _angle = Mathf.Abs(_angle);

                // When walls count, a platform hit ends detection before any angle test.
                if (!IsIgnoreWall)
                {
                    if (TryTargetBetweenWall(_targetDirection, _distanceToTarget))
                    {
                        return false;
                    }
                }

                if (!IsCustem)
                {
                    if (DetectInAngleRange())
                    {
                        return true;
                    }
                }
                else
                {
                    if (DetectInCustomAngleRange())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool TryTargetBetweenWall(Vector3 targetDirection, float distance)
        {
            // The mask is the Platforms layer only. The ray starts at the transform, not at the shifted
            // detection origin.
            RaycastHit2D hit2D = Physics2D.Raycast(transform.position, targetDirection, distance, TSLayers.Mask.Platforms);
            if (hit2D.collider != null)
            {
                return true;
            }
            return false;
        }

        private bool DetectInAngleRange()
        {
            if (_facingDirection.x < 0f)    // 왼쪽을 봤다면
            {
                if (_raycastOrigin.x < _targetPosition.x)    // 타겟을 등진 경우
                {
                    return false;
                }
                // Example: AngleRange 30, facing left, accepts an _angle of 20 and rejects 40.
                if (_angle > AngleRange)
                {
                    return false;
                }
            }
            if (_facingDirection.x > 0f)    // 오른쪽을 봤다면
            {
                if (_raycastOrigin.x > _targetPosition.x)    // 타겟을 등진 경우
                {
                    return false;
                }
                // Example: AngleRange 30, facing right: an _angle of 160 gives 20 and passes,
                // while 140 gives 40 and fails.
                if ((180f - _angle) > AngleRange)
                {
                    return false;
                }
            }

            // A target that passes the geometry still has to pass the base check on the detected
            // character.
            if (DetectTargetCharacter(_detectedCharacter))
            {
                return true;
            }

            return false;
        }

        private bool DetectInCustomAngleRange()
        {
            // Abs lets a negative AngleDownRange act like its positive value.
            float angleDownRange = Mathf.Abs(AngleDownRange);

            if (_facingDirection.x < 0f)    // 왼쪽을 봤다면
            {
                if (_raycastOrigin.x < _targetPosition.x)    // 타겟을 등진 경우
                {
                    return false;
                }

                // A target at exactly the origin's height skips both limits and passes the angle
                // test.
                if (_raycastOrigin.y < _targetPosition.y)    // 캐릭터보다 타겟이 위쪽에 있다면
                {
                    if (_angle > AngleUpRange)
                    {
                        return false;
                    }
                }
                else if (_raycastOrigin.y > _targetPosition.y)    // 캐릭터보다 타겟이 아래쪽에 있다면
                {
                    if (_angle > angleDownRange)
                    {
                        return false;
                    }
                }
            }
            else if (_facingDirection.x > 0f)    // 오른쪽을 봤다면
            {
                if (_raycastOrigin.x > _targetPosition.x)    // 타겟을 등진 경우
                {
                    return false;
                }

                if (_raycastOrigin.y < _targetPosition.y)    // 캐릭터보다 타겟이 위쪽에 있다면
                {
                    if ((180f - _angle) > AngleUpRange)
                    {
                        return false;
                    }
                }
                else if (_raycastOrigin.y > _targetPosition.y)    // 캐릭터보다 타겟이 아래쪽에 있다면
                {
                    if ((180f - _angle) > angleDownRange)
                    {
                        return false;
                    }
                }
            }

            if (DetectTargetCharacter(_detectedCharacter))
            {
                return true;
            }

            return false;
        }

        private void SetFacingDirection()
        {
            // Only the sign of this direction's x is read, to pick the side and to mirror the x
            // offset.
            if (Owner.IsFacingRight)
            {
                if (IsFlipX)
                {
                    _facingDirection = -transform.right;
                }
                else
                {
                    _facingDirection = transform.right;
                }
            }
            else
            {
                if (IsFlipX)
                {
                    _facingDirection = transform.right;
                }
                else
                {
                    _facingDirection = -transform.right;
                }
            }
        }
    }
}
