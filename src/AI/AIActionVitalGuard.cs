/*
 * On state entry, sets the active flag of each listed vital guard by index. This class does not
 * override OnExitState, so those flags stay as they were set.
 */
using System;
using UnityEngine;

namespace ObmeRix.AI {
    public class AIActionVitalGuard : AIAction {
        [Serializable]
        public struct VitalGuard {
            public int Index;
            public bool IsActive;
        }

        public VitalGuard[] Guards;

        public override void OnEnterState() {
            base.OnEnterState();
            if (Guards == null || Guards.Length == 0) {
                return;
            }
            for (int i = 0; i < Guards.Length; i++) {
                // Entries are applied in order, so a repeated Index ends with the last entry's
                // IsActive.
                Owner.MyVital.SetGuardActive(Guards[i].Index, Guards[i].IsActive);
            }
        }

        public override void PerformAction() {
        }
    }
}
