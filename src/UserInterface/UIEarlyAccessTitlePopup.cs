/*
 * Closes this early-access title popup when either submit button is pressed, blocking further
 * input before closing with a failure result; the close handler adds nothing beyond the base
 * popup.
 */
using ObmeRix.Setting;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
    public class UIEarlyAccessTitlePopup : UIPopup {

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
        }
    }
}
