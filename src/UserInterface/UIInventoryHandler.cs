/*
 * Routes item pickups, drops, sales and refills into the selected profile's inventory and keeps
 * the open inventory popup in sync. TryTakeItem only checks whether an item can be taken (type,
 * ownership and free slot index) and changes nothing. TakeItem then dispatches by toggle slot type
 * to the equipment, quest or essence paths, which usually end in TakeApplyItem; that sets the slot
 * index, adds the item and refreshes the bag UI. ThrowGroundItem and SellItem take items back out
 * of saved data. Profile access goes through GameApp.GetSelectedProfile, and most helpers fall
 * back to -1, null or false when no profile is selected.
 */
using System;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public static class UIInventoryHandler
    {
        //========================================================================
        //=== Check #
        // 유물 판매 가능하나?
        public static bool CheckDroppableItem()
        {
            // With no left popup open, dropping is allowed.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup == null)
            {
                return true;
            }

            UIPopupNames leftPopupName = XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Name;
            // Dropping is blocked only while the left popup is the equipment shop or the
            // consumables popup; any other left popup, storage included, allows it.
            return (leftPopupName != UIPopupNames.EquipmentShop
                && leftPopupName != UIPopupNames.Consumables);
        }

        //========================================================================
        //=== Take # 
        // 아이템 획득 가능 체크
        public static bool TryTakeItem(ItemNames itemName)
        {
            // None is rejected with a warning; the whole method is a read-only feasibility check.
            if (itemName == ItemNames.None)
            {
                Log.Warning(LogTags.Item, "아이템({0})을 획득할 수 없습니다.",
                    itemName.ToLogString());
                return false;
            }

            ItemData data = JsonDataManager.FindItemDataClone(itemName);
            // Missing or invalid data logs an error and refuses the item.
            if (!DataValidator.IsValid(data))
            {
                Log.Error(itemName.ToLogString() + ", 아이템 데이터를 찾을 수 없습니다.");
                return false;
            }

            // Each type checks its own container: equipment and consumables share the bag's
            // Equipment tab, ETC, Soulgem and Prayers use the Quest tab, and essences use the
            // character essence slots.
            switch (data.Type)
            {
                case ItemTypes.Equipment:
                case ItemTypes.Consumable:
                    {
                        // Only the bag's Equipment tab is searched here, and -1 means no free
                        // index was found.
                        int slotIndex = GetDroppableInvenSlotIndex(ToggleSlotTypes.Equipment);
                        if (slotIndex != -1)
                        {
                            Log.Info(LogTags.Item, "장비 또는 소모 아이템({0})을 획득할 수 있습니다. 슬롯 인덱스: {1}",
                                itemName.ToLogString(), slotIndex);
                            return true;
                        }
                        else
                        {
                            Log.Warning(LogTags.Item, "{0}, 아이템을 획득할 수 없습니다. 가방의 장비 아이템 공간이 부족합니다.",
                                itemName.ToLogString());
                        }
                    }
                    // Falls out of the switch to the final false.
                    break;
                case ItemTypes.ETC:
                    {
                        // An owned ETC item is refused only when its data marks it IsOnlyOne; a
                        // non-unique duplicate still needs a free Quest slot like a new item.
                        if (Contains(itemName) && data.IsOnlyOne == true)
                        {
                            Log.Warning(LogTags.Item, "{0}, 아이템을 획득할 수 없습니다. 이 아이템은 하나만 소유할 수 있습니다.",
                                itemName.ToLogString());
                            return false;
                        }

                        int slotIndex = GetDroppableInvenSlotIndex(ToggleSlotTypes.Quest);
                        if (slotIndex != -1)
                        {
                            Log.Info(LogTags.Item, "퀘스트 아이템({0})을 획득할 수 있습니다. 슬롯 인덱스: {1}",
                                itemName.ToLogString(), slotIndex);
                            return true;
                        }
                        else
                        {
                            Log.Warning(LogTags.Item, "{0}, 아이템을 획득할 수 없습니다. 가방의 퀘스트 아이템 공간이 부족합니다.",
                                itemName.ToLogString());
                        }
                    }
                    break;
                case ItemTypes.Soulgem:
                case ItemTypes.Prayers:
                    {
                        // An owned Soulgem or Prayers item is always takeable, because
                        // TakeQuestItem levels up the existing copy instead of using a new slot.
                        if (Contains(itemName) == true)
                        {
                            return true;
                        }

                        int slotIndex = GetDroppableInvenSlotIndex(ToggleSlotTypes.Quest);
                        if (slotIndex != -1)
                        {
                            Log.Info(LogTags.Item, "퀘스트 아이템({0})을 획득할 수 있습니다. 슬롯 인덱스: {1}",
                                itemName.ToLogString(), slotIndex);
                            return true;
                        }
                        else
                        {
                            Log.Warning(LogTags.Item, "{0}, 아이템을 획득할 수 없습니다. 가방의 퀘스트 아이템 공간이 부족합니다.",
                                itemName.ToLogString());
                        }
                    }
                    break;
                case ItemTypes.Essence:
                    {
                        if (Contains(itemName) == true)
                        {
                            // 이미 보유하고 있으면 획득 불가
                            return false;
                        }

                        // Essences are checked against the character essence slots, not against a
                        // bag tab.
                        int slotIndex = GetDoppableCharacterEssenceSlotIndex();
                        if (slotIndex != -1)
                        {
                            Log.Info(LogTags.Item, "정수 아이템({0})을 획득할 수 있습니다. 슬롯 인덱스: {1}",
                                itemName.ToLogString(), slotIndex);
                            return true;
                        }
                        else
                        {
                            Log.Warning(LogTags.Item, "{0}, 아이템을 획득할 수 없습니다. 정수 공간이 부족합니다.",
                                itemName.ToLogString());
                        }
                    }
                    break;
                // Rune and any unlisted type end in false here.
                case ItemTypes.Rune:
                    break;
                default:
                    break;
            }

            // Reached when a slot lookup returned -1 or the type has no case.
            return false;
        }

        // 아이템 획득
        public static void TakeItem(VItem itemInfo)
        {
            // Dispatch is by the item's ToggleSlotType, not by its data type; default shares the
            // Equipment branch, so any unlisted toggle type is handled as equipment.
            switch (itemInfo.ToggleSlotType)
            {
                default:
                case ToggleSlotTypes.Equipment:
                    {
                        ItemData data = JsonDataManager.FindItemDataClone(itemInfo.Name);
                        // Proceeds only when the data's EquipmentSlotTypes pass validation;
                        // otherwise only a warning is logged and the item is not added.
                        if (DataValidator.IsValid(data.EquipmentSlotTypes))
                        {
                            TakeEquipment(itemInfo, data);
                        }
                        else
                        {
                            Log.Warning(LogTags.Item, "인벤토리에 아이템({0})을 둘 장비 슬롯 인덱스가 설정되지 않았습니다. 슬롯 인덱스를 찾을 수 없습니다.",
                                itemInfo.Name);
                        }
                    }
                    break;
                case ToggleSlotTypes.Quest:
                    TakeQuestItem(itemInfo);
                    break;
                case ToggleSlotTypes.CharacterEssence:
                    TakeEssenceItem(itemInfo);
                    break;
            }
        }

        // 정수 아이템 획득
        private static void TakeEssenceItem(VItem itemInfo)
        {
            // The essence slot is queried again at take time rather than reused from TryTakeItem,
            // so a slot filled in between ends in the -1 branch.
            int slotIndex = GetDoppableCharacterEssenceSlotIndex();
            if (slotIndex == -1)
            {
                Log.Warning(LogTags.Item, "정수 아이템({0})을 둘 슬롯 인덱스를 찾을 수 없습니다.", itemInfo.Name);
                return;
            }

            TakeApplyItem(itemInfo, slotIndex);
        }

        // [Soulgem, ETC] 퀘스트 아이템 획득
        private static void TakeQuestItem(VItem itemInfo)
        {
            int slotIndex = -1;

            // 특수 조건에서의 획득
            ItemData data = JsonDataManager.FindItemDataClone(itemInfo.Name);
            // The data type, not the toggle slot type, decides whether the level-up path applies.
            var itemType = data.Type;

            // 영혼 보석 보유시, 레벨업
            // 보유하고 있지 않으면 GetDroppableInvenSlotIndex로 이동
            if (itemType == ItemTypes.Soulgem ||
                itemType == ItemTypes.Prayers)
            {
                VItem currentInfo = Find(itemInfo.Name);
                if (currentInfo != null)
                {
                    // This early return uses no slot, skips TakeApplyItem and sends no ITEM_TAKE
                    // event.
                    currentInfo.AddLevel(1);
                    Log.Warning(LogTags.Item, "영혼 보석 아이템({0})을 이미 소지하고 있습니다. 영혼 보석의 레벨을 올립니다.", itemInfo.Name);
                    return;
                }
            }

            // TakeItem reaches this method only for the Quest toggle type, so this searches the
            // Quest tab.
            slotIndex = GetDroppableInvenSlotIndex(itemInfo.ToggleSlotType);
            if (slotIndex == -1)
            {
                Log.Warning(LogTags.Item, "인벤토리 퀘스트 탭에 아이템({0})을 둘 슬롯 인덱스를 찾을 수 없습니다.", itemInfo.Name);
                return;
            }

            TakeApplyItem(itemInfo, slotIndex);
        }

        // 장비 아이템의 유효 여부 조사 및 아이템 획득
        private static void TakeEquipment(VItem itemInfo, ItemData itemData)
        {
            // 현재 아이템_장비 장착 가능한 슬롯인지 체크
            int slotIndex = -1;

            // Only the first listed slot type is tested. If the profile reports an equipable slot
            // for it, the item is registered with slotIndex still -1 instead of a bag index, and
            // then equipped.
            if (EmptyEquipmentSlot(itemData.EquipmentSlotTypes[0]) != EquipmentSlotTypes.None)
            {
                TakeApplyItem(itemInfo, slotIndex);
                // TryEquipItem resolves the slot again from item and character names; if that
                // yields None, the item stays registered with index -1.
                TryEquipItem(itemInfo);
                return;
            }

            // With no equipable slot the item goes to a free Equipment-tab index, and if the bag
            // is full it is thrown to the ground instead.
            slotIndex = GetDroppableInvenSlotIndex(itemInfo.ToggleSlotType);
            if (slotIndex != -1)
            {
                TakeApplyItem(itemInfo, slotIndex);
            }
            else
            {
                // 아이템 버리기
                ThrowGroundItem(itemInfo);
            }
        }

        // 룬 아이템 흭득
        public static void TakeRune(RuneNames runeName)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile == null) { return; }

            // Runes bypass VItem and slot indices; only the rune name is added to the profile's
            // rune collection, and no ITEM_TAKE event is sent.
            profile.Rune.Add(runeName);
        }

        //========================================================================
        //=== Refill (보급품) 필드에서 소비되는 아이템들
        public static bool TryTakeRefill(ItemNames itemName)
        {
            // A potion adds one to the Potion1 count and a ruby key adds one RubyKey currency;
            // anything else returns false and changes nothing.
            if (itemName.IsPotion())
            {
                VProfile profile = GameApp.GetSelectedProfile();
                profile.Potion.AddPotion1Count(1);
            }
            else if (itemName == ItemNames.RubyKey)
            {
                VProfile profile = GameApp.GetSelectedProfile();
                profile.Currency.Add(CurrencyNames.RubyKey, 1);
            }
            else
            {
                return false;
            }
            return true;
        }

        //========================================================================
        //=== 아이템 처리하기 #

        // 획득한 아이템 세이브 데이터에 저장
        public static void TakeApplyItem(VItem itemInfo, int itemSlotNumber)
        {
            if (itemInfo != null)
            {
                // Every listed type except Rune sets the slot index before adding; Rune is added
                // with no slot.
                ItemData data = JsonDataManager.FindItemDataClone(itemInfo.Name);
                switch (data.Type)
                {
                    case ItemTypes.Equipment:
                    case ItemTypes.Consumable:
                    case ItemTypes.Essence:
                    case ItemTypes.Soulgem:
                    case ItemTypes.Relic:
                    case ItemTypes.Prayers:
                    case ItemTypes.ETC:
                        {
                            Log.Info(LogTags.Item, "아이템({0})을 등록하고 슬롯 위치({1})를 설정합니다.", itemInfo.Name.ToLogString(), ValueStringEx.GetValueString(itemSlotNumber, true));
                            itemInfo.SetSlotIndex(itemSlotNumber);
                            AddItem(itemInfo);

                            // 아이템 데이터가 다 갱신된 후에 적용
                            SetBagItems();
                        }
                        break;
                    case ItemTypes.Rune:
                        {
                            //  룬 아이템은 장착하는 형식이 아니라서 슬롯 무시
                            Log.Info(LogTags.Item, "아이템({0})을 등록합니다.", itemInfo.Name.ToLogString());
                            AddItem(itemInfo);
                            SetBagItems();
                        }
                        break;
                    default:
                        // Any other type is only logged and not added, yet the ITEM_TAKE event
                        // below is still sent.
                        Log.Warning(LogTags.Item, "아이템({0}, {1})의 슬롯 위치({2})를 설정할 수 없습니다.", itemInfo.Name.ToLogString(), data.Type, ValueStringEx.GetValueString(itemSlotNumber, true));
                        break;
                }

                // Sent with the data's name for every non-null item, after the bag refresh.
                GlobalEvent<ItemNames>.Send(GlobalEventType.ITEM_TAKE, data.Name);
            }
        }

        // 비어있는 장신구 슬롯 찾기 (아무것도 장착하지 않았을때 우선순위에 따른 슬롯)
        private static EquipmentSlotTypes EmptyEquipmentSlot(EquipmentSlotTypes equipmentSlotType)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null && equipmentSlotType != EquipmentSlotTypes.None)
            {
                // TakeEquipment only compares this result with None; None also comes back when no
                // profile is selected or the input type is None.
                EquipmentSlotTypes emptySlotType = profile.Inventory.GetEquipableSlot(equipmentSlotType);
                return emptySlotType;
            }

            return EquipmentSlotTypes.None;
        }

        // 아이템 장착 시도
        private static void TryEquipItem(VItem itemInfo)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            VCharacter character = GameApp.GetSelectedCharacter();
            if (profile != null && character != null)
            {
                // This overload resolves the slot from the item name and the selected character's
                // name, then equips by SID the item TakeEquipment has just added.
                EquipmentSlotTypes slotType = profile.Inventory.GetEquipableSlot(itemInfo.Name, character.Name);
                if (slotType != EquipmentSlotTypes.None)
                {
                    profile.Inventory.Equip(character.Name, slotType, itemInfo.SID);
                    SetBagItems();
                }
            }
        }

        // 아이템 흩뿌리기
        public static void ThrowGroundItem(VItem itemInfo)
        {
            if (itemInfo == null) { return; }

            VProfile profile = GameApp.GetSelectedProfile();
            if (profile == null)
            {
                return;
            }

            ItemData data = JsonDataManager.FindItemDataClone(itemInfo.Name);
            if (!DataValidator.IsValid(data))
            {
                return;
            }

            // The item leaves save data before any drop is spawned, so a type with no drop case is
            // removed outright.
            profile.Inventory.RemoveItemToSave(itemInfo);

            // Only Equipment, Consumable and ETC spawn a world drop, each with its own spawner.
            switch (data.Type)
            {
                case ItemTypes.Equipment:
                    {
                        Log.Info(LogTags.ItemDrop, data.Name.ToLogString() + ", 드랍 아이템을 생성합니다.");
                        ResourcesManager.SpawnDropEquipment(itemInfo);
                    }
                    break;
                case ItemTypes.Consumable:
                    {
                        Log.Info(LogTags.ItemDrop, data.Name.ToLogString() + ", 드랍 아이템을 생성합니다.");
                        ResourcesManager.SpawnDropConsumable(itemInfo);
                    }
                    break;
                case ItemTypes.ETC:
                    {
                        // 인벤토리 내에서 흩뿌리기 가능한 아이템은 ETC 타입, 퀘스트(차윈석)
                        Log.Info(LogTags.ItemDrop, data.Name.ToLogString() + ", 드랍 아이템을 생성합니다.");
                        ResourcesManager.SpawnDropQuestItem(itemInfo);
                    }
                    break;
                default:
                    // 흩뿌릴 수 없는 아이템은 그냥 날린다.
                    Log.Info(LogTags.ItemDrop, data.Name.ToLogString() + ", 드랍 아이템을 생성할 수 없습니다.");
                    break;
            }

            // ITEM_THROW is sent for every removed item, including types that spawned nothing.
            GlobalEvent<ItemNames>.Send(GlobalEventType.ITEM_THROW, data.Name);
        }

        public static void SetBagItems()
        {
            // The inventory popup is looked up by name rather than by side; when it is not open,
            // save data still changes and only the UI refresh is skipped.
            var popup = XStaticBehaiour<UIManager>.Instance.PopupManager.GetPopup(UIPopupNames.Inventory);
            if (popup != null)
            {
                if (popup is UIInventoryPopup)
                {
                    var inventoryTile = popup as UIInventoryPopup;
                    inventoryTile.RefreshAllItems();
                }
            }
        }

        //========================================================================
        //=== Profile의 conatainer 연결
        // 아이템 찾기
        public static VItem Find(ItemNames itemName)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                // Returns null when no profile is selected.
                return profile.Inventory.FindItem(itemName);
            }

            return null;
        }

        // 아이템 보유 조사
        public static bool Contains(ItemNames itemName)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                return profile.Inventory.Contains(itemName);
            }

            return false;
        }

        // 비어있는 슬롯 찾기 가방 슬롯 기준
        public static int GetDroppableInvenSlotIndex(ToggleSlotTypes toggleSlotType)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                // -1 is the shared no-slot value that every caller in this class tests.
                return profile.Inventory.GetEmptySlotIndex(toggleSlotType);
            }

            return -1;
        }

        // 비어있는 슬롯 찾기 장신구 슬롯 기준
        public static int GetDroppableEquipRelicSlotIndex()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                // Uses the same -1 convention for the relic equip slots.
                return profile.Inventory.GetDroppableEquipRelicSlotIndex();
            }
            return -1;
        }

        // 비어있는 정수 슬롯 찾기 (캐릭터 정수)
        public static int GetDoppableCharacterEssenceSlotIndex()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                // Uses the same -1 convention for the character essence slots.
                return profile.Inventory.GetDroppableCharacterEssenceSlotIndex();
            }
            return -1;
        }

        // 아이템 추가
        private static void AddItem(VItem itemInfo)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                // Adding is skipped silently when no profile is selected.
                profile.Inventory.AddItem(itemInfo);
            }
        }

        // 상점 아이템 판매하기
        public static void SellItem(VItem itemInfo)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                // 돈 획득 상승
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Sell_Item);
                GlobalEvent<VItem>.Send(GlobalEventType.ITEM_SELL, itemInfo);
                ItemPriceData itemPriceData = JsonDataManager.FindItemPriceDataClone(itemInfo.Level);
                if (DataValidator.IsValid(itemPriceData))
                {
                    // The price row is chosen by item level and the price by grade, scaled by
                    // SellMultiplier and rounded: for example, 150 * 0.3 gives 45, and 10 * 0.25 =
                    // 2.5 rounds to the even 2.
                    int price = Mathf.RoundToInt(itemPriceData.GetPrice(itemInfo.Grade) * itemPriceData.SellMultiplier);
                    profile.Currency.Add(CurrencyNames.MagicStone, price);
                }
                
                Log.Info(LogTags.Item, "아이템을 판매합니다. (SID:{0}){1}", itemInfo.SID, itemInfo.Name);
                // Removal happens even when no price data was found, in which case no currency is
                // added.
                profile.Inventory.RemoveItemToSave(itemInfo);
            }
        }
    }
}
