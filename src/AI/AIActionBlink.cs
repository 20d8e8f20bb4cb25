/*
 * Starts a named blink on the owner when the state is entered and stops the blink animation when
 * it is left. The enum and the string field mirror each other in editor hooks.
 */
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI {
    public class AIActionBlink : AIAction {
        public BlinkNames BlinkName;
        public string BlinkString;

        public override void AutoNaming() {
        }

        public override void AutoSetting() {
            // None leaves BlinkString unchanged.
            if (BlinkName != BlinkNames.None) {
                BlinkString = BlinkName.ToString();
            }
        }

        private void OnValidate() {
            // Runs in the editor after field edits; BlinkName is passed by ref with BlinkString to
            // TSEnumEx.ConvertTo.
            TSEnumEx.ConvertTo<BlinkNames>(ref BlinkName, BlinkString, false);
        }

        public override void OnEnterState() {
            base.OnEnterState();
            if (Owner != null && Owner.Blink != null && Owner != null) {
                Owner.Blink.StartBlink(BlinkName);
            }
        }

        public override void OnExitState() {
            base.OnExitState();
            if (Owner != null) {
                // Stopping goes through CharacterAnimator rather than Owner.Blink, so it needs
                // CharacterAnimator set on the owner.
                Owner.CharacterAnimator.StopBlinkAnimation();
            }
        }

        public override void PerformAction() {
        }
    }
}
