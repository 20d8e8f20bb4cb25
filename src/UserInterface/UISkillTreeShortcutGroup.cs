/*
 * Adds a key-binding popup toggle to a shortcut group inside the character skill popup. Its owner
 * must call LogicUpdate to poll the key-binding button. On release, the button closes the popup if
 * it is the top window popup, opens it if no window popup is open, and does nothing otherwise.
 * OnOpen clears any popup left from before.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeShortcutGroup : UIShortcutGroup
    {
        public UISkillTreeKeyBindingPopup KeyBindingPopup { get; set; }

        public UICharacterSkillPopup SkillPopup;

        /// <summary>
        /// Does not call the base method, so ShortcutElements and Background are not filled here.
        /// </summary>
        public override void AutoGetComponents()
        {
            this.SkillPopup = this.FindFirstParentComponent<UICharacterSkillPopup>();
        }

        public void OnOpen()
        {
            DespawnKeyBindingPopup();
        }

        public void LogicUpdate()
        {
            if (Singleton<TSInputManager>.Instance.KeyBindingButton.CheckState(ButtonStates.ButtonUp))
            {
                switch (XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstName)
                {
                    case UIPopupNames.SkillTreeKeyBinding:
                        DespawnKeyBindingPopup();
                        break;
                    case UIPopupNames.None:
                        SpawnKeyBindingPopup();
                        break;
                    default:
                        break;
                }
            }
        }

        public void SpawnKeyBindingPopup()
        {
            UIPopup popup = XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnWindowFirstPopup(UIPopupNames.SkillTreeKeyBinding);
            if (popup != null)
            {
                // If the manager returns a popup of another type, the cast yields null and the
                // popup is not set up.
                this.KeyBindingPopup = popup as UISkillTreeKeyBindingPopup;

                if (this.KeyBindingPopup != null)
                {
                    // Puts the popup under the skill popup and places it at its anchor origin.
                    this.KeyBindingPopup.transform.SetParent(this.SkillPopup.transform);
                    this.KeyBindingPopup.anchoredPosition3D = Vector3.zero;
                    this.KeyBindingPopup.Show();
                    this.KeyBindingPopup.RefreshSelectController(400);
                }
            }
        }

        /// <summary>
        /// The tracked popup is despawned if there is one, and the manager's window-first and mini
        /// popups are despawned in every case.
        /// </summary>
        public void DespawnKeyBindingPopup()
        {
            if (this.KeyBindingPopup != null)
            {
                this.KeyBindingPopup.Despawn();
            }

            XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnWindowFirstPopup();
            XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnMiniPopup();
        }
    }
}
