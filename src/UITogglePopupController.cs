/*
 * Toggles three player-input popups. If a toggle popup is open and the requested one holds its
 * slot (inventory on the right; skill or item in the center), every popup is cancelled. Otherwise
 * the popup is spawned with the given callback. Popup names other than these three are ignored.
 */
using BeldeRen;
using ObmeRix.UserInterface;
using UnityEngine.Events;

namespace ObmeRix
{
    public class UITogglePopupController : XBehaviour
    {
        /// <summary>
        /// Read from the UIManager instance on each access, not cached.
        /// </summary>
        public UIPopupManager PopupManager { get { return XStaticBehaiour<UIManager>.Instance.PopupManager; } }

        public void SpawnPopupPlayerInput(UIPopupNames popupName, UnityAction<bool> onDespawn)
        {
            switch (popupName)
            {
                case UIPopupNames.Inventory:
                    // Pressing the inventory input again while the inventory holds the right slot
                    // closes popups instead of spawning another.
                    if (PopupManager.TogglePopup != null && PopupManager.RightPopupName == UIPopupNames.Inventory)
                    {
                        // CancelAllPopup closes every open popup, not only the inventory.
                        PopupManager.CancelAllPopup();
                        return;
                    }

                    PopupManager.SpawnTogglePopup(UIPopupNames.Inventory, onDespawn);

                    // With a joystick active, the sub item slot is selected so the gamepad has a
                    // focused slot right away.
                    if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
                    {
                        PopupManager.SelectController.Select(ItemSlotIdNames.Item_Sub);
                    }

                    break;

                case UIPopupNames.CharacterSkill:
                    // Skill and item popups are checked against the center slot, so opening one
                    // while the other is shown spawns the requested popup.
                    if (PopupManager.TogglePopup != null && PopupManager.CenterPopupName == UIPopupNames.CharacterSkill)
                    {
                        PopupManager.CancelAllPopup();
                        return;
                    }

                    PopupManager.SpawnTogglePopup(UIPopupNames.CharacterSkill, onDespawn);
                    break;

                case UIPopupNames.CharacterItem:
                    if (PopupManager.TogglePopup != null && PopupManager.CenterPopupName == UIPopupNames.CharacterItem)
                    {
                        PopupManager.CancelAllPopup();
                        return;
                    }

                    PopupManager.SpawnTogglePopup(UIPopupNames.CharacterItem, onDespawn);
                    break;
            }
        }
    }
}
