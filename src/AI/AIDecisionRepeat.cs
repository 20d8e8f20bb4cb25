/*
 * A decision that passes a bounded number of times in a row, then fails once and starts counting
 * again. The counter is kept per instance and reset on initialization.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 반복 결정입니다.
    /// </summary>
    public class AIDecisionRepeat : AIDecision
    {
        public enum RepeatConditions
        {
            Infinitly = 0,
            Randomly = 1
        }

        /// <summary>
        /// With the default of 0, TryRepeat never succeeds, so this decision never passes.
        /// </summary>
        public int RepeatMaxCount = 0;
        public RepeatConditions RepeatCondition = RepeatConditions.Infinitly;

        private int _repeatCount = 0;

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// If the base check fails, the counter is left unchanged.
        /// </summary>
        public override bool Decide(out int index)
        {
            if (base.Decide(out index))
            {
                if (TryRepeat())
                {
                    // Counts successes. For example, with RepeatMaxCount 3 and Infinitly, it
                    // returns true, true, true, then false.
                    _repeatCount++;

                    return true;
                }
                else
                {
                    // Reset on the first refusal, so the next streak begins at zero.
                    _repeatCount = 0;
                }
            }

            return false;
        }

        public override void Initialization()
        {
            base.Initialization();
            _repeatCount = 0;
        }

        private bool TryRepeat()
        {
            if (_repeatCount < RepeatMaxCount)
            {
                switch (RepeatCondition)
                {
                    case RepeatConditions.Infinitly:
                        return true;

                    // Each repeat has its own coin flip, so a Randomly streak can end before
                    // RepeatMaxCount.
                    case RepeatConditions.Randomly:
                        if (TSRandomEx.GetBoolValue())
                        {
                            return true;
                        }

                        break;

                    default:
                        break;
                }
            }

            return false;
        }
    }
}
