/*
 * Each tick, sets Brain.AttackPosition to the brain target's position plus an offset. The offset
 * is mirrored by which side of this component the target is on, and OffsetArea is added.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 대상의 주변을 공격 지점으로 설정합니다.
    /// </summary>
    public class TSActionSetAttackPoint : AIAction
    {
        public Vector3 Offset;
        public Vector2 OffsetArea;

        private Vector3 _attackPosition;

        public override void AutoNaming()
        {
        }

        public override void PerformAction()
        {
            // With no target, the previous AttackPosition stays in place.
            if (Brain.Target != null)
            {
                _attackPosition = Brain.Target.position;
                _attackPosition += GetOffset();

                Brain.AttackPosition = _attackPosition;
            }
        }

        private Vector3 GetOffset()
        {
            // Compares the target's position, already stored in _attackPosition, with this
            // component's position. A target to the right gets Offset.FlipX(), and one at equal x
            // or to the left gets Offset as is.
            if (_attackPosition.x > position.x)
            {
                return Offset.FlipX() + OffsetArea.GetVector3Value();
            }

            return Offset + OffsetArea.GetVector3Value();
        }
    }
}
