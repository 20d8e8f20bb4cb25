/*
 * Closes this early-access result popup with a failure result when either submit button is
 * pressed, blocking input first, and on any close calls Suicide on the player's life vital.
 */
using ObmeRix.Setting;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
    public class UIEarlyAccessResultPopup : UIPopup {

        public override void LogicUpdate() {
            base.LogicUpdate();

            if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonDown) ||
                Singleton<TSInputManager>.Instance.UISubmit2Button.CheckState(ButtonStates.ButtonDown)) {
                StartBlockInput();
                CloseWithFailure();
            }
        }

        public override void OnClose(bool result) {
            base.OnClose(result);

            Singleton<CharacterManager>.Instance.Player.MyVital.Life.Suicide();
        }
    }
}
