/*
 * Builds the ITEM section. Setup reads every item and relic from the JSON data, skips entries that
 * fail validation or are blocked, and caches localized labels for currencies, item types, grades,
 * sub-categories and relic synergies. Each frame ShowAllItems picks an item type, ShowItems
 * filters the cached items by that type and by grade, sub-category or synergy, and ShowItem draws
 * one entry with its cached texts. The acquire buttons give the item to the profile or the
 * character, usually through TakeItem, which puts it in the inventory or throws it on the ground
 * when it cannot be taken. The grade last resolved by the grade filter, _grade, is also the grade
 * used when equipment is granted.
 */
using System;
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using ObmeRix.Develop;
using UnityEngine;
using UnityEngine.Events;
using ObmeRix.Resource;

namespace ObmeRix
{
    public partial class DeveloperGUI
    {
        #region Gather Method
        /// <summary>
        /// Cached display texts for each item, keyed by item name. Each name is created once, and
        /// its descriptions are refreshed on every LoadItemData call.
        /// </summary>
        private readonly Dictionary<ItemNames, GUIItemContent> _itemContents = new Dictionary<ItemNames, GUIItemContent>();
        /// <summary>
        /// Items in load order, which is also the order ShowItems lists them in.
        /// </summary>
        private readonly List<ItemData> _itemDatas = new List<ItemData>();

        #endregion

        #region Initialize
        /// <summary>
        /// Set at the end of InitializeItem. ShowAllItems runs the setup again while it is false.
        /// </summary>
        private bool _isInitializedItem;
        private string[] _currencyNamesString;
        private string[] _itemTypesString;

        private void InitializeItem()
        {
            LoadCurrencyString();
            LoadItemTypeString();
            LoadButtonString();

            LoadItemData();
            LoadRelicData();
            LoadGradeString();
            LoadSubCategoryString();
            LoadSynergyString();

            _isInitializedItem = true;
        }

        private void LoadCurrencyString()
        {
            // GetValues(true) gives the order that the currency buttons rely on by position.
            CurrencyNames[] currencyNames = TSEnumEx.GetValues<CurrencyNames>(true);

            _currencyNamesString = new string[currencyNames.Length];

            for(int i = 0; i < currencyNames.Length; i++)
            {
                // ShowCurrencyButtons uses each entry as a format string, with the amount as
                // argument {0}.
                _currencyNamesString[i] = StringGetter.GetFormatString(currencyNames[i]);
            }
        }
        private void LoadItemTypeString()
        {
            ItemTypes[] itemTypes = TSEnumEx.GetValues<ItemTypes>(true);

            _itemTypesString = new string[itemTypes.Length];

            for(int i = 0; i < itemTypes.Length; i++)
            {
                _itemTypesString[i] = StringGetter.GetString(itemTypes[i]);
            }
        }
        private void LoadButtonString()
        {
            _acquireString = JsonDataManager.FindStringClone("Acquire");
            _upgradeString = JsonDataManager.FindStringClone("Upgrade");
            _discardString = JsonDataManager.FindStringClone("Discard");
            // The cannot-acquire label is stored already in the error style.
            _cannotAcquiredString = JsonDataManager.FindStringClone("CannotAcquired").ToErrorString();
        }
        private void LoadItemData()
        {
            // The loop starts at 1, so the first value GetValues returns is never loaded.
            ItemNames[] itemNames = TSEnumEx.GetValues<ItemNames>(false);

            for(int i = 1; i < itemNames.Length; i++)
            {
                // Each entry is a clone. Clones that fail validation or are marked IsBlock are
                // skipped.
                ItemData clone = JsonDataManager.FindItemDataClone(itemNames[i]);

                // NOTE : 치트, 구현중, 버그는 제외
                if(DataValidator.IsValid(clone) == false || clone.IsBlock == true)
                {
                    continue;
                }
                // A name that is already present keeps its first content and data, so calling this
                // again adds no duplicates. Only the texts below are refreshed.
                if(_itemContents.ContainsKey(clone.Name) == false)
                {
                    GUIItemContent content = new GUIItemContent();
                    content.Name = clone.Name;
                    content.Data = clone;

                    _itemContents.Add(clone.Name, content);

                    if(_itemDatas.Contains(clone) == false)
                    {
                        _itemDatas.Add(clone);
                    }
                }
                // The language is set before the Setup calls, which build the description strings
                // in that language.
                _itemContents[clone.Name].SetLanguage(Language);
                _itemContents[clone.Name].SetupDecription();
                _itemContents[clone.Name].SetupSubDescription();
                _itemContents[clone.Name].SetupStatDescription();
                _itemContents[clone.Name].SetupSkillDescription();
            }
            Log.Info("개발용 GUI 아이템 데이터 불러오기. _itemDatas.Count:{0}, _itemContents.Count:{1}", _itemDatas.Count, _itemContents.Count);
        }
        #endregion

