/*
 * Moves the owner's blink to the position named by BlinkName on every PerformAction, when the
 * owner has a Blink. BlinkString and BlinkName are kept in step by the editor hooks.
 */
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI {
    public class AIActionSetBlinkPosition : AIAction {
        public BlinkNames BlinkName;
        public string BlinkString;

        public override void AutoSetting() {
            if (BlinkName != BlinkNames.None) {
                BlinkString = BlinkName.ToString();
            }
        }

        #region Auto -

        public override void AutoNaming() {
        }

        #endregion

        private void OnValidate() {
            TSEnumEx.ConvertTo<BlinkNames>(ref BlinkName, BlinkString, false);
        }

        /// <summary>
        /// Overridden with an empty body, so base initialization does not run for this action.
        /// </summary>
        public override void Initialization() {
        }

        public override void PerformAction() {
            if (Owner != null && Owner.Blink != null) {
                Owner.Blink.SetBlinkPosition(BlinkName);
            }
        }
    }
}
