/*
 * A tabbed character popup that passes the high next and previous UI buttons to its tab group
 * controller, and opens on the tab chosen before it is shown. RefreshType must be called before
 * Open, because Open hands the stored OpenPopupName to the tab controller. Closing clears the
 * popup manager's select controller before the base close runs.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UICharacterTogglePopup : UIPopup
    {
        public UIShortcut LeftShortcut;
        public UIShortcut RightShortcut;
        public UICharacterTabGroupController TabGroupController;

        public override void AutoGetComponents()
        {
            TabGroupController = GetComponent<UICharacterTabGroupController>();

            LeftShortcut = this.FindComponent<UIShortcut>("Rect/Left Shortcut");
            RightShortcut = this.FindComponent<UIShortcut>("Rect/Right Shortcut");
        }

        public override void LogicUpdate()
        {
            base.LogicUpdate();

            // Tab switching runs only while the popup manager reports no left popup.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.None)
            {
                // 상위 메뉴로 이동
                if (Singleton<TSInputManager>.Instance.UIHighNextButton.CheckState(ButtonStates.ButtonDown))
                {
                    // Returning after one switch means a frame with both buttons down moves one
                    // tab forward only.
                    TabGroupController.NextTab();
                    return;
                }
                // 상위 메뉴로 이동
                if (Singleton<TSInputManager>.Instance.UIHighPreviousButton.CheckState(ButtonStates.ButtonDown))
                {
                    TabGroupController.PreviousTab();
                    return;
                }
            }
        }

        public UIPopupNames OpenPopupName
        {
            get;
            set;
        }

        public void RefreshType(UIPopupNames popupName)
        {
            OpenPopupName = popupName;
        }

        public override void Open()
        {
            base.Open();
            // Uses whatever OpenPopupName RefreshType last stored; if it was never called, the
            // property keeps its default enum value.
            TabGroupController.Open(OpenPopupName);
        }

        public override void OnClose(bool result)
        {
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Clear();
            base.OnClose(result);
        }
    }
}
