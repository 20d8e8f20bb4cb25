/*
 * A simpler HUD slot holding an icon, a shortcut and a clickable for one action. It keeps no skill
 * data and registers no events, and its helpers enable or disable the icon and shortcut together.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class HUDCommandTrigger : XBehaviour
    {
        public ActionNames ActionName = ActionNames.None;
        public string NameString;
        public Image IconImage = null;
        public UIShortcut Shortcut = null;
        public UIClickable Clickable = null;


        public override void AutoGetComponents()
        {
            IconImage = this.FindComponent<Image>("Icon Image");

            Shortcut = GetComponentInChildren<UIShortcut>();
            Clickable = GetComponentInChildren<UIClickable>();
        }

        public override void AutoSetting()
        {
            RefreshNameString();
        }

        /// <summary>
        /// Same rule as the skill slot: NameString mirrors ActionName, and for None only the
        /// literal "None" is cleared.
        /// </summary>
        private void RefreshNameString()
        {
            if (ActionName != ActionNames.None)
            {
                NameString = ActionName.ToString();
            }
            else
            {
                if ("None" == NameString)
                {
                    NameString = null;
                }
            }
        }

        private void RefreshCommandPortal()
        {
            ActivateCommand();
        }

        /// <summary>
        /// Each part is null-checked, so a trigger without an icon or a shortcut still works.
        /// </summary>
        private void ActivateCommand()
        {
            if (IconImage != null)
            {
                IconImage.enabled = true;
            }

            if (Shortcut != null)
            {
                Shortcut.SetActive(true);
            }
        }

        /// <summary>
        /// Reverses ActivateCommand. The icon is hidden by disabling its Image component, not its
        /// game object.
        /// </summary>
        private void DeactivateCommand()
        {
            if (IconImage != null)
            {
                IconImage.enabled = false;
            }

            if (Shortcut != null)
            {
                Shortcut.SetActive(false);
            }
        }
    }
}
