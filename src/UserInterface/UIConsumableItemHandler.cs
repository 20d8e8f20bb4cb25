/*
 * Applies the effect of a consumable the player picks from the bag. Use ignores null, looks up the
 * item's data by name and dispatches on its category. Quest items raise a global ITEM_USED event
 * and are then removed from the selected profile's saved inventory. Awl items are handed to the
 * open right-side inventory popup, which starts relic breaking at the item's slot without removing
 * it. Removal changes only save data, and other categories have no effect.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIConsumableItemHandler
    {
        public void Use(VItem selectedItemInfo)
        {
            if (selectedItemInfo != null) Prograss(selectedItemInfo);
        }

        private void Prograss(VItem itemInfo)
        {
            // The lookup is by item name, and data that fails validation makes the whole call a
            // no-op, so the item stays in the inventory.
            ItemData data = JsonDataManager.FindItemDataClone(itemInfo.Name);
            if (DataValidator.IsValid(data))
            {
                // Only Quest and Awl act here; any other category falls through, and nothing is
                // consumed.
                switch (data.Category)
                {
                    case ItemCategories.Quest:
                        UseQuestItem(itemInfo);
                        break;
                    case ItemCategories.Awl:
                        UseRelicBreak(itemInfo);
                        break;
                }
            }
        }

        // 아이템_퀘스트 효과(차원석)
        private void UseQuestItem(VItem itemInfo)
        {
            // Listeners receive only the item name, not the VItem instance.
            GlobalEvent<ItemNames>.Send(GlobalEventType.ITEM_USED, itemInfo.Name);
            RemoveItem(itemInfo);
        }

        // 아이템_능력평가표 효과(호프의 호루라기)
        private void UseSkillPoint(VItem itemInfo)
        {
            VCharacter selectedCharInfo = GameApp.GetSelectedCharacter();
            if (selectedCharInfo != null)
            {
                // Adds one remaining point, tagged as item-sourced, to the selected character; the
                // item is consumed only when a character is selected.
                selectedCharInfo.Skill.AddRemainingPoint(UISkillPointTypes.Item, 1);
                RemoveItem(itemInfo);
            }
        }

        // 아이템_유물 해제 효과(곡괭이)
        private void UseRelicBreak(VItem itemInfo)
        {
            UIInventoryPopup popup = GetInventoryPopup();
            if (popup != null)
            {
                // The consumable is stored on the bag tile group rather than removed, and nothing
                // happens if the right popup is not an inventory popup.
                popup.Bag.BagTileGroup.ConsumableItemInfo = itemInfo;
                popup.BreakRelicOn(itemInfo.SlotIndex);
            }
        }

        // Global 가방 아이템 삭제(데이터만 제거, UI는 클릭한 타일에서 제거해줌)
        public void RemoveItem(VItem itemInfo)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile == null){return;}

            // With no selected profile this returns without removing anything.
            profile.Inventory.RemoveItemToSave(itemInfo);
        }

        private UIInventoryPopup GetInventoryPopup()
        {
            // Only the right-side popup is checked; for any other popup type the as-cast yields
            // null, and null is returned.
            UIPopup popup = XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup;
            if (popup != null)
            {
                UIInventoryPopup inventory = popup as UIInventoryPopup;
                if (inventory != null)
                {
                    return inventory;
                }
            }
            return null;
        }
    }
}
