/*
 * Keeps the player's owned items in a dictionary keyed by serial number (SID) and handles adding,
 * finding, removing, equipping and unequipping them, plus picking free bag and relic slot indices.
 * An item's place is recorded on the VItem itself: owner, assigned slot kind, equipment slot type,
 * toggle slot type and slot index. Most queries read a fresh list copy from GetItems and scan it
 * in order. Equipping sets those fields and then applies the item's stat options and, for
 * legendary equipment, a matching skill. Unequipping removes them, so stats and skills stay paired
 * with the equipment state. Many lookups work on the character returned by
 * GameApp.GetSelectedCharacter rather than on a passed-in character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.Utilities;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    [Serializable]
    public class VInventory
    {
        /// <summary>
        /// Maps each item's integer SID to its item; the key must equal the stored item's SID,
        /// which AddItem keeps true by adding under itemInfo.SID. ContainsKey and FindItem(SID)
        /// depend on that match.
        /// </summary>
        public Dictionary<int, VItem> MyItems = new Dictionary<int, VItem>();

        /// <summary>
        /// Turns each stat option of the item into a StatModifier on the current player's stats. It
        /// returns silently for an item with no name or when no player exists, and logs a warning
        /// when the item has zero options.
        /// </summary>
        private void AddItemStats(VItem itemInfo)
        {
            if (itemInfo.Name == ItemNames.None)
            {
                return;
            }

            if (Singleton<CharacterManager>.Instance.Player == null)
            {
                return;
            }

            int optionCount = itemInfo.GetOptionCount();
            if (optionCount == 0)
            {
                Log.Warning(LogTags.Item, "[GameData] 장비 아이템({0})에 설정된 능력치가 없습니다.", itemInfo.Name.ToLogString());
                return;
            }

            for (int i = 0; i < optionCount; i++)
            {
                // Options are read by index from 0 to the count reported by GetOptionCount, and
                // options whose stat name is None are skipped.
                ItemOption itemOption = itemInfo.FindOptionStats(i);
                StatNames itemOptionName = itemOption.Name;
                if (itemOptionName != StatNames.None)
                {
                    // The modifier takes its value from the item option and its mode from the
                    // stat's JSON data, so the same option value can act differently depending on
                    // that stat's Mod setting.
                    StatData statData = JsonDataManager.FindStatDataClone(itemOptionName);
                    var itemOptionValue = itemOption.Value;
                    var statModifier = new StatModifier(itemOptionValue, statData.Mod);
                    Log.Info(LogTags.Item, "[GameData] {0}, 플레이어 캐릭터에게 장비 능력치({1}, {2})를 추가합니다.",
                        itemInfo.Name.ToLogString(),
                        itemOptionName.ToLogString(),
                        itemOptionName.GetValueString(itemOptionValue, true));
                    Singleton<CharacterManager>.Instance.Player.Stat.Add(statData, statModifier);
                }
            }
        }

        /// <summary>
        /// Mirrors AddItemStats: for each non-null option it asks the player's stats to remove that
        /// option by stat name. Unlike the add path, it warns when no player exists, and it does
        /// not skip options whose name is None.
        /// </summary>
        private void RemoveItemStats(VItem itemInfo)
        {
            if (Singleton<CharacterManager>.Instance.Player == null)
            {
                Log.Warning(LogTags.Item, "[GameData] 플레이어 캐릭터에 장비({0}:{1}) 능력치를 삭제할 수 없습니다. 플레이어 캐릭터를 찾을 수 없습니다.",
                    itemInfo.Name.ToLogString(),
                    itemInfo.SID);
                return;
            }

            int optionCount = itemInfo.GetOptionCount();
            if (optionCount == 0)
            {
                Log.Warning(LogTags.Item, "[GameData] 장비 아이템({0})에 설정된 능력치가 없습니다.", itemInfo.Name.ToLogString());
                return;
            }

            for (int i = 0; i < optionCount; i++)
            {
                ItemOption itemOption = itemInfo.FindOptionStats(i);
                if (itemOption != null)
                {
                    Singleton<CharacterManager>.Instance.Player.Stat.Remove(itemOption.Name, itemOption);
                    Log.Info(LogTags.Item, "[GameData] {0}, 플레이어 캐릭터에게 장비 능력치({1})를 삭제합니다.",
                        itemInfo.Name.ToLogString(),
                        itemOption.Name.ToLogString());
                }
            }
        }

        public static VInventory CreateDefault()
        {
            var vInventory = new VInventory();
            return vInventory;
        }

        /// <summary>
        /// Passes the load notification on to every stored non-null item, in dictionary value
        /// order.
        /// </summary>
        public void OnLoadGameData()
        {
            var itemInfoList = GetItems();
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                itemInfoList[i].OnLoadGameData();
            }
        }

        /// <summary>
        /// A constant-time dictionary lookup, because the key is the SID's integer form.
        /// </summary>
        public bool ContainsKey(SID itemSID)
        {
            return MyItems.ContainsKey(itemSID.ToInt());
        }

        /// <summary>
        /// A linear scan by item type name. It returns true as soon as any stored item has that
        /// name, so duplicates do not matter.
        /// </summary>
        public bool Contains(ItemNames itemName)
        {
            var itemInfoList = GetItems();
            if (itemInfoList != null)
            {
                for (int i = 0; i < itemInfoList.Count; i++)
                {
                    if (itemInfoList[i].Name == itemName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when at least one stored item has the given grade. An empty inventory gives false.
        /// </summary>
        public bool CheckHaveItem(GradeNames gradeName)
        {
            var itemInfoList = GetItems();
            if (itemInfoList != null)
            {
                bool isHave = itemInfoList.Exists(a => a.Grade == gradeName);
                if (isHave)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The only checked way to add an item. It rejects a null item, a None name, SID 0 and an
        /// SID already present, and logs an error each time without throwing.
        /// </summary>
        public void AddItem(VItem itemInfo)
        {
            if (itemInfo == null || itemInfo.Name == ItemNames.None)
            {
                Log.Error("설정되지 않은 아이템 정보를 게임 데이터에 저장할 수 없습니다.");
                return;
            }

            if (itemInfo.SID == 0)
            {
                Log.Error("설정되지 않은 SID를 게임 데이터에 저장할 수 없습니다.");
                return;
            }

            // The duplicate check scans values by their SID field rather than by key. It finds a
            // clash even if a stored entry's key and SID disagree.
            VItem item = FindItem(itemInfo.SID);
            if (item != null)
            {
                Log.Error("같은 SID({0})를 가진 아이템({1})이 있습니다. 새로운 아이템 정보({2})를 게임 데이터에 저장할 수 없습니다.",
                    item.SID, item.Name.ToLogString(), itemInfo.Name.ToLogString());
                return;
            }

            // The entry is stored before quests are completed and ITEM_ADDED is sent. Listeners
            // and quest logic that query the inventory therefore already see the new item.
            MyItems.Add(itemInfo.SID, itemInfo);
            CompleteQuests(itemInfo);

            Log.Info(LogTags.Item,
                "{0}, (SID:{1}), 아이템을 추가합니다.", itemInfo.Name.ToString(), itemInfo.SID.ToSelectString());
            GlobalEvent<SID, ItemNames>.Send(GlobalEventType.ITEM_ADDED, (SID)itemInfo.SID, itemInfo.Name);
        }

        /// <summary>
        /// Completes collection quests triggered by acquiring an item. Each Complete call is
        /// guarded by IsCompleted, so adding more qualifying items never completes a quest twice.
        /// Nothing happens without a selected profile.
        /// </summary>
        private void CompleteQuests(VItem itemInfo)
        {
            VProfile dataInfo = GameApp.GetSelectedProfile();
            if (dataInfo == null)
            {
                return;
            }

            GradeNames grade = itemInfo.Grade;
            // For example, an item of grade Epic completes CollectMagicEquipment, while one of
            // grade Normal or any unlisted grade falls to default and completes nothing here.
            switch (grade)
            {
                case GradeNames.Rare:
                case GradeNames.Epic:
                case GradeNames.Legendary:
                    if (!dataInfo.Quest.IsCompleted(QuestNames.CollectMagicEquipment))
                    {
                        dataInfo.Quest.Complete(QuestNames.CollectMagicEquipment);
                    }

                    break;
                default:
                    break;
            }

            // The name checks are separate from the grade switch, so one item can complete both a
            // grade quest and a named quest.
            if (itemInfo.Name == ItemNames.SwordOfLu)
            {
                if (!dataInfo.Quest.IsCompleted(QuestNames.SwordOfLu))
                {
                    dataInfo.Quest.Complete(QuestNames.SwordOfLu);
                }
            }
            else if (itemInfo.Name == ItemNames.RuneHammer)
            {
                if (!dataInfo.Quest.IsCompleted(QuestNames.LeftBehindRuneHammer))
                {
                    dataInfo.Quest.Complete(QuestNames.LeftBehindRuneHammer);
                }
            }
        }

        /// <summary>
        /// Only delegates to RemoveItem(VItem). Nothing extra is done here for saving.
        /// </summary>
        public void RemoveItemToSave(VItem itemInfo)
        {
            RemoveItem(itemInfo);
        }

        /// <summary>
        /// Removes only the dictionary entry and sends ITEM_REMOVED; it does not unapply stats or
        /// skills. An unknown SID is ignored without logging.
        /// </summary>
        public void RemoveItem(VItem itemInfo)
        {
            if (ContainsKey((SID)itemInfo.SID))
            {
                MyItems.Remove(itemInfo.SID);
                Log.Info(LogTags.Item, "{0}, (SID:{1}), 아이템을 삭제합니다.", itemInfo.Name.ToString(), itemInfo.SID.ToSelectString());
                GlobalEvent<SID>.Send(GlobalEventType.ITEM_REMOVED, (SID)itemInfo.SID);
            }
        }

        /// <summary>
        /// Removes at most one item: the first whose name matches, in dictionary value order.
        /// Removing while looping is fine because the loop walks the list copy from GetItems.
        /// </summary>
        public void RemoveItem(ItemNames itemName)
        {
            var itemInfoList = GetItems();
            if (itemInfoList != null)
            {
                for (int i = 0; i < itemInfoList.Count; i++)
                {
                    if (itemInfoList[i].Name == itemName)
                    {
                        MyItems.Remove(itemInfoList[i].SID);
                        Log.Info(LogTags.Item, "{0}, (SID:{1}), 아이템을 삭제합니다.",
                            itemInfoList[i].Name.ToString(), itemInfoList[i].SID.ToSelectString());
                        GlobalEvent<SID>.Send(GlobalEventType.ITEM_REMOVED, (SID)itemInfoList[i].SID);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Keyed lookup; returns null instead of throwing when the SID is absent.
        /// </summary>
        public VItem FindItem(SID itemSID)
        {
            if (ContainsKey(itemSID))
            {
                return MyItems[itemSID.ToInt()];
            }

            return null;
        }

        /// <summary>
        /// Same result as the SID overload, but it scans the values and compares each item's SID
        /// field, so it costs a linear pass.
        /// </summary>
        public VItem FindItem(int itemSID)
        {
            var itemInfoList = GetItems();
            if (itemInfoList != null)
            {
                for (int i = 0; i < itemInfoList.Count; i++)
                {
                    if (itemInfoList[i].SID == itemSID)
                    {
                        return itemInfoList[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first matching item in dictionary value order. When several items share a
        /// name, which one comes back depends on that order.
        /// </summary>
        public VItem FindItem(ItemNames itemName)
        {
            var itemInfoList = GetItems();
            if (itemInfoList != null)
            {
                for (int i = 0; i < itemInfoList.Count; i++)
                {
                    if (itemInfoList[i].Name == itemName)
                    {
                        return itemInfoList[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every item with the name; it returns an empty array, never null, when there is
        /// none.
        /// </summary>
        public VItem[] FindItems(ItemNames itemName)
        {
            var items = new List<VItem>();
            var itemInfoList = GetItems();
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                if (itemInfoList[i].Name == itemName)
                {
                    items.Add(itemInfoList[i]);
                }
            }

            return items.ToArray();
        }

        /// <summary>
        /// Returns a new list each call, never null, with null values removed. Changing the list
        /// does not change MyItems, but the VItem objects in it are the same ones stored in the
        /// dictionary.
        /// </summary>
        public List<VItem> GetItems()
        {
            if (MyItems != null && MyItems.Count > 0)
            {
                List<VItem> itemInfoList = MyItems.Values.ToList();
                if (itemInfoList != null)
                {
                    itemInfoList.RemoveNull();
                    return itemInfoList;
                }
            }

            return new List<VItem>();
        }

        /// <summary>
        /// Removes each item whose item data marks it IsLostOnDeath. It goes through RemoveItem, so
        /// ITEM_REMOVED is sent per item, but equipped items lose their entry without being
        /// unequipped first.
        /// </summary>
        public void ClearItemByDead()
        {
            var itemInfoList = GetItems();
            if (itemInfoList == null)
            {
                return;
            }

            for (int i = 0; i < itemInfoList.Count; i++)
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(itemInfoList[i].Name);
                if (itemData.IsLostOnDeath)
                {
                    RemoveItem(itemInfoList[i]);
                }
            }
        }

        /// <summary>
        /// Creates each default item for the character, adds it, then equips it into its first slot
        /// type if that slot is still free for the character.
        /// </summary>
        public void SetupDefaultItems(CharacterNames characterName)
        {
            var defaultItem = GetDefaultItems(characterName);
            // The log text is chosen by the game's language setting; only the message differs
            // between the two branches.
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
            {
                Log.Info(LogTags.Item, "[GameData] {0}, 캐릭터의 기본 무기를 생성하고 착용합니다. 무기: {1}",
                    characterName.ToLogString(), StringEx.GetString(defaultItem));
            }
            else
            {
                Log.Info(LogTags.Item, "[GameData] {0}, Create and equip the character's default weapon. Weapons: {1}",
                    characterName.ToLogString(), StringEx.GetString(defaultItem));
            }

            for (int i = 0; i < defaultItem.Length; i++)
            {
                if (defaultItem[i] != ItemNames.None)
                {
                    VItem vItem = VItemGenerator.CreateDefaultEquipment(defaultItem[i], characterName);
                    AddItem(vItem);
                    // The item to equip is looked up again by name, so when the inventory already
                    // held an item with that name, the first stored match is equipped rather than
                    // necessarily the one just created.
                    ForceEquipItem(characterName, FindItem(defaultItem[i]));
                }
            }
        }

        /// <summary>
        /// 캐릭터의 기본 장비 목록 반환
        /// </summary>
        private ItemNames[] GetDefaultItems(CharacterNames characterName)
        {
            // Each default list is rebuilt on every call, so callers may keep or change the array
            // freely.
            switch (characterName)
            {
                case CharacterNames.MagicSwordman:
                    return new[] { ItemNames.OneHandedSword1, ItemNames.Talisman1 }; // 한손검, 소망의 부적
                case CharacterNames.Berserker:
                    return new[] { ItemNames.TwoHandedSword1 }; // 대검
                default:
                    // For any other character this is a one-element array holding the enum's
                    // default value. SetupDefaultItems skips entries equal to None.
                    return new ItemNames[1];
            }
        }

        /// <summary>
        /// 지정된 장비 강제 장착
        /// </summary>
        private void ForceEquipItem(CharacterNames characterName, VItem vItem)
        {
            // Returns without equipping when the item's data is invalid.
            ItemData itemData = JsonDataManager.FindItemDataClone(vItem.Name);
            if (!itemData.IsValid())
            {
                return;
            }

            // Only the first listed slot type is tried; other slots the item could use are ignored
            // here.
            EquipmentSlotTypes slot = itemData.EquipmentSlotTypes[0];
            if (slot == EquipmentSlotTypes.None)
            {
                return;
            }

            // An occupied slot is left as it is, so setup never replaces a piece the character
            // already wears.
            if (!CheckEquiped(characterName, slot))
            {
                Equip(characterName, slot, (SID)vItem.SID);
            }
        }

        /// <summary>
        /// 이 슬롯에 착용한 장비가 있는지 확인
        /// </summary>
        public bool CheckEquiped(EquipmentSlotTypes equipmentSlotType)
        {
            // Checks the slot for the currently selected character, not for any given character.
            VItem itemInfo = FindEquiped(equipmentSlotType);
            return itemInfo != null;
        }

        public bool CheckEquiped(CharacterNames characterName, EquipmentSlotTypes equipmentSlotType)
        {
            // Same check for a named character, independent of which character is selected.
            VItem itemInfo = FindEquiped(characterName, equipmentSlotType);
            return itemInfo != null;
        }

        /// <summary>
        /// 이 아이템을 비어 있는 장비 슬롯에 착용할 수 있는지 확인
        /// </summary>
        public bool CheckEquipable(ItemNames itemName, CharacterNames characterName, EquipmentSlotTypes equipmentSlotType)
        {
            // Both the character's and the item's JSON data must be valid, and the character must
            // be listed as able to wear the item; otherwise the result is false.
            var characterData = JsonDataManager.FindCharacterDataClone(characterName);
            var itemData = JsonDataManager.FindItemDataClone(itemName);
            if (characterData.IsValid() && itemData.IsValid())
            {
                if (!itemData.ContainsWearable(characterName))
                {
                    Log.Warning(LogTags.ItemEquip, "이 캐릭터({0})는 이 아이템({1})을 착용할 수 없습니다.", characterName.ToLogString(), itemName.ToLogString());
                    return false;
                }

                // Only slots that are empty for the selected character are examined. The passed
                // slot is overwritten with the last empty slot that accepts the item's
                // sub-category. If every listed slot is occupied, no check runs and the method
                // returns true with the passed slot. For example, with item slots [Ring1, Ring2],
                // Ring1 worn and Ring2 empty and accepting, the result is true with Ring2.
                for (int i = 0; i < itemData.EquipmentSlotTypes.Length; i++)
                {
                    // 슬롯에 이미 착용중인 장비가 있는지 체크
                    if (!CheckEquiped(itemData.EquipmentSlotTypes[i]))
                    {
                        // 슬롯에 지정된 아이템의 종류가 등록되어 있는지 확인
                        if (characterData.ContainsWearable(itemData.EquipmentSlotTypes[i], itemData.SubCategory))
                        {
                            equipmentSlotType = itemData.EquipmentSlotTypes[i];
                        }
                        // This fails only while no accepting empty slot has been found and the
                        // passed-in slot was None.
                        if (equipmentSlotType == EquipmentSlotTypes.None)
                        {
                            Log.Warning(LogTags.ItemEquip, "이 캐릭터({0})는 이 종류({1})의 아이템({2})을 슬롯({3})에 착용할 수 없습니다.",
                                characterName.ToLogString(), itemData.SubCategory, itemName.ToLogString(), StringEx.GetString(itemData.EquipmentSlotTypes));
                            return false;
                        }
                    }
                }

                // The logged slot is the last one chosen by the loop, or the caller's slot if the
                // loop changed nothing.
                Log.Info(LogTags.ItemEquip, "이 캐릭터({0})는 해당 슬롯({1})에 아이템({2})을 착용할 수 있습니다.", characterName.ToLogString(), equipmentSlotType.ToLogString(), itemName.ToLogString());
                return true;
            }

            return false;
        }

        /// <summary>
        /// 슬롯에 착용한 장비 종류 반환
        /// </summary>
        public ItemNames FindEquipedName(EquipmentSlotTypes type)
        {
            // Gives None both for an empty slot and when the selected character has nothing there.
            VItem itemInfo = FindEquiped(type);
            if (itemInfo != null)
            {
                return itemInfo.Name;
            }

            return ItemNames.None;
        }

        public VItem FindEquiped(EquipmentSlotTypes equipmentSlotType)
        {
            // Returns the first stored item owned by the selected character that is assigned to
            // the equipment slot kind with the given slot type. Relic-slot items are not matched
            // here.
            var characterInfo = GameApp.GetSelectedCharacter();
            var itemInfoList = GetItems();
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                if (itemInfoList[i].Owner == characterInfo.Name &&
                    itemInfoList[i].AssingedSlot == ItemAssingedSlots.EquipmentSlot &&
                    itemInfoList[i].EquipedSlotType == equipmentSlotType)
                {
                    return itemInfoList[i];
                }
            }

            return null;
        }

        public VItem FindEquiped(CharacterNames characterName, EquipmentSlotTypes equipmentSlotType)
        {
            // Same search for a named character rather than the selected one.
            var itemInfoList = GetItems();
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                if (itemInfoList[i].Owner == characterName &&
                    itemInfoList[i].AssingedSlot == ItemAssingedSlots.EquipmentSlot &&
                    itemInfoList[i].EquipedSlotType == equipmentSlotType)
                {
                    return itemInfoList[i];
                }
            }

            return null;
        }

        public VItem FindEquiped(SID itemSID)
        {
            // Unlike the slot lookups, this also matches items in the relic slot. It reads
            // MyItems.Values directly instead of the filtered GetItems copy.
            var characterInfo = GameApp.GetSelectedCharacter();
            var equipedItem = MyItems.Values.FirstOrDefault(item =>
                item.Owner == characterInfo.Name &&
                item.SID == itemSID.ToInt() &&
                (item.AssingedSlot == ItemAssingedSlots.EquipmentSlot || item.AssingedSlot == ItemAssingedSlots.EquipRelicSlot));
            return equipedItem;
        }

        public VItem[] FindEquipedItems()
        {
            // Gathers everything the selected character wears in either the equipment or the relic
            // slot kind.
            var characterInfo = GameApp.GetSelectedCharacter();
            var equipedItems = MyItems.Values.Where(item =>
                item.Owner == characterInfo.Name &&
                (item.AssingedSlot == ItemAssingedSlots.EquipmentSlot || item.AssingedSlot == ItemAssingedSlots.EquipRelicSlot)).ToArray();
            return equipedItems;
        }

        /// <summary>
        /// 아이템을 착용할 수 있는 슬롯 반환 (비어있는 슬롯)
        /// </summary>
        public EquipmentSlotTypes GetEquipableSlot(ItemNames itemName, CharacterNames characterName)
        {
            // Returns None when either data record is invalid or the character cannot wear the
            // item.
            var characterData = JsonDataManager.FindCharacterDataClone(characterName);
            var itemData = JsonDataManager.FindItemDataClone(itemName);
            if (characterData.IsValid() && itemData.IsValid())
            {
                if (!itemData.ContainsWearable(characterName))
                {
                    Log.Warning(LogTags.ItemEquip, "이 캐릭터({0})는 이 아이템({1})을 착용할 수 없습니다.", characterName.ToLogString(), itemName.ToLogString());
                    return EquipmentSlotTypes.None;
                }

                // Two candidates are tracked: the first empty slot that accepts the item, and the
                // first accepting slot whether empty or not. An empty slot wins. Otherwise the
                // first accepting slot is returned, so equipping there would mean swapping.
                EquipmentSlotTypes emptySlotType = EquipmentSlotTypes.None;
                EquipmentSlotTypes containsableSlotType = EquipmentSlotTypes.None;
                for (int i = 0; i < itemData.EquipmentSlotTypes.Length; i++)
                {
                    // 양손 무기가 무기 슬롯에 장착 중일 때 보조 무기 슬롯은 닫혀있음
                    if (itemData.EquipmentSlotTypes[i] == EquipmentSlotTypes.OffHand)
                    {
                        // When the weapon slot holds an item whose data is BothHands, the off-hand
                        // slot is skipped entirely and cannot become either candidate.
                        VItem weaponItem = FindEquiped(EquipmentSlotTypes.Weapons);
                        if (weaponItem != null)
                        {
                            ItemData weaponItemData = JsonDataManager.FindItemDataClone(weaponItem.Name);
                            if (weaponItemData.IsValid() && weaponItemData.IsBothHands)
                            {
                                continue;
                            }
                        }
                    }

                    // 슬롯에 지정된 아이템의 종류가 등록되어 있는지 확인
                    if (characterData.ContainsWearable(itemData.EquipmentSlotTypes[i], itemData.SubCategory))
                    {
                        // The first accepting slot is recorded once and never moved. For example,
                        // with slots [Ring1, Ring2] and both worn, Ring1 is the fallback.
                        if (containsableSlotType == EquipmentSlotTypes.None)
                        {
                            containsableSlotType = itemData.EquipmentSlotTypes[i];
                        }

                        // 슬롯에 이미 착용중인 장비가 있는지 체크
                        if (!CheckEquiped(itemData.EquipmentSlotTypes[i]))
                        {
                            emptySlotType = itemData.EquipmentSlotTypes[i];
                            break;
                        }
                    }
                }

                // With [Ring1, Ring2], Ring1 worn and Ring2 empty, the loop stops at Ring2 and
                // Ring2 is returned here instead of the fallback Ring1.
                if (emptySlotType != EquipmentSlotTypes.None)
                {
                    Log.Info(LogTags.ItemEquip, "이 캐릭터({0})는 비어있는 슬롯({1})에 아이템({2})을 착용할 수 있습니다.",
                        characterName.ToLogString(), emptySlotType.ToLogString(), itemName.ToLogString());
                    return emptySlotType;
                }

                if (containsableSlotType != EquipmentSlotTypes.None)
                {
                    Log.Info(LogTags.ItemEquip, "이 캐릭터({0})는 첫 번째 슬롯({1})에 아이템({2})을 착용할 수 있습니다.",
                        characterName.ToLogString(), containsableSlotType.ToLogString(), itemName.ToLogString());
                    return containsableSlotType;
                }

                Log.Warning(LogTags.ItemEquip, "이 캐릭터({0})는 이 종류({1})의 아이템({2})을 슬롯({3})에 착용할 수 없습니다.",
                    characterName.ToLogString(), itemData.SubCategory, itemName.ToLogString(), StringEx.GetString(itemData.EquipmentSlotTypes));
            }

            return EquipmentSlotTypes.None;
        }

        /// <summary>
        /// 수동으로 선택한 슬롯의 착용 가능 여부 확인. 성공 시 해당 슬롯 반환
        /// </summary>
        public EquipmentSlotTypes GetEquipableSlot(EquipmentSlotTypes slotType)
        {
            // None means the chosen slot is unavailable.
            EquipmentSlotTypes emptySlotType = EquipmentSlotTypes.None;
            if (slotType == EquipmentSlotTypes.Ring1 || slotType == EquipmentSlotTypes.Ring2)
            {
                // Ring slots are interchangeable. Both are checked without breaking, so when both
                // are empty Ring2 is returned, when only Ring1 is empty Ring1 is returned, and
                // when both are worn the result is None.
                EquipmentSlotTypes[] slotTypes = { EquipmentSlotTypes.Ring1, EquipmentSlotTypes.Ring2 };
                for (int i = 0; i < slotTypes.Length; i++)
                {
                    VItem itemInfo2 = FindEquiped(slotTypes[i]);
                    if (itemInfo2 == null)
                    {
                        emptySlotType = slotTypes[i];
                    }
                }
            }
            else
            {
                // For any other slot the chosen slot is returned only if the selected character
                // has nothing in it.
                VItem itemInfo2 = FindEquiped(slotType);
                if (itemInfo2 == null)
                {
                    emptySlotType = slotType;
                }
            }

            return emptySlotType;
        }

        /// <summary>
        /// 장비 착용. 소지하지 않은 장비일 경우 보관함을 확인하고 착용 시도
        /// </summary>
        public void Equip(CharacterNames characterName, EquipmentSlotTypes equipmenttSlotType, SID itemSID)
        {
            // Looks in the inventory first. If the SID is not found, the item may be in the
            // profile's storage, in which case it is moved out of storage and added to the
            // inventory before equipping.
            VItem itemInfo = FindItem(itemSID);
            if (itemInfo == null)
            {
                VProfile dataInfo = GameApp.GetSelectedProfile();
                // This branch needs a selected profile; the method uses it without a null check.
                if (dataInfo.Storage.Contains(itemSID))
                {
                    itemInfo = dataInfo.Storage.Find(itemSID);
                    dataInfo.Storage.Remove(itemInfo);
                    // AddItem also runs quest completion and sends ITEM_ADDED for the moved item.
                    AddItem(itemInfo);
                }
                else
                {
                    Log.Error("[GameData] 장비를 착용할 수 없습니다. 해당 SID를 가진 아이템을 소지하고 있지 않습니다. EquipSlotType: {0}, SID: {1}",
                        equipmenttSlotType.ToLogString(), itemSID.ToString());
                    return;
                }
            }

            // From here the SID path and the direct path share the same equipping steps.
            Equip(characterName, equipmenttSlotType, itemInfo);
        }

        /// <summary>
        /// 장비 착용. 아이템을 전달받은 슬롯에 착용 등록
        /// </summary>
        public void Equip(CharacterNames characterName, EquipmentSlotTypes equipmenttSlotType, VItem itemInfo)
        {
            // Marks the item as worn in the given slot by the character and applies its stats and
            // skill. It does not check or clear whatever is already in that slot; ForceEquipItem
            // checks occupancy before calling. A null item is ignored without logging.
            if (itemInfo != null)
            {
                itemInfo.SetAssingedSlot(ItemAssingedSlots.EquipmentSlot);
                itemInfo.SetEquipedSlot(equipmenttSlotType);
                itemInfo.SetToggleSlot(ToggleSlotTypes.Equipment);
                itemInfo.SetOwner(characterName);

                // Application follows the field updates, and the equip event is sent after stats
                // are in place, so listeners see the item as equipped with its effects applied.
                ApplyItemDataToCharacter(itemInfo);
                GlobalEvent<ItemNames>.Send(GlobalEventType.GAME_DATA_PLAYER_EQUIP_ITEM, itemInfo.Name);

                Log.Info(LogTags.ItemEquip, "[GameData] {0}(SID:{1}) 장비 아이템을 장비 슬롯({2})에 착용합니다.",
                    itemInfo.Name.ToLogString(), itemInfo.SID.ToSelectString(), equipmenttSlotType);
            }
        }

        /// <summary>
        /// 보유중인 장비 중 전달받은 캐릭터가 착용 가능한 모든 장비 착용
        /// </summary>
        public void EquipAll(CharacterNames characterName)
        {
            // Re-runs Equip for every item already recorded as in the character's equipment slot
            // kind. This re-applies their stats and skills; relic-slot items are not included.
            Log.Info(LogTags.ItemEquip, "[GameData] 착용한 장비 중 현재 캐릭터({0})의 모든 장비를 착용합니다.", characterName.ToLogString());
            var itemInfoList = GetItems();
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                if (itemInfoList[i].Owner == characterName &&
                    itemInfoList[i].AssingedSlot == ItemAssingedSlots.EquipmentSlot)
                {
                    Equip(characterName, itemInfoList[i].EquipedSlotType, itemInfoList[i]);
                }
            }
        }

        /// <summary>
        /// 착용한 장비 해제
        /// </summary>
        public void Unequip(SID itemSID)
        {
            // The SID lookup is limited to the selected character but covers both the equipment
            // and relic slot kinds.
            VItem itemInfo = FindEquiped(itemSID);
            if (!TryUnequip(itemInfo))
            {
                Log.Error("[GameData] 착용한 장비가 없습니다. 장비를 착용 해제할 수 없습니다. SID: {0}", itemSID.ToString());
                return;
            }
        }

        /// <summary>
        /// 착용한 장비 해제
        /// </summary>
        public void Unequip(EquipmentSlotTypes equipmentSlot)
        {
            // The slot lookup is limited to the selected character's equipment slot kind.
            VItem itemInfo = FindEquiped(equipmentSlot);
            if (!TryUnequip(itemInfo))
            {
                Log.Error("[GameData] 착용한 장비가 없습니다. 장비를 착용 해제할 수 없습니다. equipmentSlotType: {0}", equipmentSlot.ToString());
            }
        }

        private bool TryUnequip(VItem itemInfo)
        {
            // Reports false only for a missing item, letting both Unequip overloads share one
            // error path.
            if (itemInfo == null)
            {
                return false;
            }

            Log.Info(LogTags.ItemEquip, "[GameData] 장비 아이템({0}:{1})을 장비 슬롯({2})에서 착용 해제를 시작합니다.",
                itemInfo.Name.ToLogString(), itemInfo.SID.ToSelectString(), itemInfo.EquipedSlotType);
            // Stats and skills are removed first, while the item still holds its equipped fields.
            UnapplyItemDataToCharacter(itemInfo);
            itemInfo.ResetAssingedSlot();
            // The event is sent before ResetEquipedSlot so it carries the slot the item just left.
            // Owner and toggle slot type are not reset here.
            GlobalEvent<EquipmentSlotTypes>.Send(GlobalEventType.GAME_DATA_PLAYER_UNEQUIP_ITEM, itemInfo.EquipedSlotType);
            itemInfo.ResetEquipedSlot();
            Log.Info(LogTags.ItemEquip, "[GameData] {0}(SID:{1}) 장비 아이템을 착용 해제를 종료합니다.",
                itemInfo.Name.ToLogString(), itemInfo.SID.ToSelectString());
            return true;
        }

        /// <summary>
        /// 착용한 모든 장비 해제
        /// </summary>
        public void UnequipAll(CharacterNames characterName)
        {
            Log.Info(LogTags.ItemEquip, "[GameData] 착용한 장비 중 캐릭터({0})의 모든 장비를 착용 해제합니다.", characterName.ToLogString());
            // Unequips each of the character's equipment-slot items and then gives it a free index
            // in its toggle slot type. The actual unequip goes through Unequip(SID), whose lookup
            // is tied to the selected character, so characterName should be that character for
            // anything to be found.
            var itemInfoList = GetItems();
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                if (itemInfoList[i].Owner == characterName &&
                    itemInfoList[i].AssingedSlot == ItemAssingedSlots.EquipmentSlot)
                {
                    Unequip((SID)itemInfoList[i].SID);
                    // The index is picked one item at a time after that item is unequipped. A
                    // result of -1 from GetEmptySlotIndex is stored as it is.
                    int slotIndex = GetEmptySlotIndex(itemInfoList[i].ToggleSlotType);
                    itemInfoList[i].SetSlotIndex(slotIndex);
                }
            }
        }

        public void RefreshEquipedItemStats(CharacterNames characterName)
        {
            // Applies stats and skills again for every item recorded in the character's equipment
            // slot kind, without removing them first.
            var itemInfoList = GetItems();
            if (itemInfoList != null)
            {
                for (int i = 0; i < itemInfoList.Count; i++)
                {
                    if (itemInfoList[i].Owner == characterName &&
                        itemInfoList[i].AssingedSlot == ItemAssingedSlots.EquipmentSlot)
                    {
                        ApplyItemDataToCharacter(itemInfoList[i]);
                        Log.Info(LogTags.ItemOption, "[GameData] {0}, 착용한 아이템의 능력치를 갱신합니다.", itemInfoList[i].Name.ToLogString());
                    }
                }
            }
        }

        /// <summary>
        /// Stats come first, then the legendary skill. UnapplyItemDataToCharacter undoes the same
        /// two steps.
        /// </summary>
        public void ApplyItemDataToCharacter(VItem itemInfo)
        {
            Log.Info(LogTags.ItemOption, "[GameData] {0}의 능력치 적용 프로세스를 실행합니다.", itemInfo.Name.ToLogString());
            // 스탯 옵션 적용
            AddItemStats(itemInfo);
            // 기술 옵션 적용
            AddRunewordSkill(itemInfo);
        }

        /// <summary>
        /// The counterpart to ApplyItemDataToCharacter, called from TryUnequip before the slot
        /// fields are reset.
        /// </summary>
        public void UnapplyItemDataToCharacter(VItem itemInfo)
        {
            Log.Info(LogTags.ItemOption, "[GameData] 착용된 {0}의 능력치 적용해제 프로세스를 실행합니다.", itemInfo.Name.ToLogString());
            // 스탯 해제
            RemoveItemStats(itemInfo);
            // 기술 해제
            RemoveItemSkill(itemInfo);
        }

        #region Relic Item

        private void AddRunewordSkill(VItem itemInfo)
        {
            // Only named, Legendary items whose data type is Equipment grant a skill.
            if (itemInfo.Name == ItemNames.None)
            {
                return;
            }

            if (itemInfo.Grade != GradeNames.Legendary)
            {
                return;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            if (itemData.Type != ItemTypes.Equipment)
            {
                return;
            }

            // The skill is found by parsing the item name's text as a SkillNames value, so a
            // legendary item grants a skill only if a skill exists with exactly the same name. A
            // failed match gives a warning but continues; the skill data validity check below then
            // decides whether anything is learned.
            SkillNames skillName = TSEnumEx.ConvertTo<SkillNames>(itemInfo.Name.ToString());
            if (skillName == SkillNames.None)
            {
                Log.Warning(LogTags.GameData, "[Inventory] 룬워드 장비의 기술이 설정되지 않았습니다.");
            }

            // The skill is learned by the selected character, not looked up from the item's owner.
            VCharacter characterInfo = GameApp.GetSelectedCharacter();
            if (characterInfo != null)
            {
                SkillData skillData = JsonDataManager.FindSkillDataClone(skillName);
                if (skillData.IsValid())
                {
                    characterInfo.Skill.Learn(skillData);
                }
            }
        }

        private void RemoveItemSkill(VItem itemInfo)
        {
            // There is no grade or type check here: any item whose name converts to a skill name
            // removes that skill from the selected character.
            VCharacter characterInfo = GameApp.GetSelectedCharacter();
            if (characterInfo != null)
            {
                SkillNames skillName = TSEnumEx.ConvertTo<SkillNames>(itemInfo.Name.ToString());
                if (skillName != SkillNames.None)
                {
                    characterInfo.Skill.Remove(skillName);
                }
            }
        }

        public RunewordOption GetEquipedRunewordOption(HitmarkNames hitmarkName)
        {
            // Returns the first runeword option with the hitmark among the selected character's
            // worn items, in dictionary value order, or null.
            VItem[] equipedItems = FindEquipedItems();
            if (equipedItems.IsValid())
            {
                for (int i = 0; i < equipedItems.Length; i++)
                {
                    if (equipedItems[i].RunewordOptions.IsValid())
                    {
                        for (int j = 0; j < equipedItems[i].RunewordOptions.Count; j++)
                        {
                            if (equipedItems[i].RunewordOptions[j].HitmarkName == hitmarkName)
                            {
                                return equipedItems[i].RunewordOptions[j];
                            }
                        }
                    }
                }
            }

            return null;
        }

        public float GetEquipedRunewordOptionStatValue(BuffNames buffName)
        {
            // Returns the stat value of the first option with the buff, or 0 when nothing matches,
            // so a real value of 0 cannot be told apart from no match.
            VItem[] equipedItems = FindEquipedItems();
            if (!equipedItems.IsValid())
            {
                return 0;
            }

            for (int i = 0; i < equipedItems.Length; i++)
            {
                if (equipedItems[i].RunewordOptions.IsValid())
                {
                    for (int j = 0; j < equipedItems[i].RunewordOptions.Count; j++)
                    {
                        if (equipedItems[i].RunewordOptions[j].BuffName == buffName)
                        {
                            return equipedItems[i].RunewordOptions[j].StatValue;
                        }
                    }
                }
            }

            return 0;
        }

        public float GetEquippedLegendaryOptionDuration(BuffNames buffName)
        {
            // Same search as GetEquipedRunewordOptionStatValue, but returns the option's Duration,
            // again with 0 when nothing matches.
            VItem[] equipedItems = FindEquipedItems();
            if (!equipedItems.IsValid())
            {
                return 0;
            }

            for (int i = 0; i < equipedItems.Length; i++)
            {
                if (equipedItems[i].RunewordOptions.IsValid())
                {
                    for (int j = 0; j < equipedItems[i].RunewordOptions.Count; j++)
                    {
                        if (equipedItems[i].RunewordOptions[j].BuffName == buffName)
                        {
                            return equipedItems[i].RunewordOptions[j].Duration;
                        }
                    }
                }
            }

            return 0;
        }

        #endregion RelicItem

        // 인벤토리 인덱스 제어

        /// <summary>
        /// 토글 슬롯에 저장된 인덱스 중 비어있는 가장 작은 인덱스를 반환합니다.
        /// </summary>
        public int GetEmptySlotIndex(ToggleSlotTypes toggleSlotType)
        {
            // An empty inventory gives 0 without consulting the toggle type.
            if (MyItems.Count == 0)
            {
                return 0;
            }

            // A null array means IncludeItemsByToggle does not handle this toggle type, which
            // gives -1.
            int[] indexArray = IncludeItemsByToggle(toggleSlotType);
            if (indexArray == null)
            {
                return -1;
            }
            else if (indexArray.Length == 0)
            {
                return 0;
            }
            else if (indexArray.Length > 1)
            {
                Array.Sort(indexArray);
            }

            // Returns the smallest index from 0 through MaxSlot inclusive that no counted item
            // uses. For example, used indices [3, 0, 1] sort to [0, 1, 3] and give 2. When every
            // index up to MaxSlot is taken, the result is -1.
            var nSlot = new UISlotNumber();
            for (int i = 0; i <= nSlot.MaxSlot; i++)
            {
                if (!indexArray.Contains(i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 토글 슬롯 종류에 해당하는 아이템들의 슬롯 인덱스 배열 반환
        /// </summary>
        /// <param name="itemToggleSlotType">토글 슬롯 종류</param>
        /// <returns></returns>
        public int[] IncludeItemsByToggle(ToggleSlotTypes itemToggleSlotType)
        {
            var itemInfoList = GetItems();
            // Counts only items not placed in an equipment or relic slot, meaning those whose
            // assigned slot is None or BagSlot. Duplicated indices are kept as they are.
            switch (itemToggleSlotType)
            {
                case ToggleSlotTypes.Quest:
                    {
                        var indexList = new List<int>();
                        for (int i = 0; i < itemInfoList.Count; i++)
                        {
                            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfoList[i].Name);
                            ItemAssingedSlots itemAssingedSlot = itemInfoList[i].AssingedSlot;
                            // The Quest toggle counts items whose type ItemTypeChecker.IsInBagSlot
                            // accepts.
                            if (itemAssingedSlot == ItemAssingedSlots.None || itemAssingedSlot == ItemAssingedSlots.BagSlot)
                            {
                                if (ItemTypeChecker.IsInBagSlot(itemData.Type))
                                {
                                    indexList.Add(itemInfoList[i].SlotIndex);
                                }
                            }
                        }

                        return indexList.ToArray();
                    }

                // All four equipment-related toggles share one index pool made of Equipment-type
                // items, so they all see the same used indices.
                case ToggleSlotTypes.Equipment:
                case ToggleSlotTypes.EqipRelicSlot:
                case ToggleSlotTypes.EqipJewelSlot1:
                case ToggleSlotTypes.EqipJewelSlot2:
                    {
                        var indexList = new List<int>();
                        for (int i = 0; i < itemInfoList.Count; i++)
                        {
                            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfoList[i].Name);
                            ItemAssingedSlots itemAssingedSlot = itemInfoList[i].AssingedSlot;
                            if (itemAssingedSlot == ItemAssingedSlots.None || itemAssingedSlot == ItemAssingedSlots.BagSlot)
                            {
                                if (itemData.Type == ItemTypes.Equipment)
                                {
                                    indexList.Add(itemInfoList[i].SlotIndex);
                                }
                            }
                        }

                        return indexList.ToArray();
                    }
            }

            return null;
        }

        // 가방에 있는 슬롯을 참조할 때 사용합니다.

        /// <summary>
        /// 인벤토리, 장착창 등 모든 슬롯에서 SlotIndex를 통해 슬롯을 찾을 때 사용합니다.
        /// 가방, 장비창, 슬롯 뷰어에서 슬롯의 편안한 추가, 삭제를 위해 사용합니다.
        /// </summary>
        public VItem GetBagSlotItem(ToggleSlotTypes toggleSlotType, int slotIndex)
        {
            Log.Info(LogTags.Item, "인벤토리 슬롯에 위치한 아이템을 반환합니다. SlotIndex: ", slotIndex.ToString());
            // Unlike GetItems, this takes the dictionary values directly, without the null filter.
            var itemInfoList = MyItems.Values.ToArray();
            for (int i = 0; i < itemInfoList.Length; i++)
            {
                if (itemInfoList[i].AssingedSlot == ItemAssingedSlots.BagSlot && itemInfoList[i].ToggleSlotType == toggleSlotType)
                {
                    // Returns the first bag item with the toggle type whose ContainsSlotIndex
                    // accepts the index, or null when none matches.
                    if (itemInfoList[i].ContainsSlotIndex(slotIndex))
                    {
                        return itemInfoList[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 가방 렐릭 슬롯
        /// </summary>
        public int GetDroppableEquipRelicSlotIndex()
        {
            Log.Info(LogTags.Item, "인벤토리 가방 렐릭 슬롯의 사용가능한 공간을 반환합니다.");
            // An empty inventory gives index 0 at once.
            if (MyItems.Count == 0)
            {
                return 0;
            }

            // Only the selected character's items in the relic slot kind count as taken.
            VItem[] equipedItemInfoArray = FindEquipedItems();
            var containsIndexList = new List<int>();
            for (int i = 0; i < equipedItemInfoArray.Length; i++)
            {
                if (equipedItemInfoArray[i].AssingedSlot == ItemAssingedSlots.EquipRelicSlot)
                {
                    containsIndexList.Add(equipedItemInfoArray[i].SlotIndex);
                }
            }

            if (containsIndexList == null)
            {
                return -1;
            }
            else if (containsIndexList.Count == 0)
            {
                return 0;
            }

            containsIndexList.Sort();
            var nSlot = new UIRelicSlotNumber();
            // The loop runs from 0 up to but not including MaxSlot, unlike GetEmptySlotIndex,
            // which includes MaxSlot. For example, with MaxSlot 3 and indices [0, 2] taken the
            // result is 1, and with [0, 1, 2] taken it is -1.
            for (int i = 0; i < nSlot.MaxSlot; i++)
            {
                if (!containsIndexList.Contains(i))
                {
                    return i;
                }
            }

            return -1;
        }

        public int GetDroppableCharacterEssenceSlotIndex()
        {
            Log.Info(LogTags.Item, "캐릭터 정수 슬롯의 사용가능한 공간을 반환합니다.");
            // Essence slots are counted across every stored item of type Essence, whatever its
            // owner or assigned slot.
            var itemInfoList = GetItems();
            if (itemInfoList.Count == 0)
            {
                return 0;
            }

            var containsIndexList = new List<int>();
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(itemInfoList[i].Name);
                if (itemData.Type == ItemTypes.Essence)
                {
                    containsIndexList.Add(itemInfoList[i].SlotIndex);
                }
            }

            if (containsIndexList == null)
            {
                return -1;
            }
            else if (containsIndexList.Count == 0)
            {
                return 0;
            }

            containsIndexList.Sort();
            // The essence area is searched over a fixed five indices, 0 to 4. With [0, 1, 2, 3, 4]
            // taken the result is -1, and with [0, 2] taken it is 1.
            for (int i = 0; i < 5; i++)
            {
                if (!containsIndexList.Contains(i))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 장비 장착창 렐릭 슬롯
        /// </summary>
        public VItem GetEquipedRelicSlotItem(int slotIndex)
        {
            Log.Info(LogTags.Item, "인벤토리 슬롯에 위치한 아이템을 반환합니다. SlotIndex: ", slotIndex.ToString());
            var itemInfoList = GetItems();
            if (itemInfoList.Count > 0)
            {
                for (int i = 0; i < itemInfoList.Count; i++)
                {
                    // Returns the first relic-slot item holding the index, without filtering by
                    // owner, so another character's relic at the same index can match.
                    if (itemInfoList[i].AssingedSlot == ItemAssingedSlots.EquipRelicSlot)
                    {
                        if (itemInfoList[i].ContainsSlotIndex(slotIndex))
                        {
                            return itemInfoList[i];
                        }
                    }
                }
            }

            return null;
        }
    }
}
