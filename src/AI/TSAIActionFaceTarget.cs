/*
 * Each tick, turns the owner toward the brain's target, or away from it when IsReverse is set,
 * unless the horizontal gap is under MinimumDistance.
 */
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 대상을 바라보도록 합니다.
    /// </summary>
    public class TSAIActionFaceTarget : AIAction
    {
        public float MinimumDistance;

        public bool IsReverse;

        public override void AutoNaming()
        {
        }

        public override void PerformAction()
        {
            Face();
        }

        protected virtual void Face()
        {
            if (Brain.Target == null)
            {
                return;
            }

            // Nearly equal x positions leave the facing unchanged, so a target almost straight
            // above or below does not cause repeated turning.
            if (Mathf.Abs(transform.position.x - Brain.Target.position.x) < MinimumDistance)
            {
                return;
            }

            if (IsReverse)
            {
                Owner.UnfaceTarget();
            }
            else
            {
                Owner.FaceToTarget();
            }
        }
    }
}
