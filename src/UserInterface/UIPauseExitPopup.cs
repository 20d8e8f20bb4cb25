/*
 * Runs a Yes/No confirmation popup for leaving the pause menu. Awake registers click handlers on
 * the buttons, so AutoGetComponents must have filled both fields first. AutoSetting links the two
 * buttons' select indices for left and right navigation. Yes sends the move-to-title event, and No
 * despawns the front popup and activates the pause popup again.
 */
using UnityEngine;
using UnityEngine.Events;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIPauseExitPopup : UIPopup
    {
        public TSUIPointerEventButton YesButton;
        public TSUIPointerEventButton NoButton;

        #region 자동 할당

        public override void AutoGetComponents()
        {
            YesButton = this.FindComponent<TSUIPointerEventButton>("Rect/Yes Button");
            NoButton = this.FindComponent<TSUIPointerEventButton>("Rect/No Button");
        }

        protected override void Awake()
        {
            base.Awake();

            YesButton.RegisterClickEvent(Yes);
            NoButton.RegisterClickEvent(No);
        }

        #endregion

        public override void AutoSetting()
        {
            YesButton.SelectIndex = 10000;
            // Worked values: Yes gets 10000 and points right to 10001, which No takes as its own
            // index. No points left to 10000, so left and right alternate between the two buttons.
            YesButton.SelectRightIndex = (YesButton.SelectIndex + 1);

            NoButton.SelectIndex = YesButton.SelectRightIndex;
            NoButton.SelectLeftIndex = (NoButton.SelectIndex - 1);
        }

        public override void Activate()
        {
            base.Activate();

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                // Starts gamepad selection at 10000, the Yes button's index set in AutoSetting.
                UIManager.Instance.PopupManager.SelectController.RefreshOpen(10000, PointerEvents);
            }
        }

        public override void Open()
        {
            ResetTextColor();
            base.Open();
        }

        public void ResetTextColor()
        {
            YesButton.NameText.ResetTextColor();
            NoButton.NameText.ResetTextColor();
        }

        public void Yes()
        {
            GlobalEvent.Send(GlobalEventType.MOVE_TO_TITLE);
        }

        public void No()
        {
            // Despawn comes first, then the pause popup's Activate runs so it sets up selection
            // again once this popup is gone.
            UIManager.Instance.PopupManager.DespawnWindowFirstPopup();
            UIManager.Instance.PopupManager.PausePopup.Activate();
        }
    }
}
