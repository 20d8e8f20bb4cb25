/*
 * Tab group for the character window. It collects the child character tabs and the parent toggle
 * popup. It opens on the tab whose slot type has the same name as the given popup name. Opening
 * refreshes the group only while no left popup is open, then refreshes every tab's name text.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UICharacterTabGroupController : UITabGroupController
    {
        public UICharacterTogglePopup Popup;

        public override void AutoGetComponents()
        {
            Tabs = GetComponentsInChildren<UICharacterTab>();
            Popup = GetComponentInParent<UICharacterTogglePopup>();
        }
        public void Open(UIPopupNames openPopupName)
        {
            // Converts by enum name, e.g. a popup named Inventory maps to
            // ToggleSlotTypes.Inventory. A result of None counts as failure: nothing is refreshed
            // and a warning is logged.
            CurrentTabType = openPopupName.ToString().ConvertTo<ToggleSlotTypes>();

            if (CurrentTabType != ToggleSlotTypes.None)
            {
                Refresh(CurrentTabType);
            }
            else
            {
                Log.Warning("{0}의 Toggle 네임 변환이 실패하였습니다. enum을 확인하세요.", openPopupName.ToLogString());
            }

            // Tab texts are refreshed even when the conversion failed.
            SetTabText();
        }

        public override void Refresh(ToggleSlotTypes type)
        {
            // This override replaces the base Refresh, so every caller of Refresh on this group
            // passes this check. Tab state is left untouched while a left popup is open.
            if (UIManager.Instance.PopupManager.LeftPopupName == UIPopupNames.None)
            {
                base.Refresh(type);
            }
        }

        private void SetTabText()
        {
            if (Tabs.IsValid())
            {
                for (int i = 0; i < Tabs.Length; i++)
                {
                    Tabs[i].RefreshTabNameText();
                }
            }
        }
    }
}
