/*
 * Sets a shortcut element's label to "Tracking" when the cast button reads button-up, but only
 * while a character is selected. LogicUpdate checks the input on each call.
 */
using UnityEngine;
using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix.UserInterface
{
    public class UIWorldMapTrackingShortcut : XBehaviour
    {
        public UIShortcutElement ShortcutElement;

        public QuestNames Name;
        public VCharacter ChracterInfo
        {
            get
            {
                // This is read from GameApp each time it is accessed, so the null check in
                // RefreshTracking sees the current selection.
                return GameApp.GetSelectedCharacter();
            }
        }


        public override void AutoGetComponents()
        {
            ShortcutElement = GetComponentInChildren<UIShortcutElement>();
        }

        public void LogicUpdate()
        {
            if (Singleton<TSInputManager>.Instance.Cast1Button.CheckState(ButtonStates.ButtonUp))
            {
                RefreshTracking();
            }
        }

        public void RefreshTracking()
        {
            if (ChracterInfo != null)
            {
                ShortcutElement.TextString = "Tracking";
                ShortcutElement.SetStringText();
            }
        }
    }
}
