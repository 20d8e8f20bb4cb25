/*
 * Confirm button of the engraving confirm popup: it writes the chosen sub option into the item. An
 * empty choice or a missing profile only closes the popup. For equipped items, the item's stats
 * are removed from the character around the change, and a global event reports the changed item
 * and slot.
 */
using System.Text;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface {
    public class UIItemEngravingConfirmButton : TSUIPointerEventButton {

        public UIItemEngravingConfirmPopup Popup;


        // 팝업 자동 연결 함수
        public override void AutoGetComponents() {

            Popup = GetComponentInParent<UIItemEngravingConfirmPopup>();
        }

        public override void AutoSetting() {
            // 3003 sits just below the three option elements, which take 3000 to 3002, so the last
            // element's down neighbour lands here and up leads back to it.
            SelectIndex = 3003;
            SelectUpIndex = (SelectIndex - 1);
        }

        public override void OnPointerEnter() {
            base.OnPointerEnter();

            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform);
        }

        public override void OnPointerExit() {
            base.OnPointerExit();

            DespawnSelectSlotFrame();
        }

        public override void CallClickEvent() {
            // 선택된 옵션이 없다면?
            if (Popup.SelectedOption == null) {
                Log.Info(LogTags.ItemOption, "선택된 아이템 옵션이 선택되지 않았습니다.");
                XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnWindowFirstPopup();
                return;
            }

            // 정보를 가진 프로필이 없다면?
            VProfile profileInfo = GameApp.GetSelectedProfile();
            if (profileInfo == null) {
                Log.Info(LogTags.ItemOption, "프로필 정보가 선택되지 않았습니다.");
                XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnWindowFirstPopup();
                return;
            }

            if (Popup.ItemInfo != null) {
                // An equipped item's stats are removed before the option changes and reapplied
                // after, so the character ends up carrying the new option's value instead of the
                // old one.
                if (Popup.ItemInfo.AssingedSlot == ItemAssingedSlots.EquipmentSlot) {
                    Log.Info(LogTags.ItemOption, "옵션을 변경하려는 아이템이 착용한 장비 아이템이라면, 적용된 능력치를 적용해제합니다. {0}", StringGetter.GetString(Popup.ItemInfo.Name));
                    profileInfo.Inventory.UnapplyItemDataToCharacter(Popup.ItemInfo);
                }

                Popup.ItemInfo.StatOptions.ChangeSubOption(Popup.ChangeIndex, Popup.SelectedOption);
                // Recording the engraved slot makes the option group lock every other sub option
                // the next time it refreshes.
                Popup.ItemInfo.StatOptions.EngravingIndexIndex = Popup.ChangeIndex;

                if (Popup.ItemInfo.AssingedSlot == ItemAssingedSlots.EquipmentSlot) {
                    Log.Info(LogTags.ItemOption, "옵션을 변경한 아이템이 착용한 장비 아이템이라면, 능력치를 적용합니다. {0}", StringGetter.GetString(Popup.ItemInfo.Name));
                    profileInfo.Inventory.ApplyItemDataToCharacter(Popup.ItemInfo);
                }

                GlobalEvent<VItem, int>.Send(GlobalEventType.ITEM_ENGRAVING_CHANGE_OPTION, Popup.ItemInfo, Popup.ChangeIndex);
            }

            XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnWindowFirstPopup();
        }
    }
}