        #region Grade
        private int _gradeIndex;
        private GradeNames _grade;
        private GradeNames[] _grades;
        private string[] _gradesString;

        private void LoadGradeString()
        {
            if(_grades == null)
            {
                // Positions here are what the grade grid shows. ContainsGrade turns a position
                // straight into a GradeNames value, so position n means the enum value whose
                // integer is n.
                _grades = new GradeNames[] { GradeNames.None, GradeNames.Normal, GradeNames.Magic, GradeNames.Rare, GradeNames.Legendary };
            }
            _gradesString = new string[_grades.Length];
            // Position 0 gets a plain label, and the others are tinted by their grade.
            _gradesString[0] = "None";
            for(int i = 1; i < _grades.Length; i++)
            {
                _gradesString[i] = _grades[i].ToColorGradeStringGUI(StringGetter.GetString(_grades[i]));
            }
        }
        #endregion

        #region SubCategory

        private int _subCategoryIndex;
        private ItemSubCategories _subCategory;
        private ItemSubCategories[] _subCategories;
        private string[] _subCategoriesString;

        private void LoadSubCategoryString()
        {
            if(_subCategories == null)
            {
                // The enum array is created once. Only the label texts are rebuilt on later calls.
                _subCategories = TSEnumEx.GetValues<ItemSubCategories>(true);
            }
            _subCategoriesString = new string[_subCategories.Length];
            for(int i = 0; i < _subCategories.Length; i++)
            {
                _subCategoriesString[i] = StringGetter.GetString(_subCategories[i]);
            }
        }
        #endregion

        #region Relic
        private readonly List<RelicData> _relicDatas = new List<RelicData>();
        private int _synergyIndex;
        private RelicSynergyNames _synergyName;
        private RelicSynergyNames[] _synergyNames;
        private string[] _synergyNamesString;

        private void LoadRelicData()
        {
            // Filled only while empty, so relics load once for the life of this component.
            if(_relicDatas.Count == 0)
            {
                RelicNames[] relicNames = TSEnumEx.GetValues<RelicNames>(false);

                for(int i = 1; i < relicNames.Length; i++)
                {
                    RelicData clone = JsonDataManager.FindRelicDataClone(relicNames[i]);

                    if(DataValidator.IsValid(clone) == false || clone.IsBlock == true)
                    {
                        continue;
                    }
                    if(_relicDatas.Contains(clone) == false)
                    {
                        _relicDatas.Add(clone);
                    }
                }
            }
        }

        private void LoadSynergyString()
        {
            if(_synergyNames == null)
            {
                _synergyNames = TSEnumEx.GetValues<RelicSynergyNames>(false);
            }
            _synergyNamesString = new string[_synergyNames.Length];
            // Position 0 is labelled All. ShowItems converts the position straight to
            // RelicSynergyNames, and ContainsRelicSynergy skips the synergy test when the value is
            // None.
            _synergyNamesString[0] = "All";
            for(int i = 1; i < _synergyNames.Length; i++)
            {
                _synergyNamesString[i] = StringGetter.GetString(_synergyNames[i]);
            }
        }

