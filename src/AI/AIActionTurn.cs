/*
 * Flips the owner's facing on every PerformAction, as long as an owner is set.
 */
using UnityEngine;

namespace ObmeRix.AI {
    public class AIActionTurn : AIAction {
        public override void AutoNaming() {
        }

        public override void PerformAction() {
            if (Owner != null) {
                Owner.Flip();
            }
        }
    }
}