        /// <summary>
        /// Returns true only when relic data with the same enum name exists, that relic has the
        /// requested synergy (unless None is asked for), and the current character may acquire it.
        /// Any name with no relic data returns false.
        /// </summary>
        private bool ContainsRelicSynergy(ItemNames itemName, RelicSynergyNames relicSynergyName)
        {
            RelicNames relicName = TSEnumEx.ConvertTo<RelicNames>(itemName.ToString());
            RelicData relicData = _relicDatas.Find(x => x.Name == relicName);

            if(relicData != null)
            {
                if(relicSynergyName != RelicSynergyNames.None
                    && relicData.ContainsSynergy(relicSynergyName) == false)
                {
                    return false;
                }
                if(relicData.ContainsAcquirable(CharacterInfo.Name) == false)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region Button
        private string _acquireString;
        private string _upgradeString;
        private string _discardString;
        private string _cannotAcquiredString;

        private int _showIndex;
        
        #endregion

        #region Currency
        private void ShowCurrencyButtons()
        {
            GUILayout.BeginHorizontal();
            {
                // The three buttons use label positions 0, 1 and 2 for gold, magic stone and ruby
                // key, so the labels depend on the order of the CurrencyNames values.
                TSGUIEx.Button(Data, string.Format(_currencyNamesString[0], 10000), () =>
                {
                    ProfileInfo.Currency.Add(CurrencyNames.Gold, 10000);
                });
                TSGUIEx.Button(Data, string.Format(_currencyNamesString[1], 1000), () =>
                {
                    ProfileInfo.Currency.Add(CurrencyNames.MagicStone, 1000);
                });
                TSGUIEx.Button(Data, string.Format(_currencyNamesString[2], 1), () =>
                {
                    ProfileInfo.Currency.Add(CurrencyNames.RubyKey, 1);
                });
            }
            GUILayout.EndHorizontal();
        }
        #endregion

        #region All Items
        private int _itemTypeIndex;
        private ItemTypes _itemType;

        private void ShowAllItems()
        {
            // Runs the item setup on first show if it has not run yet.
            if(_isInitializedItem == false)
            {
                InitializeItem();
            }
            ShowCurrencyButtons();

            _itemTypeIndex = TSGUIEx.SelectionGrid(Data, _itemTypeIndex, _itemTypesString, 4, true, true);

            // The type grid is offset by one: position 0 selects the ItemTypes value whose integer
            // is 1, and position 3 selects the one whose integer is 4.
            if((int)_itemType != _itemTypeIndex + 1)
            {
                _itemType = TSEnumEx.ToEnum<ItemTypes>(_itemTypeIndex + 1);
            }

            ShowItems();
        }

        private void ShowItems()
        {
            ShowGradeAndSubCategories();

            // Reset every frame, so the numbers in the titles count only the items that pass the
            // filters, starting at 1.
            _showIndex = 0;

            for(int i = 0; i < _itemDatas.Count; i++)
            {
                if(_itemType != _itemDatas[i].Type)
                {
                    continue;
                }

                switch(_itemDatas[i].Type)
                {
                    case ItemTypes.Equipment:
                        // Equipment must pass the grade filter. When a sub-category position is
                        // chosen, it must also match that sub-category.
                        if(ContainsGrade(_itemDatas[i]) == false)
                        {
                            continue;
                        }
                        if(_subCategoryIndex >= 0)
                        {
                            // Sub-category positions are offset like the type grid: position 0
                            // means the ItemSubCategories value whose integer is 1.
                            _subCategory = TSEnumEx.ToEnum<ItemSubCategories>(_subCategoryIndex + 1);

                            if(_itemDatas[i].SubCategory != _subCategory)
                            {
                                continue;
                            }
                        }
                        break;
                    case ItemTypes.Relic:
                        if(ContainsGrade(_itemDatas[i]) == false)
                        {
                            continue;
                        }
                        // Relics must pass the grade filter and the chosen synergy, and must be
                        // acquirable by the current character; see ContainsRelicSynergy.
                        _synergyName = TSEnumEx.ToEnum<RelicSynergyNames>(_synergyIndex);
                        if(ContainsRelicSynergy(_itemDatas[i].Name, _synergyName) == false)
                        {
                            continue;
                        }
                        break;
                }
                // Items of other types are listed with no further filtering.
                GUILayout.BeginVertical("Box");
                {
                    ++_showIndex;
                    ShowItem(_itemDatas[i]);
                }
                GUILayout.EndVertical();
            }
        }

        private bool ContainsGrade(ItemData itemData)
        {
            // Position 0 turns the filter off. Otherwise _grade is updated here, and ShowItem and
            // the equipment acquire button reuse it later.
            if(_gradeIndex > 0)
            {
                _grade = TSEnumEx.ToEnum<GradeNames>(_gradeIndex);
                if(itemData.ContainsGrade(_grade) == false)
                {
                    return false;
                }
            }
            return true;
        }

        private void ShowGradeAndSubCategories()
        {
            switch(_itemType)
            {
                case ItemTypes.Equipment:
                    // Equipment shows the grade and sub-category filters, and relics show grade
                    // and synergy. Any other type resets all three positions to 0, so the filters
                    // start cleared when the user switches back.
                    _gradeIndex = TSGUIEx.SelectionGrid(Data, _gradeIndex, _gradesString, 4, true);
                    _subCategoryIndex = TSGUIEx.SelectionGrid(Data, _subCategoryIndex, _subCategoriesString, 4, true);
                    break;
                case ItemTypes.Relic:
                    _gradeIndex = TSGUIEx.SelectionGrid(Data, _gradeIndex, _gradesString, 4, true);
                    _synergyIndex = TSGUIEx.SelectionGrid(Data, _synergyIndex, _synergyNamesString, 4, true);
                    break;
                default:
                    _gradeIndex = 0;
                    _subCategoryIndex = 0;
                    _synergyIndex = 0;
                    break;
            }
        }

        private void ShowItem(ItemData itemData)
        {
            GUILayout.BeginVertical();
            {
                // The level line is drawn only for valid equipment items; see ShowItemLevel.
                ShowItemLevel(itemData.Name);

                if(_itemContents.ContainsKey(itemData.Name))
                {
                    // The inventory copy, if one exists, is passed to GetTitle together with the
                    // filter grade and the item's first listed grade.
                    VItem vItem = ProfileInfo.Inventory.FindItem(itemData.Name);

                    string title = _itemContents[itemData.Name].GetTitle(vItem, _grade, itemData.Grades[0]);
                    string description = _itemContents[itemData.Name].Description;
                    string subDescription = _itemContents[itemData.Name].SubDescription;
                    string statDescription = _itemContents[itemData.Name].StatDescription;
                    string skillDescription = _itemContents[itemData.Name].SkillDescription;

                    TSGUIEx.TitleLabel(Data, $"{_showIndex}. {title}");

                    // Each text block is drawn only when it is not empty, with a 10-unit gap
                    // before it.
                    if(string.IsNullOrEmpty(description) == false)
                    {
                        GUILayout.Space(10);
                        TSGUIEx.ContentLabel(Data, description);
                    }
                    if(string.IsNullOrEmpty(statDescription) == false)
                    {
                        GUILayout.Space(10);
                        TSGUIEx.ContentLabel(Data, statDescription);
                    }
                    if(string.IsNullOrEmpty(skillDescription) == false)
                    {
                        GUILayout.Space(10);
                        TSGUIEx.ContentLabel(Data, skillDescription);
                    }
                    if(string.IsNullOrEmpty(subDescription) == false)
                    {
                        GUILayout.Space(10);
                        TSGUIEx.SubContentLabel(Data, subDescription);
                    }

                    ShowItemButtons(itemData);
                }
                // Items that can be Legendary also show the treasure class level and the level 1
                // description of the skill that has the same enum name.
                if(itemData.ContainsGrade(GradeNames.Legendary))
                {
                    string full = $"Item Level (by Treasure Class) : {TreasureClass}";
                    TSGUIEx.ContentLabel(Data, full);
                    SkillNames skillName = TSEnumEx.ConvertTo<SkillNames>(itemData.Name.ToString());
                    TSGUIEx.ContentLabel(Data, StringGetter.GetDescStringForGUI(skillName, 1));
                }
            }
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Each item type has its own acquire action. None and types not listed here draw no
        /// button.
        /// </summary>
        private void ShowItemButtons(ItemData itemData)
        {
            switch(itemData.Type)
            {
                case ItemTypes.None:
                    break;
                case ItemTypes.Elixir:
                    TSGUIEx.Button(Data, _acquireString, () =>
                    {
                        // Elixir, food, potion, rune, soul gem and essence actions find their enum
                        // value by the item's name string, so those enums must use the same member
                        // names as ItemNames.
                        ElixirNames elixirName = TSEnumEx.ConvertTo<ElixirNames>(itemData.Name.ToString());
                        ElixirData elixirData = JsonDataManager.FindElixirDataClone(elixirName);
                        CharacterInfo.Elixir.AddElixir(elixirData);
                    });
                    break;
                case ItemTypes.Equipment:
                    TSGUIEx.Button(Data, _acquireString, () =>
                    {
                        TakeEquipmentItem(itemData.Name, _grade);
                    });
                    break;
                case ItemTypes.Essence:
                    ShowEssenceButton(itemData);
                    break;
                case ItemTypes.ETC:
                    // An ETC item can be granted only while none is in the inventory, so the
                    // button disappears once one is held.
                    if(ProfileInfo.Inventory.Contains(itemData.Name) == false)
                    {
                        TSGUIEx.Button(Data, _acquireString, () =>
                        {
                            TakeItem(itemData.Name, GradeNames.None);
                        });
                    }
                    break;
                case ItemTypes.Food:
                    TSGUIEx.Button(Data, _acquireString, () =>
                    {
                        FoodNames foodName = TSEnumEx.ConvertTo<FoodNames>(itemData.Name.ToString());
                        FoodData foodData = JsonDataManager.FindFoodDataClone(foodName);
                        CharacterInfo.Food.AddFood(foodData);
                    });
                    break;
                case ItemTypes.Prayers:
                    ShowPrayersButton(itemData);
                    break;
                case ItemTypes.Potion:
                    // Acquire adds one to the count in the first potion slot. Upgrade sets that
                    // slot's potion to this item.
                    GUILayout.BeginHorizontal();
                    {
                        TSGUIEx.Button(Data, _acquireString, () =>
                        {
                            ProfileInfo.Potion.AddPotion1Count(1);
                        });
                        TSGUIEx.Button(Data, _upgradeString, () =>
                        {
                            PotionNames potionName = TSEnumEx.ConvertTo<PotionNames>(itemData.Name.ToString());
                            ProfileInfo.Potion.SetPotion1Name(potionName);
                        });
                    }
                    GUILayout.EndHorizontal();
                    break;
                case ItemTypes.Relic:
                    // Relics draw the button from ShowRelicButton, then a second acquire button
                    // that adds the rune with the same name.
                    ShowRelicButton(itemData.Name);
                    TSGUIEx.Button(Data, _acquireString, () =>
                    {
                        RuneNames runeName = TSEnumEx.ConvertTo<RuneNames>(itemData.Name.ToString());
                        // Nothing is added when the name converts to RuneNames.None.
                        if(runeName != RuneNames.None)
                        {
                            ProfileInfo.Rune.Add(runeName);
                        }
                    });
                    break;
                case ItemTypes.Rune:
                    TSGUIEx.Button(Data, _acquireString, () =>
                    {
                        RuneNames runeName = TSEnumEx.ConvertTo<RuneNames>(itemData.Name.ToString());
                        if(runeName != RuneNames.None)
                        {
                            ProfileInfo.Rune.Add(runeName);
                        }
                    });
                    break;
                case ItemTypes.Soulgem:
                    TSGUIEx.Button(Data, _acquireString, () =>
                    {
                        TakeSoulGem(itemData);
                    });
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Item
        private void TakeEquipmentItem(ItemNames itemName, GradeNames gradeName)
        {
            // A Legendary item is created as a Rare item at the current difficulty's item level,
            // upgraded into the runeword with the same name, and announced with a crafting
            // message. Other grades are created directly at the requested grade.
            if(gradeName == GradeNames.Legendary)
            {
                ItemNames[] runeswordNames = ItemCreateHandler.GetUnlockItems(ItemTypes.Equipment);
                Deck<ItemNames> deck = new Deck<ItemNames>();
                deck.AddRange(runeswordNames);

                int itemLevel = ProfileInfo.GetItemLevelByCurrentDifficulty();
                VItem vItem = VItemGenerator.CreateEquipment(itemName, itemLevel, GradeNames.Rare);
                vItem.UpgradeRuneword(itemName);

                TakeItem(vItem);
                ResourcesManager.SpawnCraftingItemMessage(vItem);
            }
            else
            {
                TakeItem(itemName, gradeName);
            }
        }
        private void TakeItem(ItemNames itemName, GradeNames gradeName)
        {
            // The item level comes from the profile's current difficulty, so the same button gives
            // different levels on different difficulties.
            int itemLevel = ProfileInfo.GetItemLevelByCurrentDifficulty();
            VItem vItem = VItemGenerator.CreateEquipment(itemName, itemLevel, gradeName);
            TakeItem(vItem);
        }
        private void TakeItem(VItem newItemInfo)
        {
            // TryTakeItem decides by name whether the inventory accepts the item. If it does not,
            // the item is thrown on the ground instead.
            if(UIInventoryHandler.TryTakeItem(newItemInfo.Name))
            {
                UIInventoryHandler.TakeItem(newItemInfo);
            }
            else
            {
                UIInventoryHandler.ThrowGroundItem(newItemInfo);
            }
        }
        private void TakeSoulGem(ItemData itemData)
        {
            // A soul gem already held gains one level. Otherwise a new one is created in the first
            // free quest slot. The gem is registered with the character in both cases, but only
            // when the new item was created.
            SoulGemNames soulGemName = TSEnumEx.ConvertTo<SoulGemNames>(itemData.Name.ToString());
            VItem vItem = ProfileInfo.Inventory.FindItem(itemData.Name);
            if(vItem != null)
            {
                vItem.AddLevel(1);
                CharacterInfo.SoulGem.Register(soulGemName);
            }
            else
            {
                int index = ProfileInfo.Inventory.GetEmptySlotIndex(ToggleSlotTypes.Quest);
                VItem newItemInfo = VItemGenerator.CreateSoulGem(itemData.Name, index);
                if(newItemInfo != null)
                {
                    TakeItem(newItemInfo);
                    CharacterInfo.SoulGem.Register(soulGemName);
                }
            }
        }

        private void ShowItemLevel(ItemNames itemName)
        {
            // Reads the item data again by name instead of taking the caller's item, so any
            // ItemNames value can be passed.
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            string format = JsonDataManager.FindStringClone("Level");
            if(DataValidator.IsValid(itemData) && itemData.Type == ItemTypes.Equipment)
            {
                // The Level string is used as a format, with the item's level as {0}.
                string message = string.Format(format, itemData.Level);
                TSGUIEx.ContentLabel(Data, message, true);
            }
        }
        #endregion
    }
}
