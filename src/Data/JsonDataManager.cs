/*
 * Loads game tables from JSON text assets into static dictionaries and hands out rows from them.
 * Load clears every table and resolves '<member>.json' for each _Sheet member through PathManager.
 * It reads that file as a Unity TextAsset and passes the text to ParseJsonData, which routes it to
 * a parser for the row type. Most parsers deserialize a list, call ParseData on each row and store
 * it under a key field, keeping the first row per key. Several sheets share one table, so the
 * order of _Sheet decides which row wins a key clash. LogErrorParseJsonData then reports failing
 * tables, and the Find and Get methods read the tables by key or by scanning.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

using ObmeRix.Setting;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// All state is static and shared. Tables stay filled until ClearAll or the next Load. The
    /// public ParseJsonData entry point adds rows to them without clearing anything first.
    /// </summary>
    public class JsonDataManager
	{
        /// <summary>
        /// Filled by both the Character and MonsterCharacter sheets and keyed by TID. Character is
        /// parsed first, so it keeps any TID that the two sheets share.
        /// </summary>
        private static Dictionary<int, CharacterData> _characterSheetData = new Dictionary<int, CharacterData>();
        private static Dictionary<int, CharacterStatData> _characterStatSheetData = new Dictionary<int, CharacterStatData>();
        private static Dictionary<int, CharacterStyleData> _characterStyleSheetData = new Dictionary<int, CharacterStyleData>();
        private static Dictionary<int, CharacterDifficultyData> _characterDifficultySheetData = new Dictionary<int, CharacterDifficultyData>();
        /// <summary>
        /// Merged from the Skill, EssenceSkill, PlayerSkill, MonsterSkill and RunewordSkill sheets,
        /// keyed by TID.
        /// </summary>
        private static Dictionary<int, SkillData> _skillSheetData = new Dictionary<int, SkillData>();
        private static Dictionary<int, CharacterSkillCategoryData> _skillCategorySheetData = new Dictionary<int, CharacterSkillCategoryData>();
        /// <summary>
        /// Keyed by each row's Level, not by TID.
        /// </summary>
        private static Dictionary<int, ExperiencePlayerData> _expPlayerSheetData = new Dictionary<int, ExperiencePlayerData>();
        /// <summary>
        /// Keyed by TreasureClass. FindMonsterExp, FindEliteExp and FindBossExp all read it by that
        /// key.
        /// </summary>
        private static Dictionary<int, ExperienceMonsterData> _expMonsterSheetData = new Dictionary<int, ExperienceMonsterData>();
        private static Dictionary<int, DropItemData> _dropItemSheetData = new Dictionary<int, DropItemData>();
        /// <summary>
        /// Keyed by the row's Name string, so a lookup needs exactly the same text.
        /// </summary>
        private static Dictionary<string, DropRelicData> _dropRelicSheetData = new Dictionary<string, DropRelicData>();
        /// <summary>
        /// Keyed by MonsterLevel. FindDropCurrencyDataClone reads it with that value.
        /// </summary>
        private static Dictionary<int, DropCurrencyData> _dropCurrencySheetData = new Dictionary<int, DropCurrencyData>();
        /// <summary>
        /// Keyed by Tier.
        /// </summary>
        private static Dictionary<int, DropLegendaryData> _dropLegendarySheetData = new Dictionary<int, DropLegendaryData>();
        /// <summary>
        /// Merged from ten item sheets (Item, ElixirItem, EssenceItem, FoodItem, PotionItem,
        /// RelicItem, RuneItem, PrayersItem, RunewordItem, SoulGemItem), keyed by TID.
        /// </summary>
        private static Dictionary<int, ItemData> _itemSheetData = new Dictionary<int, ItemData>();
        /// <summary>
        /// This price table and the engraving and gamble tables below are keyed by Level rather
        /// than TID.
        /// </summary>
        private static Dictionary<int, ItemPriceData> _itemPriceSheetData = new Dictionary<int, ItemPriceData>();
        private static Dictionary<int, ItemEngravingData> _itemEngravingSheetData = new Dictionary<int, ItemEngravingData>();
        private static Dictionary<int, ItemGambleData> _itemGambleSheetData = new Dictionary<int, ItemGambleData>();
        private static Dictionary<int, ItemBaseStatData> _itemBaseStatSheetData = new Dictionary<int, ItemBaseStatData>();
        /// <summary>
        /// Only the Potion sheet fills this table. PotionItem rows go to the item table instead.
        /// </summary>
        private static Dictionary<int, PotionData> _potionSheetData = new Dictionary<int, PotionData>();
        private static Dictionary<int, NPCData> _NPCSheetData = new Dictionary<int, NPCData>();
        private static Dictionary<int, NPCTradePopupData> _NPCTradePopupSheetData = new Dictionary<int, NPCTradePopupData>();
        /// <summary>
        /// Merged from the Stat and PlayerStat sheets, keyed by TID.
        /// </summary>
        private static Dictionary<int, StatData> _statSheetData = new Dictionary<int, StatData>();
        private static Dictionary<int, StatValueRangeData> _statValueRangeData = new Dictionary<int, StatValueRangeData>();
        private static Dictionary<int, PlayerStatCategoryData> _playerStatCategorySheetData = new Dictionary<int, PlayerStatCategoryData>();
        private static Dictionary<int, RelicData> _relicSheetData = new Dictionary<int, RelicData>();
        private static Dictionary<int, RelicSynergyData> _relicSynergySheetData = new Dictionary<int, RelicSynergyData>();
        private static Dictionary<int, PrayersData> _prayersSheetData = new Dictionary<int, PrayersData>();
        private static Dictionary<int, FoodData> _foodSheetData = new Dictionary<int, FoodData>();
        private static Dictionary<int, ElixirData> _elixirSheetData = new Dictionary<int, ElixirData>();
        private static Dictionary<int, EssenceData> _essenceSheetData = new Dictionary<int, EssenceData>();
        private static Dictionary<int, SoulGemData> _soulGemSheetData = new Dictionary<int, SoulGemData>();
        private static Dictionary<int, RecipeData> _recipeSheetData = new Dictionary<int, RecipeData>();
        private static Dictionary<int, OptionAttributeData> _optionAttributeSheetData = new Dictionary<int, OptionAttributeData>();
        private static Dictionary<int, OptionCategoryData> _optionCategorySheetData = new Dictionary<int, OptionCategoryData>();
        private static Dictionary<int, RuneData> _runeSheetData = new Dictionary<int, RuneData>();
        private static Dictionary<int, RunewordData> _runewordSheetData = new Dictionary<int, RunewordData>();
        private static Dictionary<int, TutorialData> _tutorialSheetData = new Dictionary<int, TutorialData>();
        /// <summary>
        /// Every plain String* sheet shares this table, keyed by ID. CheckLoaded treats a non-empty
        /// table here as a finished load.
        /// </summary>
        private static Dictionary<string, StringData> _stringSheetData = new Dictionary<string, StringData>();
        /// <summary>
        /// Keyed by the NPC enum's ToString name. It holds several rows per key and, unlike the
        /// other tables, accepts repeated entries.
        /// </summary>
        private static ListMultiMap<string, DialogueStringData> _dialogueSheetData = new ListMultiMap<string, DialogueStringData>();
        private static Dictionary<int, StringDialoguePopupData> _stringDialoguePopupSheetData = new Dictionary<int, StringDialoguePopupData>();
        private static Dictionary<string, StringExtraDialogueData> _stringExtraDialogueData = new Dictionary<string, StringExtraDialogueData>();
        private static Dictionary<string, StringTutorialData> _stringTutorialData = new Dictionary<string, StringTutorialData>();
        private static JsonSerializerSettings _deserializeSettings;

        #region JsonDataManager
        /// <summary>
        /// Each member name is also a resource file stem, and declaration order is load order. Load
        /// walks Enum.GetValues, which sorts by value; with no explicit values, that is the order
        /// written here. The first row stored for a key wins, so moving a member changes which
        /// sheet survives a key clash. For example, Item comes before RelicItem, so an Item row
        /// keeps a TID that both sheets use.
        /// </summary>
        public enum _Sheet
        {
            Character,
            MonsterCharacter,
            CharacterDifficulty,
            CharacterStat,
            CharacterStyle,
            DropCurrency,
            DropRelic,
            DropItem,
            DropLegendary,
            ExperiencePlayer,
            ExperienceMonster,
            Item,
            ElixirItem,
            EssenceItem,
            FoodItem,
            PotionItem,
            RelicItem,
            RuneItem,
            PrayersItem,
            RunewordItem,
            SoulGemItem,
            ItemPrice,
            ItemEngraving,
            ItemGamble,
            ItemBaseStat,
            Potion,
            NPC,
            NPCTradePopup,
            OptionCategory,
            OptionAttribute,
            Quest,
            QuestContents,
            Rune,
            Runeword,
            Skill,
            ElixirSkill,
            EssenceSkill,
            PlayerSkill,
            PlayerSkillCategory,
            MonsterSkill,
            RunewordSkill,
            Stat,
            StatValueRange,
            PlayerStat,
            PlayerStatCategory,
            Relic,
            RelicSynergy,
            Prayers,
            Food,
            Elixir,
            Essence,
            SoulGem,
            Recipe,
            String,
            StringProfile,
            StringSetting,
            StringSoliloquy,
            StringEarlyAccess,
            StringNotice,
            StringArea,
            StringBuff,
            StringCharacter,
            StringDev,
            StringDialogue,
            StringDialoguePopup,
            StringExtraDialogue,
            StringItem,
            StringEquipmentItem,
            StringLegendaryItem,
            StringEssenceItem,
            StringFoodItem,
            StringElixirItem,
            StringPotionItem,
            StringPackageItem,
            StringRelicItem,
            StringPrayersItem,
            StringSoulGemItem,
            StringQuestItem,
            StringLoading,
            StringNPC,
            StringOption,
            StringPlayerSkill,
            StringQuest,
            StringRelicSkill,
            StringRelicSynergySkill,
            StringRuneItem,
            StringSkill,
            StringMonsterSkill,
            StringLegendarySkill,
            StringEssenceSkill,
            StringElixirSkill,
            StringStatus,
            StringSynergy,
            Tutorial,
            StringTutorial
        }
        #endregion

        #region Init Data
        /// <summary>
        /// Empties all forty-one tables and leaves _deserializeSettings alone. Load calls this
        /// first. A caller using ParseJsonData directly needs it before re-parsing, because the
        /// parsers only add. Otherwise old rows would stay, repeated keys would go down the
        /// duplicate path, and dialogue rows would be added a second time.
        /// </summary>
        public static void ClearAll()
        {
            _characterSheetData.Clear();
            _characterStatSheetData.Clear();
            _characterStyleSheetData.Clear();
            _characterDifficultySheetData.Clear();
            _expPlayerSheetData.Clear();
            _expMonsterSheetData.Clear();
            _dropItemSheetData.Clear();
            _dropRelicSheetData.Clear();
            _dropCurrencySheetData.Clear();
            _dropLegendarySheetData.Clear();
            _itemSheetData.Clear();
            _itemPriceSheetData.Clear();
            _itemEngravingSheetData.Clear();
            _itemGambleSheetData.Clear();
            _itemBaseStatSheetData.Clear();
            _potionSheetData.Clear();
            _NPCSheetData.Clear();
            _NPCTradePopupSheetData.Clear();
            _statSheetData.Clear();
            _statValueRangeData.Clear();
            _playerStatCategorySheetData.Clear();
            _relicSheetData.Clear();
            _relicSynergySheetData.Clear();
            _prayersSheetData.Clear();
            _foodSheetData.Clear();
            _elixirSheetData.Clear();
            _essenceSheetData.Clear();
            _recipeSheetData.Clear();
            _soulGemSheetData.Clear();
            _optionAttributeSheetData.Clear();
            _optionCategorySheetData.Clear();
            _runeSheetData.Clear();
            _runewordSheetData.Clear();
            _tutorialSheetData.Clear();
            _skillSheetData.Clear();
            _skillCategorySheetData.Clear();
            _stringSheetData.Clear();
            _dialogueSheetData.Clear();
            _stringDialoguePopupSheetData.Clear();
            _stringExtraDialogueData.Clear();
            _stringTutorialData.Clear();
        }

        /// <summary>
        /// Uses the string table as the load marker: this is true once any String* row has been
        /// stored. Other tables may still be empty, for example when only the string files
        /// resolved.
        /// </summary>
        public static bool CheckLoaded()
        {
            return _stringSheetData.Count > 0;
        }

        /// <summary>
        /// Rebuilds every table from resources in a fixed order. It clears the tables, parses each
        /// sheet in _Sheet order, runs OnLoadJsonDatas, then validates, so the checks see fully
        /// merged tables.
        /// </summary>
        public static void Load()
        {
            // Without this clear, a second Load would keep stale rows and send repeated keys to
            // the duplicate path instead of replacing them.
            ClearAll();
            _deserializeSettings = new JsonSerializerSettings { ContractResolver = new PrivateSetterContractResolver() };

            // The cast is needed because Enum.GetValues returns an untyped Array.
            _Sheet[] sheetNames = (_Sheet[])Enum.GetValues(typeof(_Sheet));
            for (int i = 0; i < sheetNames.Length; ++i)
            {
                // For example, _Sheet.ItemPrice is looked up as 'ItemPrice.json'. A null or empty
                // result skips the sheet without any log.
                string resourcePath = PathManager.Lookup($"{sheetNames[i]}.json");
                if (string.IsNullOrEmpty(resourcePath))
                {
                    continue;
                }

                // Resources.Load returns null for a missing asset. That case, like empty text,
                // skips the sheet silently; the gap only shows up if LogErrorParseJsonData later
                // finds the table failing its check.
                TextAsset jsonTextAsset = Resources.Load<TextAsset>(resourcePath);
                if (null != jsonTextAsset && !string.IsNullOrEmpty(jsonTextAsset.text))
                {
                    ParseJsonData(sheetNames[i], jsonTextAsset.text);
                }
            }

            OnLoadJsonDatas();

            // Runs last so that each table is judged after all the sheets that feed it have been
            // merged.
            LogErrorParseJsonData();
        }

        /// <summary>
        /// Deserializes a JSON array into List&lt;T&gt; using Json.NET's default settings. Any
        /// exception is logged with its message and T's name and replaced by an empty list, so
        /// nothing propagates from here. A JSON null literal comes back as null.
        /// </summary>
        public static List<T> DeserializeObject<T>(string jsonData)
        {
            try
            {
                return JsonConvert.DeserializeObject<List<T>>(jsonData);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + " (ClassName: " + typeof(T) + ")");
                return new List<T>();
            }
        }

        /// <summary>
        /// Adds an error log naming T when the result is null or empty, but still returns that
        /// result unchanged. Every ParseXxx method reads its rows through this helper.
        /// </summary>
        private static List<T> DeserializeJsonData<T>(string jsonData)
        {
            try
            {
                List<T> list = DeserializeObject<T>(jsonData);
                if (list == null || list.Count == 0)
                {
                    Debug.LogError(typeof(T) + ", Json 파일을 역직렬화할 수 없습니다.");
                }

                return list;
            }
            catch (Exception ex)
            {
                Debug.LogError(typeof(T) + ", Json 파일의 역직렬화 작업 중 에러가 나타났습니다. " + ex);
            }

            // Reached only when the try block itself throws; the caller then receives null.
            return null;
        }
        #endregion

        #region Load Json Data
        /// <summary>
        /// Public entry point that routes one sheet's raw JSON to the parser for its row type. Load
        /// calls it, but it can also be fed text directly, in which case rows are added to whatever
        /// the tables already hold.
        /// </summary>
        public static void ParseJsonData(_Sheet sheet, string jsonData)
        {
            // Quest, QuestContents, ElixirSkill and StringDev match no case, so their text is
            // accepted but nothing is stored.
            switch (sheet)
            {
                // Both character sheets share one parser and one table keyed by TID.
                case _Sheet.Character:
                case _Sheet.MonsterCharacter:
                    ParseCharacterJsonData(sheet, jsonData);
                    break;
                case _Sheet.CharacterStat:
                    ParseCharacterStatJsonData(sheet, jsonData);
                    break;
                case _Sheet.CharacterStyle:
                    ParseCharacterStyleJsonData(sheet, jsonData);
                    break;
                case _Sheet.CharacterDifficulty:
                    ParseCharacterDifficultyJsonData(sheet, jsonData);
                    break;
                // These five skill sheets merge into _skillSheetData; ElixirSkill is not among
                // them.
                case _Sheet.Skill:
                case _Sheet.EssenceSkill:
                case _Sheet.PlayerSkill:
                case _Sheet.MonsterSkill:
                case _Sheet.RunewordSkill:
                    ParseSkillJsonData(sheet, jsonData);
                    break;
                case _Sheet.PlayerSkillCategory:
                    ParseSkillCategoryJsonData(sheet, jsonData);
                    break;
                case _Sheet.ExperiencePlayer:
                    ParseExpPlayerJsonData(sheet, jsonData);
                    break;
                case _Sheet.ExperienceMonster:
                    ParseExpMonsterJsonData(sheet, jsonData);
                    break;
                case _Sheet.DropItem:
                    ParseItemDropJsonData(sheet, jsonData);
                    break;
                case _Sheet.DropRelic:
                    ParseDropRelicJsonData(sheet, jsonData);
                    break;
                case _Sheet.DropCurrency:
                    ParseCurrencyDropJsonData(sheet, jsonData);
                    break;
                case _Sheet.DropLegendary:
                    ParseDropLegendaryJsonData(sheet, jsonData);
                    break;
                // All ten item-type sheets feed _itemSheetData, so every row is kept only if their
                // TIDs are distinct across the sheets.
                case _Sheet.Item:
                case _Sheet.ElixirItem:
                case _Sheet.EssenceItem:
                case _Sheet.FoodItem:
                case _Sheet.PotionItem:
                case _Sheet.RelicItem:
                case _Sheet.RuneItem:
                case _Sheet.PrayersItem:
                case _Sheet.RunewordItem:
                case _Sheet.SoulGemItem:
                    ParseItemJsonData(sheet, jsonData);
                    break;
                case _Sheet.ItemPrice:
                    ParseItemPriceJsonData(sheet, jsonData);
                    break;
                case _Sheet.ItemEngraving:
                    ParseItemEngravingJsonData(sheet, jsonData);
                    break;
                case _Sheet.ItemGamble:
                    ParseItemGambleJsonData(sheet, jsonData);
                    break;
                case _Sheet.ItemBaseStat:
                    ParseItemBaseStatJsonData(sheet, jsonData);
                    break;
                case _Sheet.Potion:
                    ParsePotionDataJsonData(sheet, jsonData);
                    break;
                case _Sheet.NPC:
                    ParseNPCJsonData(sheet, jsonData);
                    break;
                case _Sheet.NPCTradePopup:
                    ParseNPCTradePopupJsonData(sheet, jsonData);
                    break;
                case _Sheet.OptionCategory:
                    ParseOptionCategoryJsonData(sheet, jsonData);
                    break;
                case _Sheet.OptionAttribute:
                    ParseOptionAttributeJsonData(sheet, jsonData);
                    break;
                case _Sheet.Rune:
                    ParseRuneJsonData(sheet, jsonData);
                    break;
                case _Sheet.Runeword:
                    ParseRunewordJsonData(sheet, jsonData);
                    break;
                // Stat and PlayerStat share _statSheetData.
                case _Sheet.Stat:
                case _Sheet.PlayerStat:
                    ParseStatJsonData(sheet, jsonData);
                    break;
                case _Sheet.StatValueRange:
                    ParseStatValueRangeJsonData(sheet, jsonData);
                    break;
                case _Sheet.PlayerStatCategory:
                    ParsePlayerStatCategoryJsonData(sheet, jsonData);
                    break;
                case _Sheet.Relic:
                    ParseRelictJsonData(sheet, jsonData);
                    break;
                case _Sheet.RelicSynergy:
                    ParseRelictSynergyJsonData(sheet, jsonData);
                    break;
                case _Sheet.Prayers:
                    ParsePrayersJsonData(sheet, jsonData);
                    break;
                case _Sheet.Food:
                    ParseFoodJsonData(sheet, jsonData);
                    break;
                case _Sheet.Elixir:
                    ParseElixirJsonData(sheet, jsonData);
                    break;
                case _Sheet.Essence:
                    ParseEssenceJsonData(sheet, jsonData);
                    break;
                case _Sheet.Recipe:
                    ParseRecipeJsonData(sheet, jsonData);
                    break;
                case _Sheet.SoulGem:
                    ParseSoulGemJsonData(sheet, jsonData);
                    break;
                case _Sheet.Tutorial:
                    ParseTutorialData(sheet, jsonData);
                    break;
                // All these string sheets merge into _stringSheetData by ID. A repeated ID keeps
                // the row from the sheet that comes earlier in _Sheet, so String wins over
                // StringItem.
                case _Sheet.String:
                case _Sheet.StringProfile:
                case _Sheet.StringSetting:
                case _Sheet.StringSoliloquy:
                case _Sheet.StringEarlyAccess:
                case _Sheet.StringNotice:
                case _Sheet.StringArea:
                case _Sheet.StringBuff:
                case _Sheet.StringCharacter:
                case _Sheet.StringLoading:
                case _Sheet.StringNPC:
                case _Sheet.StringOption:
                case _Sheet.StringPlayerSkill:
                case _Sheet.StringQuest:
                case _Sheet.StringRelicSkill:
                case _Sheet.StringRelicSynergySkill:
                case _Sheet.StringSkill:
                case _Sheet.StringMonsterSkill:
                case _Sheet.StringLegendarySkill:
                case _Sheet.StringEssenceSkill:
                case _Sheet.StringElixirSkill:
                case _Sheet.StringStatus:
                case _Sheet.StringSynergy:
                case _Sheet.StringItem:
                case _Sheet.StringEquipmentItem:
                case _Sheet.StringLegendaryItem:
                case _Sheet.StringEssenceItem:
                case _Sheet.StringFoodItem:
                case _Sheet.StringElixirItem:
                case _Sheet.StringPotionItem:
                case _Sheet.StringPackageItem:
                case _Sheet.StringRelicItem:
                case _Sheet.StringPrayersItem:
                case _Sheet.StringSoulGemItem:
                case _Sheet.StringQuestItem:
                case _Sheet.StringRuneItem:
                    ParseStringJsonData(sheet, jsonData);
                    break;
                // Dialogue rows are grouped per NPC instead of being keyed uniquely; see
                // ParseDialogueStringJsonData.
                case _Sheet.StringDialogue:
                    ParseDialogueStringJsonData(sheet, jsonData);
                    break;
                case _Sheet.StringDialoguePopup:
                    ParseStringDialoguePopupStringJsonData(sheet, jsonData);
                    break;
                case _Sheet.StringExtraDialogue:
                    ParseStringExtraDialogueData(sheet, jsonData);
                    break;
                case _Sheet.StringTutorial:
                    ParseStringTutorialData(sheet, jsonData);
                    break;
            }
        }

        /// <summary>
        /// Shared by the Skill, EssenceSkill, PlayerSkill, MonsterSkill and RunewordSkill sheets,
        /// so rows from all five land in one table keyed by TID.
        /// </summary>
        private static void ParseSkillJsonData(_Sheet sheet, string jsonData)
        {
            List<SkillData> list = DeserializeJsonData<SkillData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                // ParseData runs on every row before the key check, including rows that end up
                // rejected as duplicates.
                list[i].ParseData();

                // The first row per TID wins. If Skill and PlayerSkill both hold TID 300, the
                // Skill row is kept because Skill is parsed first. The PlayerSkill row goes to the
                // duplicate report, labelled with its Name.
                if (!_skillSheetData.ContainsKey(list[i].TID))
                {
                    _skillSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            // The reported count is the number of rows deserialized from this sheet, not the
            // number stored, so it includes duplicates that were dropped.
            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Stores skill category rows by TID. A repeated TID is reported with the row's Category.
        /// </summary>
        private static void ParseSkillCategoryJsonData(_Sheet sheet, string jsonData)
        {
            List<CharacterSkillCategoryData> list = DeserializeJsonData<CharacterSkillCategoryData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_skillCategorySheetData.ContainsKey(list[i].TID))
                {
                    _skillCategorySheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Category.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Stores one row per Level. FindPlayerNextExp reads NextExperience using the same Level
        /// key.
        /// </summary>
        private static void ParseExpPlayerJsonData(_Sheet sheet, string jsonData)
        {
            List<ExperiencePlayerData> list = DeserializeJsonData<ExperiencePlayerData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_expPlayerSheetData.ContainsKey(list[i].Level))
                {
                    _expPlayerSheetData.Add(list[i].Level, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Level.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Stores rows under TreasureClass rather than TID, and the duplicate report shows that
        /// value.
        /// </summary>
        private static void ParseExpMonsterJsonData(_Sheet sheet, string jsonData)
        {
            List<ExperienceMonsterData> list = DeserializeJsonData<ExperienceMonsterData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_expMonsterSheetData.ContainsKey(list[i].TreasureClass))
                {
                    _expMonsterSheetData.Add(list[i].TreasureClass, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].TreasureClass.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Drop rows are keyed by TID. FindItemDropDataClone(DropSpawnerNames) reaches a row only
        /// when the spawner's integer value equals its TID.
        /// </summary>
        private static void ParseItemDropJsonData(_Sheet sheet, string jsonData)
        {
            List<DropItemData> list = DeserializeJsonData<DropItemData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_dropItemSheetData.ContainsKey(list[i].TID))
                {
                    _dropItemSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// The only drop table keyed by text. Rows go in under their Name, which is also what a
        /// duplicate report shows.
        /// </summary>
        private static void ParseDropRelicJsonData(_Sheet sheet, string jsonData)
        {
            List<DropRelicData> list = DeserializeJsonData<DropRelicData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_dropRelicSheetData.ContainsKey(list[i].Name))
                {
                    _dropRelicSheetData.Add(list[i].Name, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name, sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Rows are keyed by MonsterLevel, so when two rows share a monster level only the first is
        /// kept.
        /// </summary>
        private static void ParseCurrencyDropJsonData(_Sheet sheet, string jsonData)
        {
            List<DropCurrencyData> list = DeserializeJsonData<DropCurrencyData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_dropCurrencySheetData.ContainsKey(list[i].MonsterLevel))
                {
                    _dropCurrencySheetData.Add(list[i].MonsterLevel, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].MonsterLevel.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// One row per Tier; FindDropLegendaryDataClone reads this table by tier.
        /// </summary>
        private static void ParseDropLegendaryJsonData(_Sheet sheet, string jsonData)
        {
            List<DropLegendaryData> list = DeserializeJsonData<DropLegendaryData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_dropLegendarySheetData.ContainsKey(list[i].Tier))
                {
                    _dropLegendarySheetData.Add(list[i].Tier, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Tier.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Used by all ten item-type sheets. A TID already taken by an earlier sheet is reported
        /// with the later row's Name, and that row is dropped.
        /// </summary>
        private static void ParseItemJsonData(_Sheet sheet, string jsonData)
        {
            List<ItemData> list = DeserializeJsonData<ItemData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_itemSheetData.ContainsKey(list[i].TID))
                {
                    _itemSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// One price row per Level; FindItemPriceDataClone takes that level as its key.
        /// </summary>
        private static void ParseItemPriceJsonData(_Sheet sheet, string jsonData)
        {
            List<ItemPriceData> list = DeserializeJsonData<ItemPriceData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_itemPriceSheetData.ContainsKey(list[i].Level))
                {
                    _itemPriceSheetData.Add(list[i].Level, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Level.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Engraving rows keyed by Level, with duplicates reported by that Level.
        /// </summary>
        private static void ParseItemEngravingJsonData(_Sheet sheet, string jsonData)
        {
            List<ItemEngravingData> list = DeserializeJsonData<ItemEngravingData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_itemEngravingSheetData.ContainsKey(list[i].Level))
                {
                    _itemEngravingSheetData.Add(list[i].Level, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Level.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Gamble rows keyed by Level, with duplicates reported by that Level.
        /// </summary>
        private static void ParseItemGambleJsonData(_Sheet sheet, string jsonData)
        {
            List<ItemGambleData> list = DeserializeJsonData<ItemGambleData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_itemGambleSheetData.ContainsKey(list[i].Level))
                {
                    _itemGambleSheetData.Add(list[i].Level, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Level.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Base stat rows keyed by TID; a duplicate is reported by the TID itself.
        /// </summary>
        private static void ParseItemBaseStatJsonData(_Sheet sheet, string jsonData)
        {
            List<ItemBaseStatData> list = DeserializeJsonData<ItemBaseStatData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_itemBaseStatSheetData.ContainsKey(list[i].TID))
                {
                    _itemBaseStatSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].TID.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Fed only by the Potion sheet; duplicates are reported by TID.
        /// </summary>
        private static void ParsePotionDataJsonData(_Sheet sheet, string jsonData)
        {
            List<PotionData> list = DeserializeJsonData<PotionData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_potionSheetData.ContainsKey(list[i].TID))
                {
                    _potionSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].TID.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// NPC rows keyed by TID. FindNPCDataClone(NPCNames) finds a row only when the NPC's enum
        /// value equals its TID.
        /// </summary>
        private static void ParseNPCJsonData(_Sheet sheet, string jsonData)
        {
            List<NPCData> list = DeserializeJsonData<NPCData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_NPCSheetData.ContainsKey(list[i].TID))
                {
                    _NPCSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Trade popup rows keyed by TID, with duplicates reported by NPCName. The NPCNames
        /// overload of the finder converts the name to its integer value, so a row is found only
        /// when its TID equals that value.
        /// </summary>
        private static void ParseNPCTradePopupJsonData(_Sheet sheet, string jsonData)
        {
            List<NPCTradePopupData> list = DeserializeJsonData<NPCTradePopupData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_NPCTradePopupSheetData.ContainsKey(list[i].TID))
                {
                    _NPCTradePopupSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].NPCName.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Serves both Stat and PlayerStat, so a PlayerStat row whose TID a Stat row already used
        /// is dropped.
        /// </summary>
        private static void ParseStatJsonData(_Sheet sheet, string jsonData)
        {
            List<StatData> list = DeserializeJsonData<StatData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_statSheetData.ContainsKey(list[i].TID))
                {
                    _statSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Value range rows keyed by TID. FindStatValueRangeDataClone(StatNames) finds a row only
        /// when the stat's integer value equals that TID.
        /// </summary>
        private static void ParseStatValueRangeJsonData(_Sheet sheet, string jsonData)
        {
            List<StatValueRangeData> list = DeserializeJsonData<StatValueRangeData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_statValueRangeData.ContainsKey(list[i].TID))
                {
                    _statValueRangeData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Category rows keyed by TID and reported by AttributeType on a clash. They are looked up
        /// through ItemOptionAttributeTypes values converted to integers.
        /// </summary>
        private static void ParsePlayerStatCategoryJsonData(_Sheet sheet, string jsonData)
        {
            List<PlayerStatCategoryData> list = DeserializeJsonData<PlayerStatCategoryData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_playerStatCategorySheetData.ContainsKey(list[i].TID))
                {
                    _playerStatCategorySheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].AttributeType.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Relic rows keyed by TID. GetRelicNamesByCharacter later reads them through
        /// FindRelicDataClone.
        /// </summary>
        private static void ParseRelictJsonData(_Sheet sheet, string jsonData)
        {
            List<RelicData> list = DeserializeJsonData<RelicData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_relicSheetData.ContainsKey(list[i].TID))
                {
                    _relicSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Synergy rows keyed by TID. FindRelicSynergyDataClone(SkillNames) later scans their
        /// ActivatingSkills.
        /// </summary>
        private static void ParseRelictSynergyJsonData(_Sheet sheet, string jsonData)
        {
            List<RelicSynergyData> list = DeserializeJsonData<RelicSynergyData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_relicSynergySheetData.ContainsKey(list[i].TID))
                {
                    _relicSynergySheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Prayer rows keyed by TID, with duplicates reported by Name.
        /// </summary>
        private static void ParsePrayersJsonData(_Sheet sheet, string jsonData)
        {
            List<PrayersData> list = DeserializeJsonData<PrayersData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_prayersSheetData.ContainsKey(list[i].TID))
                {
                    _prayersSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Food rows keyed by TID; GetAllFoodCount reports how many distinct TIDs end up here.
        /// </summary>
        private static void ParseFoodJsonData(_Sheet sheet, string jsonData)
        {
            List<FoodData> list = DeserializeJsonData<FoodData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_foodSheetData.ContainsKey(list[i].TID))
                {
                    _foodSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Elixir rows keyed by TID, with duplicates reported by Name.
        /// </summary>
        private static void ParseElixirJsonData(_Sheet sheet, string jsonData)
        {
            List<ElixirData> list = DeserializeJsonData<ElixirData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_elixirSheetData.ContainsKey(list[i].TID))
                {
                    _elixirSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Essence rows keyed by TID, with duplicates reported by Name.
        /// </summary>
        private static void ParseEssenceJsonData(_Sheet sheet, string jsonData)
        {
            List<EssenceData> list = DeserializeJsonData<EssenceData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_essenceSheetData.ContainsKey(list[i].TID))
                {
                    _essenceSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Recipe rows keyed by TID; GetRecipeDatas reads them back by RecipeNames value.
        /// </summary>
        private static void ParseRecipeJsonData(_Sheet sheet, string jsonData)
        {
            List<RecipeData> list = DeserializeJsonData<RecipeData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_recipeSheetData.ContainsKey(list[i].TID))
                {
                    _recipeSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Soul gem rows keyed by TID. FindSoulGemDataClone can also reach them from a name string
        /// through ConvertTo.
        /// </summary>
        private static void ParseSoulGemJsonData(_Sheet sheet, string jsonData)
        {
            List<SoulGemData> list = DeserializeJsonData<SoulGemData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_soulGemSheetData.ContainsKey(list[i].TID))
                {
                    _soulGemSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Option attribute rows keyed by TID, with duplicates reported by AttributeType.
        /// </summary>
        private static void ParseOptionAttributeJsonData(_Sheet sheet, string jsonData)
        {
            List<OptionAttributeData> list = DeserializeJsonData<OptionAttributeData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_optionAttributeSheetData.ContainsKey(list[i].TID))
                {
                    _optionAttributeSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].AttributeType.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Option category rows keyed by TID, later looked up by ItemSubCategories values.
        /// </summary>
        private static void ParseOptionCategoryJsonData(_Sheet sheet, string jsonData)
        {
            List<OptionCategoryData> list = DeserializeJsonData<OptionCategoryData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_optionCategorySheetData.ContainsKey(list[i].TID))
                {
                    _optionCategorySheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Rune rows keyed by TID. GetAllRuneNames later skips the row stored under key 0.
        /// </summary>
        private static void ParseRuneJsonData(_Sheet sheet, string jsonData)
        {
            List<RuneData> list = DeserializeJsonData<RuneData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_runeSheetData.ContainsKey(list[i].TID))
                {
                    _runeSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Runeword rows keyed by TID, read by FindRunewordData and GetLegendaryEquipments.
        /// </summary>
        private static void ParseRunewordJsonData(_Sheet sheet, string jsonData)
        {
            List<RunewordData> list = DeserializeJsonData<RunewordData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_runewordSheetData.ContainsKey(list[i].TID))
                {
                    _runewordSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Shared by every String* sheet except the dialogue, dialogue popup, extra dialogue and
        /// tutorial string sheets. Rows are keyed by ID, so the sheet that comes first in _Sheet
        /// order owns a repeated ID.
        /// </summary>
        private static void ParseStringJsonData(_Sheet sheet, string jsonData)
        {
            List<StringData> list = DeserializeJsonData<StringData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_stringSheetData.ContainsKey(list[i].ID))
                {
                    _stringSheetData.Add(list[i].ID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].ID.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Groups rows by NPC name with no duplicate check. Two identical rows are both kept and
        /// are later returned twice.
        /// </summary>
        private static void ParseDialogueStringJsonData(_Sheet sheet, string jsonData)
        {
            List<DialogueStringData> list = DeserializeJsonData<DialogueStringData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                // ToString gives the enum member's name, so every reader must build the key the
                // same way.
                var npcName = list[i].NPC.ToString();
                _dialogueSheetData.Add(npcName, list[i]);
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Popup rows keyed by TID; FindStringDialoguePopupData(NPCNames) reads them by NPC enum
        /// value.
        /// </summary>
        private static void ParseStringDialoguePopupStringJsonData(_Sheet sheet, string jsonData)
        {
            List<StringDialoguePopupData> list = DeserializeJsonData<StringDialoguePopupData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_stringDialoguePopupSheetData.ContainsKey(list[i].TID))
                {
                    _stringDialoguePopupSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].TID.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Extra dialogue rows keyed by their ID string; GetStringExtraDialogueData later filters
        /// them by stage and talker.
        /// </summary>
        private static void ParseStringExtraDialogueData(_Sheet sheet, string jsonData)
        {
            List<StringExtraDialogueData> list = DeserializeJsonData<StringExtraDialogueData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_stringExtraDialogueData.ContainsKey(list[i].ID))
                {
                    _stringExtraDialogueData.Add(list[i].ID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].ID.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Tutorial text rows keyed by their ID string, with duplicates reported by that ID.
        /// </summary>
        private static void ParseStringTutorialData(_Sheet sheet, string jsonData)
        {
            List<StringTutorialData> list = DeserializeJsonData<StringTutorialData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_stringTutorialData.ContainsKey(list[i].ID))
                {
                    _stringTutorialData.Add(list[i].ID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].ID.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Character rows from both Character and MonsterCharacter, keyed by TID. GetCharacterNames
        /// and GetCharacterDataClones later filter them by Camp.
        /// </summary>
        private static void ParseCharacterJsonData(_Sheet sheet, string jsonData)
        {
            List<CharacterData> list = DeserializeJsonData<CharacterData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_characterSheetData.ContainsKey(list[i].TID))
                {
                    _characterSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Character stat rows keyed by TID; FindCharacterStatDataClone passes its level argument
        /// as that TID.
        /// </summary>
        private static void ParseCharacterStatJsonData(_Sheet sheet, string jsonData)
        {
            List<CharacterStatData> list = DeserializeJsonData<CharacterStatData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_characterStatSheetData.ContainsKey(list[i].TID))
                {
                    _characterStatSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].TID.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Style rows keyed by TID, with duplicates reported by Style.
        /// </summary>
        private static void ParseCharacterStyleJsonData(_Sheet sheet, string jsonData)
        {
            List<CharacterStyleData> list = DeserializeJsonData<CharacterStyleData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_characterStyleSheetData.ContainsKey(list[i].TID))
                {
                    _characterStyleSheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Style.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Difficulty rows keyed by TID and looked up by DifficultyLevels value.
        /// </summary>
        private static void ParseCharacterDifficultyJsonData(_Sheet sheet, string jsonData)
        {
            List<CharacterDifficultyData> list = DeserializeJsonData<CharacterDifficultyData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_characterDifficultySheetData.ContainsKey(list[i].TID))
                {
                    _characterDifficultySheetData.Add(list[i].TID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }

        /// <summary>
        /// Tutorial rows keyed by ID, with duplicates reported by Name.
        /// </summary>
        private static void ParseTutorialData(_Sheet sheet, string jsonData)
        {
            List<TutorialData> list = DeserializeJsonData<TutorialData>(jsonData);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].ParseData();

                if (!_tutorialSheetData.ContainsKey(list[i].ID))
                {
                    _tutorialSheetData.Add(list[i].ID, list[i]);
                }
                else
                {
                    LogErrorSameKeyAlreadyExists(list[i].Name.ToString(), sheet.ToString());
                }
            }

            Log.Progress(LogTags.JsonData, string.Concat("(", sheet.ToSelectString(), ") Json 데이터를 읽어옵니다. 불러온 데이터의 수: ", list.Count.ToSelectString(), ")"));
        }
        #endregion

        #region On Load Json Data
        private static void OnLoadJsonDatas()
        {
        }

        /// <summary>
        /// Calls OnLoadData on every element in array order. The string overload below is the same
        /// apart from the key type.
        /// </summary>
        private static void OnLoadJsonData(IData<int>[] datas)
        {
            for (int i = 0; i < datas.Length; i++)
            {
                datas[i].OnLoadData();
            }
        }

        private static void OnLoadJsonData(IData<string>[] datas)
        {
            for (int i = 0; i < datas.Length; i++)
            {
                datas[i].OnLoadData();
            }
        }
        #endregion

        #region Errors
        /// <summary>
        /// Checks each listed table with DataValidator.IsValid and logs one error per failing
        /// table. It never throws or stops, so the other tables stay usable after a partial
        /// failure. The skill category, legendary drop, item base stat, player stat category,
        /// prayers, elixir, essence, recipe, extra dialogue and tutorial string tables are not
        /// checked here.
        /// </summary>
        private static void LogErrorParseJsonData()
        {
            if (!DataValidator.IsValid<int, CharacterData>(_characterSheetData))
            {
                Log.Error("[JsonDataManager] Character 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, CharacterStatData>(_characterStatSheetData))
            {
                Log.Error("[JsonDataManager] Character Stat 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, CharacterStyleData>(_characterStyleSheetData))
            {
                Log.Error("[JsonDataManager] Character Style 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, CharacterDifficultyData>(_characterDifficultySheetData))
            {
                Log.Error("[JsonDataManager] Character Difficulty 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, SkillData>(_skillSheetData))
            {
                Log.Error("[JsonDataManager] Skill 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, ExperiencePlayerData>(_expPlayerSheetData))
            {
                Log.Error("[JsonDataManager] EXP Player 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, ExperienceMonsterData>(_expMonsterSheetData))
            {
                Log.Error("[JsonDataManager] EXP Monster 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, DropItemData>(_dropItemSheetData))
            {
                Log.Error("[JsonDataManager] Item Drop 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<string, DropRelicData>(_dropRelicSheetData))
            {
                Log.Error("[JsonDataManager] Drop Relic 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, DropCurrencyData>(_dropCurrencySheetData))
            {
                Log.Error("[JsonDataManager] Drop Currency 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, ItemData>(_itemSheetData))
            {
                Log.Error("[JsonDataManager] Item 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, ItemPriceData>(_itemPriceSheetData))
            {
                Log.Error("[JsonDataManager] Item Price 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, ItemEngravingData>(_itemEngravingSheetData))
            {
                Log.Error("[JsonDataManager] Item Crafting 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, ItemGambleData>(_itemGambleSheetData))
            {
                Log.Error("[JsonDataManager] item Gamble 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, PotionData>(_potionSheetData))
            {
                Log.Error("[JsonDataManager] Potion 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, NPCData>(_NPCSheetData))
            {
                Log.Error("[JsonDataManager] NPC 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, NPCTradePopupData>(_NPCTradePopupSheetData))
            {
                Log.Error("[JsonDataManager] NPCTradePopup 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, StatData>(_statSheetData))
            {
                Log.Error("[JsonDataManager] Stat 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, StatValueRangeData>(_statValueRangeData))
            {
                Log.Error("[JsonDataManager] Stat Value Range Data를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, RelicData>(_relicSheetData))
            {
                Log.Error("[JsonDataManager] Relic 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, RelicSynergyData>(_relicSynergySheetData))
            {
                Log.Error("[JsonDataManager] Relic Synergy 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, FoodData>(_foodSheetData))
            {
                Log.Error("[JsonDataManager] Food 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, SoulGemData>(_soulGemSheetData))
            {
                Log.Error("[JsonDataManager] Soul Gem 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, OptionAttributeData>(_optionAttributeSheetData))
            {
                Log.Error("[JsonDataManager] Option Attribute 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, OptionCategoryData>(_optionCategorySheetData))
            {
                Log.Error("[JsonDataManager] Option Category 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, RuneData>(_runeSheetData))
            {
                Log.Error("[JsonDataManager] Rune 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, RunewordData>(_runewordSheetData))
            {
                Log.Error("[JsonDataManager] Runeword 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, TutorialData>(_tutorialSheetData))
            {
                Log.Error("[JsonDataManager] Tutorial 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<string, StringData>(_stringSheetData))
            {
                Log.Error("[JsonDataManager] String 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<string, DialogueStringData>(_dialogueSheetData))
            {
                Log.Error("[JsonDataManager] Dialogue 시트 데이터를 읽어오지 못했습니다.");
            }
            if (!DataValidator.IsValid<int, StringDialoguePopupData>(_stringDialoguePopupSheetData))
            {
                Log.Error("[JsonDataManager] String Dialogue Popup 시트 데이터를 읽어오지 못했습니다.");
            }
        }

        private static void LogErrorSameKeyAlreadyExists(string dataName, string sheetName)
        {
        }
        #endregion

        #region Get Data
        /// <summary>
        /// Returns the stored row's Clone() result. A miss returns a new default CharacterData
        /// rather than null, and the same hit-or-default shape repeats in the keyed finders below.
        /// </summary>
        public static CharacterData FindCharacterDataClone(int key)
        {
            if (_characterSheetData.ContainsKey(key))
            {
                return _characterSheetData[key].Clone();
            }
            return new CharacterData();
        }

        /// <summary>
        /// Enum overload: the name's integer value from Enum32ToInt is used as the TID. A
        /// CharacterNames member with value 7 finds the row whose TID is 7.
        /// </summary>
        public static CharacterData FindCharacterDataClone(CharacterNames key)
        {
            return FindCharacterDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// The level argument is used directly as the TID key of the character stat table.
        /// </summary>
        public static CharacterStatData FindCharacterStatDataClone(int level)
        {
            if (_characterStatSheetData.ContainsKey(level))
            {
                return _characterStatSheetData[level].Clone();
            }
            return new CharacterStatData();
        }

        /// <summary>
        /// Converts the style to its integer value, which must equal a row's TID for the row to be
        /// found.
        /// </summary>
        public static CharacterStyleData FindCharacterStyleDataClone(CharacterStyles characterStyle)
        {
            return FindCharacterStyleDataClone(characterStyle.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the stored style row, or a new default CharacterStyleData on a miss.
        /// </summary>
        public static CharacterStyleData FindCharacterStyleDataClone(int key)
        {
            if (_characterStyleSheetData.ContainsKey(key))
            {
                return _characterStyleSheetData[key].Clone();
            }
            return new CharacterStyleData();
        }

        /// <summary>
        /// The difficulty's integer value is used as the TID.
        /// </summary>
        public static CharacterDifficultyData FindCharacterDifficultyDataClone(DifficultyLevels difficulty)
        {
            return FindCharacterDifficultyDataClone(difficulty.Enum32ToInt());
        }

        /// <summary>
        /// Clone on a hit, a new default CharacterDifficultyData on a miss.
        /// </summary>
        public static CharacterDifficultyData FindCharacterDifficultyDataClone(int key)
        {
            if (_characterDifficultySheetData.ContainsKey(key))
            {
                return _characterDifficultySheetData[key].Clone();
            }
            return new CharacterDifficultyData();
        }

        /// <summary>
        /// Scans for the first skill that characterName owns and whose Index string equals index,
        /// in the table's enumeration order. On a match it looks the row up again through Name's
        /// integer value, so that row is found only when its Name value equals its TID. If nothing
        /// matches, the result is null, unlike the keyed overloads.
        /// </summary>
        public static SkillData FindSkillDataClone(CharacterNames characterName, string index)
        {
            SkillData[] array = _skillSheetData.Values.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Owners.Contains(characterName) && array[i].Index == index)
                {
                    return FindSkillDataClone(array[i].Name.Enum32ToInt());
                }
            }
            return null;
        }

        /// <summary>
        /// The skill name's integer value is used as the TID.
        /// </summary>
        public static SkillData FindSkillDataClone(SkillNames key)
        {
            return FindSkillDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Keyed skill lookup; a miss gives a new default SkillData, not null.
        /// </summary>
        public static SkillData FindSkillDataClone(int key)
        {
            if (_skillSheetData.ContainsKey(key))
            {
                return _skillSheetData[key].Clone();
            }
            return new SkillData();
        }

        /// <summary>
        /// The category enum's integer value is used as the TID.
        /// </summary>
        public static CharacterSkillCategoryData FindSkillCategoryDataClone(SkillCategories key)
        {
            return FindSkillCategoryDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the category row, or a new default CharacterSkillCategoryData on a miss.
        /// </summary>
        public static CharacterSkillCategoryData FindSkillCategoryDataClone(int key)
        {
            if (_skillCategorySheetData.ContainsKey(key))
            {
                return _skillCategorySheetData[key].Clone();
            }
            return new CharacterSkillCategoryData();
        }

        /// <summary>
        /// Reads NextExperience for a Level key. A missing level returns 0: if no row has Level 99,
        /// FindPlayerNextExp(99) gives 0, the same as a row whose NextExperience is 0.
        /// </summary>
        public static int FindPlayerNextExp(int level)
        {
            if (_expPlayerSheetData.ContainsKey(level))
            {
                return _expPlayerSheetData[level].NextExperience;
            }
            return 0;
        }

        /// <summary>
        /// Despite the parameter name, the key is the TreasureClass value that the monster
        /// experience rows were stored under. A miss returns 0.
        /// </summary>
        public static int FindMonsterExp(int level)
        {
            if (_expMonsterSheetData.ContainsKey(level))
            {
                return _expMonsterSheetData[level].DropMonsterExp;
            }
            return 0;
        }

        /// <summary>
        /// Same key as FindMonsterExp, reading DropEliteExp instead; a miss returns 0.
        /// </summary>
        public static int FindEliteExp(int level)
        {
            if (_expMonsterSheetData.ContainsKey(level))
            {
                return _expMonsterSheetData[level].DropEliteExp;
            }
            return 0;
        }

        /// <summary>
        /// Same key again, reading DropBossExp; a miss returns 0.
        /// </summary>
        public static int FindBossExp(int level)
        {
            if (_expMonsterSheetData.ContainsKey(level))
            {
                return _expMonsterSheetData[level].DropBossExp;
            }
            return 0;
        }

        /// <summary>
        /// Item names map to TIDs by integer value; GetItemNames and GetItemDatas rely on this for
        /// every enum member.
        /// </summary>
        public static ItemData FindItemDataClone(ItemNames key)
        {
            return FindItemDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the item row, or a new default ItemData when the TID was never stored.
        /// </summary>
        public static ItemData FindItemDataClone(int key)
        {
            if (_itemSheetData.ContainsKey(key))
            {
                return _itemSheetData[key].Clone();
            }
            return new ItemData();
        }

        /// <summary>
        /// The key is the Level value the price rows were stored under.
        /// </summary>
        public static ItemPriceData FindItemPriceDataClone(int key)
        {
            if (_itemPriceSheetData.ContainsKey(key))
            {
                return _itemPriceSheetData[key].Clone();
            }
            return new ItemPriceData();
        }

        /// <summary>
        /// The key is the Level value the engraving rows were stored under.
        /// </summary>
        public static ItemEngravingData FindItemEngravingDataClone(int key)
        {
            if (_itemEngravingSheetData.ContainsKey(key))
            {
                return _itemEngravingSheetData[key].Clone();
            }
            return new ItemEngravingData();
        }

        /// <summary>
        /// The key is the Level value the gamble rows were stored under.
        /// </summary>
        public static ItemGambleData FindItemGambleDataClone(int key)
        {
            if (_itemGambleSheetData.ContainsKey(key))
            {
                return _itemGambleSheetData[key].Clone();
            }
            return new ItemGambleData();
        }

        /// <summary>
        /// Base stat row by TID, or a new default on a miss.
        /// </summary>
        public static ItemBaseStatData FindItemBaseStatDataClone(int key)
        {
            if (_itemBaseStatSheetData.ContainsKey(key))
            {
                return _itemBaseStatSheetData[key].Clone();
            }
            return new ItemBaseStatData();
        }

        /// <summary>
        /// The potion name's integer value is used as the TID in the Potion-sheet table, not the
        /// item table.
        /// </summary>
        public static PotionData FindPotionDataClone(PotionNames key)
        {
            return FindPotionDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the potion row, or a new default PotionData on a miss.
        /// </summary>
        public static PotionData FindPotionDataClone(int key)
        {
            if (_potionSheetData.ContainsKey(key))
            {
                return _potionSheetData[key].Clone();
            }
            return new PotionData();
        }

        /// <summary>
        /// Returns the Name of the first NPC row whose Type equals type, in the table's enumeration
        /// order. If no row matches, it returns NPCNames.None. When several rows share a type, only
        /// one of them can ever be returned.
        /// </summary>
        public static NPCNames FindNPCNameByUseType(InteractionObjectUseTypes type)
        {
            NPCData[] list = _NPCSheetData.Values.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].Type == type)
                {
                    return list[i].Name;
                }
            }
            return NPCNames.None;
        }

        /// <summary>
        /// The NPC name's integer value is used as the TID.
        /// </summary>
        public static NPCData FindNPCDataClone(NPCNames key)
        {
            return FindNPCDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the NPC row, or a new default NPCData on a miss.
        /// </summary>
        public static NPCData FindNPCDataClone(int key)
        {
            if (_NPCSheetData.ContainsKey(key))
            {
                return _NPCSheetData[key].Clone();
            }
            return new NPCData();
        }

        /// <summary>
        /// The NPC name's integer value is used as the popup row's TID.
        /// </summary>
        public static NPCTradePopupData FindNPCTradePopupDataClone(NPCNames key)
        {
            return FindNPCTradePopupDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the trade popup row, or a new default on a miss.
        /// </summary>
        public static NPCTradePopupData FindNPCTradePopupDataClone(int key)
        {
            if (_NPCTradePopupSheetData.ContainsKey(key))
            {
                return _NPCTradePopupSheetData[key].Clone();
            }
            return new NPCTradePopupData();
        }

        /// <summary>
        /// DropSpawnerNames.None is rejected with an error log before any lookup and yields a
        /// default DropItemData.
        /// </summary>
        public static DropItemData FindItemDropDataClone(DropSpawnerNames key)
        {
            if (key == DropSpawnerNames.None)
            {
                Log.Error("아이템의 드랍 데이터를 찾을 수 없습니다.");
                return new DropItemData();
            }
            return FindItemDropDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Unlike most keyed lookups here, a miss is logged with the requested TID before the
        /// default is returned.
        /// </summary>
        public static DropItemData FindItemDropDataClone(int key)
        {
            if (_dropItemSheetData.ContainsKey(key))
            {
                return _dropItemSheetData[key].Clone();
            }
            Log.Error("아이템(TID:{0})의 드랍 데이터를 찾을 수 없습니다.", key);
            return new DropItemData();
        }

        /// <summary>
        /// String key: it must match a row's Name exactly, case included, because the dictionary
        /// uses the default string comparer. A miss is logged before a default is returned.
        /// </summary>
        public static DropRelicData FindDropRelicDataClone(string key)
        {
            if (_dropRelicSheetData.ContainsKey(key))
            {
                return _dropRelicSheetData[key].Clone();
            }
            Log.Error("아이템({0})의 드랍 데이터를 찾을 수 없습니다.", key);
            return new DropRelicData();
        }

        /// <summary>
        /// The argument, named treasureClass, is matched against the MonsterLevel keys that the
        /// currency rows were stored under. A miss gives a default.
        /// </summary>
        public static DropCurrencyData FindDropCurrencyDataClone(int treasureClass)
        {
            if (_dropCurrencySheetData.ContainsKey(treasureClass))
            {
                return _dropCurrencySheetData[treasureClass].Clone();
            }
            return new DropCurrencyData();
        }

        /// <summary>
        /// Clone of the row for this Tier, or a new default DropLegendaryData.
        /// </summary>
        public static DropLegendaryData FindDropLegendaryDataClone(int tier)
        {
            if (_dropLegendarySheetData.ContainsKey(tier))
            {
                return _dropLegendarySheetData[tier].Clone();
            }
            return new DropLegendaryData();
        }

        /// <summary>
        /// The NPC name's integer value is used as the popup string row's TID.
        /// </summary>
        public static StringDialoguePopupData FindStringDialoguePopupData(NPCNames key)
        {
            return FindStringDialoguePopupData(key.Enum32ToInt());
        }

        /// <summary>
        /// Returns a Clone on a hit even though the name lacks the word, and a new default on a
        /// miss.
        /// </summary>
        public static StringDialoguePopupData FindStringDialoguePopupData(int key)
        {
            if (_stringDialoguePopupSheetData.ContainsKey(key))
            {
                return _stringDialoguePopupSheetData[key].Clone();
            }
            return new StringDialoguePopupData();
        }

        /// <summary>
        /// Looks up by the extra dialogue row's ID string; a miss gives a new default.
        /// </summary>
        public static StringExtraDialogueData FindStringExtraDialogueData(string key)
        {
            if (_stringExtraDialogueData.ContainsKey(key))
            {
                return _stringExtraDialogueData[key].Clone();
            }
            return new StringExtraDialogueData();
        }

        /// <summary>
        /// Looks up by the tutorial string row's ID; a miss gives a new default.
        /// </summary>
        public static StringTutorialData FindStringTutorialData(string key)
        {
            if (_stringTutorialData.ContainsKey(key))
            {
                return _stringTutorialData[key].Clone();
            }
            return new StringTutorialData();
        }

        /// <summary>
        /// Logs when the stat table fails its IsValid check but carries on with the lookup anyway.
        /// In that case the lookup returns a default StatData on a miss.
        /// </summary>
        public static StatData FindStatDataClone(StatNames key)
        {
            int index = key.Enum32ToInt();
            if (!_statSheetData.IsValid())
            {
                Log.Error("시트 데이터를 불러오지 못했습니다. Count: 0");
            }
            return FindStatDataClone(index);
        }

        /// <summary>
        /// Clone of the stat row, or a new default StatData on a miss.
        /// </summary>
        public static StatData FindStatDataClone(int key)
        {
            if (_statSheetData.ContainsKey(key))
            {
                return _statSheetData[key].Clone();
            }
            return new StatData();
        }

        /// <summary>
        /// Looks up by the stat's integer value. Whenever the result fails IsValid it logs, with
        /// the table's current count, and returns the result either way.
        /// </summary>
        public static StatValueRangeData FindStatValueRangeDataClone(StatNames key)
        {
            StatValueRangeData dataClone = FindStatValueRangeDataClone(key.Enum32ToInt());
            if (!dataClone.IsValid())
            {
                Log.Error("{0}, StatValueRangeData를 불러올 수 없습니다. SheetData Count: {1}", key.ToLogString(), _statValueRangeData.Count.ToString());
            }
            return dataClone;
        }

        /// <summary>
        /// Clone of the range row, or a new default StatValueRangeData on a miss.
        /// </summary>
        public static StatValueRangeData FindStatValueRangeDataClone(int key)
        {
            if (_statValueRangeData.ContainsKey(key))
            {
                return _statValueRangeData[key].Clone();
            }
            return new StatValueRangeData();
        }

        /// <summary>
        /// The attribute type's integer value is used as the category TID.
        /// </summary>
        public static PlayerStatCategoryData FindPlayerStatCategoryDataClone(ItemOptionAttributeTypes key)
        {
            return FindPlayerStatCategoryDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the player stat category row, or a new default on a miss.
        /// </summary>
        public static PlayerStatCategoryData FindPlayerStatCategoryDataClone(int key)
        {
            if (_playerStatCategorySheetData.ContainsKey(key))
            {
                return _playerStatCategorySheetData[key].Clone();
            }
            return new PlayerStatCategoryData();
        }

        /// <summary>
        /// The relic name's integer value is used as the TID.
        /// </summary>
        public static RelicData FindRelicDataClone(RelicNames key)
        {
            return FindRelicDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the relic row, or a new default RelicData on a miss.
        /// </summary>
        public static RelicData FindRelicDataClone(int key)
        {
            if (_relicSheetData.ContainsKey(key))
            {
                return _relicSheetData[key].Clone();
            }
            return new RelicData();
        }

        /// <summary>
        /// The synergy name's integer value is used as the TID.
        /// </summary>
        public static RelicSynergyData FindRelicSynergyDataClone(RelicSynergyNames key)
        {
            return FindRelicSynergyDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the synergy row, or a new default RelicSynergyData on a miss.
        /// </summary>
        public static RelicSynergyData FindRelicSynergyDataClone(int key)
        {
            if (_relicSynergySheetData.ContainsKey(key))
            {
                return _relicSynergySheetData[key].Clone();
            }
            return new RelicSynergyData();
        }

        /// <summary>
        /// Scans every synergy's ActivatingSkills for skillName and returns the first row that
        /// lists it. The row is returned as stored, without Clone. The result is null when the
        /// table fails IsValid or when no synergy lists the skill.
        /// </summary>
        public static RelicSynergyData FindRelicSynergyDataClone(SkillNames skillName)
        {
            if (_relicSynergySheetData.IsValid())
            {
                RelicSynergyData[] array = _relicSynergySheetData.Values.ToArray();
                for (int i = 0; i < array.Length; i++)
                {
                    for (int j = 0; j < array[i].ActivatingSkills.Length; j++)
                    {
                        if (array[i].ActivatingSkills[j] == skillName)
                        {
                            return array[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The prayer name's integer value is used as the TID.
        /// </summary>
        public static PrayersData FindPrayersDataClone(PrayersNames key)
        {
            return FindPrayersDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the prayer row, or a new default PrayersData on a miss.
        /// </summary>
        public static PrayersData FindPrayersDataClone(int key)
        {
            if (_prayersSheetData.ContainsKey(key))
            {
                return _prayersSheetData[key].Clone();
            }
            return new PrayersData();
        }

        /// <summary>
        /// The recipe name's integer value is used as the TID.
        /// </summary>
        public static RecipeData FindRecipeDataClone(RecipeNames key)
        {
            return FindRecipeDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the recipe row, or a new default RecipeData on a miss.
        /// </summary>
        public static RecipeData FindRecipeDataClone(int key)
        {
            if (_recipeSheetData.ContainsKey(key))
            {
                return _recipeSheetData[key].Clone();
            }
            return new RecipeData();
        }

        /// <summary>
        /// Counts the distinct food TIDs stored, so duplicate rows rejected during parsing are not
        /// included.
        /// </summary>
        public static int GetAllFoodCount()
        {
            return _foodSheetData.Count;
        }

        /// <summary>
        /// The food name's integer value is used as the TID.
        /// </summary>
        public static FoodData FindFoodDataClone(FoodNames key)
        {
            return FindFoodDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the food row, or a new default FoodData on a miss.
        /// </summary>
        public static FoodData FindFoodDataClone(int key)
        {
            if (_foodSheetData.ContainsKey(key))
            {
                return _foodSheetData[key].Clone();
            }
            return new FoodData();
        }

        /// <summary>
        /// The elixir name's integer value is used as the TID.
        /// </summary>
        public static ElixirData FindElixirDataClone(ElixirNames key)
        {
            return FindElixirDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the elixir row, or a new default ElixirData on a miss.
        /// </summary>
        public static ElixirData FindElixirDataClone(int key)
        {
            if (_elixirSheetData.ContainsKey(key))
            {
                return _elixirSheetData[key].Clone();
            }
            return new ElixirData();
        }

        /// <summary>
        /// The essence name's integer value is used as the TID.
        /// </summary>
        public static EssenceData FindEssenceDataClone(EssenceNames key)
        {
            return FindEssenceDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the essence row, or a new default EssenceData on a miss.
        /// </summary>
        public static EssenceData FindEssenceDataClone(int key)
        {
            if (_essenceSheetData.ContainsKey(key))
            {
                return _essenceSheetData[key].Clone();
            }
            return new EssenceData();
        }

        /// <summary>
        /// Converts the text to a SoulGemNames value with ConvertTo, then looks up by that value's
        /// integer.
        /// </summary>
        public static SoulGemData FindSoulGemDataClone(string key)
        {
            return FindSoulGemDataClone(key.ConvertTo<SoulGemNames>());
        }

        /// <summary>
        /// The soul gem name's integer value is used as the TID.
        /// </summary>
        public static SoulGemData FindSoulGemDataClone(SoulGemNames key)
        {
            return FindSoulGemDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the soul gem row, or a new default SoulGemData on a miss.
        /// </summary>
        public static SoulGemData FindSoulGemDataClone(int key)
        {
            if (_soulGemSheetData.ContainsKey(key))
            {
                return _soulGemSheetData[key].Clone();
            }
            return new SoulGemData();
        }

        /// <summary>
        /// Reads the option attribute table, using the integer value of the
        /// ItemOptionAttributeTypes member as the TID.
        /// </summary>
        public static OptionAttributeData FindOptionSelectDataClone(ItemOptionAttributeTypes key)
        {
            return FindOptionSelectDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the option attribute row, or a new default on a miss.
        /// </summary>
        public static OptionAttributeData FindOptionSelectDataClone(int key)
        {
            if (_optionAttributeSheetData.ContainsKey(key))
            {
                return _optionAttributeSheetData[key].Clone();
            }
            return new OptionAttributeData();
        }

        /// <summary>
        /// The sub-category's integer value is used as the option category TID.
        /// </summary>
        public static OptionCategoryData FindOptionCategoryDataClone(ItemSubCategories key)
        {
            return FindOptionCategoryDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the option category row, or a new default on a miss.
        /// </summary>
        public static OptionCategoryData FindOptionCategoryDataClone(int key)
        {
            if (_optionCategorySheetData.ContainsKey(key))
            {
                return _optionCategorySheetData[key].Clone();
            }
            return new OptionCategoryData();
        }

        /// <summary>
        /// The tutorial name's integer value is used as the tutorial row ID.
        /// </summary>
        public static TutorialData FindTutorialDataClone(TutorialNames key)
        {
            return FindTutorialDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the tutorial row, or a new default TutorialData on a miss.
        /// </summary>
        public static TutorialData FindTutorialDataClone(int key)
        {
            if (_tutorialSheetData.ContainsKey(key))
            {
                return _tutorialSheetData[key].Clone();
            }
            return new TutorialData();
        }

        /// <summary>
        /// Returns the row's text from StringData.GetString rather than a row object. A missing ID
        /// gives string.Empty.
        /// </summary>
        public static string FindStringClone(string key)
        {
            if (_stringSheetData.ContainsKey(key))
            {
                return _stringSheetData[key].GetString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Same as the overload above, but asks GetString for a specific language.
        /// </summary>
        public static string FindStringClone(string key, LanguageNames languageName)
        {
            if (_stringSheetData.ContainsKey(key))
            {
                return _stringSheetData[key].GetString(languageName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the whole string row as a Clone, or a new default StringData when the ID is
        /// missing.
        /// </summary>
        public static StringData FindStringDataClone(string key)
        {
            if (_stringSheetData.ContainsKey(key))
            {
                return _stringSheetData[key].Clone();
            }
            return new StringData();
        }

        /// <summary>
        /// The rune name's integer value is used as the TID.
        /// </summary>
        public static RuneData FindRuneDataClone(RuneNames key)
        {
            return FindRuneDataClone(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the rune row, or a new default RuneData on a miss.
        /// </summary>
        public static RuneData FindRuneDataClone(int key)
        {
            if (_runeSheetData.ContainsKey(key))
            {
                return _runeSheetData[key].Clone();
            }
            return new RuneData();
        }

        /// <summary>
        /// Finds a rune by its Index field rather than its TID by scanning the table. The first
        /// match wins, and no match gives RuneNames.None.
        /// </summary>
        public static RuneNames FindRuneDataToIndex(int index)
        {
            RuneData[] array = _runeSheetData.Values.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Index == index)
                {
                    return array[i].Name;
                }
            }
            return RuneNames.None;
        }

        /// <summary>
        /// The item name's integer value is used as the runeword TID.
        /// </summary>
        public static RunewordData FindRunewordData(ItemNames key)
        {
            return FindRunewordData(key.Enum32ToInt());
        }

        /// <summary>
        /// Clone of the runeword row, or a new default RunewordData on a miss.
        /// </summary>
        public static RunewordData FindRunewordData(int key)
        {
            if (_runewordSheetData.ContainsKey(key))
            {
                return _runewordSheetData[key].Clone();
            }
            return new RunewordData();
        }

        /// <summary>
        /// Returns the first runeword whose RangeBuff equals buffNames, as the stored row with no
        /// Clone. The result is null when DataValidator rejects the array or nothing matches.
        /// </summary>
        public static RunewordData FindRunewordData(BuffNames buffNames)
        {
            RunewordData[] array = _runewordSheetData.Values.ToArray();
            if (DataValidator.IsValid(array))
            {
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].RangeBuff == buffNames)
                    {
                        return array[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the CharacterNames values from TSEnumEx.GetValues and uses each value's integer as
        /// a TID. It keeps the names whose row has the given Camp, and the list follows the enum's
        /// order. Rows whose TID matches no enum member are never returned.
        /// </summary>
        public static List<CharacterNames> GetCharacterNames(CharacterCamps characterCamp)
        {
            List<CharacterNames> list = new List<CharacterNames>();
            CharacterNames[] values = TSEnumEx.GetValues<CharacterNames>(false);
            for (int i = 0; i < values.Length; ++i)
            {
                int key = values[i].Enum32ToInt();

                if (_characterSheetData.ContainsKey(key))
                {
                    if (_characterSheetData[key].Camp == characterCamp)
                    {
                        list.Add(values[i]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Same walk as GetCharacterNames, but it collects the stored rows themselves with no Clone
        /// call.
        /// </summary>
        public static List<CharacterData> GetCharacterDataClones(CharacterCamps characterCamp)
        {
            List<CharacterData> list = new List<CharacterData>();
            foreach (var item in TSEnumEx.GetValues<CharacterNames>(false))
            {
                var key = item.Enum32ToInt();
                if (_characterSheetData.ContainsKey(key) && _characterSheetData[key].Camp == characterCamp)
                {
                    list.Add(_characterSheetData[key]);
                }
            }
            return list;
        }

        /// <summary>
        /// Collects the names of unblocked skills owned by characterName whose Category is anything
        /// other than 0.
        /// </summary>
        public static List<SkillNames> GetSkillNames(CharacterNames characterName)
        {
            List<SkillNames> list = new List<SkillNames>();
            SkillData[] array = _skillSheetData.Values.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (!array[i].IsBlock && array[i].Category != 0 && array[i].Owners.Contains(characterName))
                {
                    list.Add(array[i].Name);
                }
            }
            return list;
        }

        /// <summary>
        /// Like the overload above, but keeps only skills whose Category is exactly skillCategory.
        /// </summary>
        public static List<SkillNames> GetSkillNames(CharacterNames characterName, SkillCategories skillCategory)
        {
            List<SkillNames> list = new List<SkillNames>();
            SkillData[] array = _skillSheetData.Values.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (!array[i].IsBlock && array[i].Category == skillCategory && array[i].Owners.Contains(characterName))
                {
                    list.Add(array[i].Name);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the stored SkillData rows, with no Clone, for unblocked skills owned by
        /// characterName; there is no category filter.
        /// </summary>
        public static List<SkillData> GetSkillDatas(CharacterNames characterName)
        {
            List<SkillData> list = new List<SkillData>();
            SkillData[] array = _skillSheetData.Values.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (!array[i].IsBlock && array[i].Owners.Contains(characterName))
                {
                    list.Add(array[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Picks one random unblocked skill whose Type equals monsterSkillType.
        /// </summary>
        public static SkillNames PickMonsterSkilName(MonsterSkillTypes monsterSkillType)
        {
            List<SkillNames> list = new List<SkillNames>();
            foreach (KeyValuePair<int, SkillData> item in _skillSheetData)
            {
                if (!item.Value.IsBlock && item.Value.Type == monsterSkillType)
                {
                    list.Add(item.Value.Name);
                }
            }
            // No candidates gives SkillNames.None. A single candidate is returned directly,
            // skipping the random draw.
            if (list.Count == 0)
            {
                return SkillNames.None;
            }
            if (list.Count == 1)
            {
                return list[0];
            }
            // TSRandomEx.Range(0, list.Count) chooses the index into the candidate list.
            return list[TSRandomEx.Range(0, list.Count)];
        }

        /// <summary>
        /// Walks all ItemNames values and fetches each through FindItemDataClone. It keeps
        /// unblocked items of the given type whose returned object passes IsValid. For a missing
        /// TID, that object is a new default ItemData.
        /// </summary>
        public static ItemNames[] GetItemNames(ItemTypes type)
        {
            ItemNames[] values = TSEnumEx.GetValues<ItemNames>(false);
            List<ItemNames> list = new List<ItemNames>();
            for (int i = 0; i < values.Length; i++)
            {
                ItemData itemDataClone = FindItemDataClone(values[i]);
                if (itemDataClone.IsValid() && !itemDataClone.IsBlock && itemDataClone.Type == type)
                {
                    list.Add(values[i]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Same as the overload above, plus a grade test: an item is kept only when
        /// ContainsGrade(grade) returns false.
        /// </summary>
        public static ItemNames[] GetItemNames(ItemTypes type, GradeNames grade)
        {
            ItemNames[] values = TSEnumEx.GetValues<ItemNames>(false);
            List<ItemNames> list = new List<ItemNames>();
            for (int i = 0; i < values.Length; i++)
            {
                ItemData itemDataClone = FindItemDataClone(values[i]);
                if (itemDataClone.IsValid() && !itemDataClone.IsBlock && itemDataClone.Type == type && !itemDataClone.ContainsGrade(grade))
                {
                    list.Add(values[i]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns the clones themselves. The only filters are IsBlock and Type, with no IsValid
        /// test as in GetItemNames.
        /// </summary>
        public static ItemData[] GetItemDatas(ItemTypes type)
        {
            ItemNames[] values = TSEnumEx.GetValues<ItemNames>(false);
            List<ItemData> list = new List<ItemData>();
            for (int i = 0; i < values.Length; i++)
            {
                ItemData itemDataClone = FindItemDataClone(values[i]);
                if (!itemDataClone.IsBlock && itemDataClone.Type == type)
                {
                    list.Add(itemDataClone);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Collects clones of every recipe that passes IsValid, walking the RecipeNames values.
        /// </summary>
        public static RecipeData[] GetRecipeDatas()
        {
            RecipeNames[] values = TSEnumEx.GetValues<RecipeNames>(false);
            List<RecipeData> list = new List<RecipeData>();
            // Starts at 1, so the first value from GetValues is never looked up.
            for (int i = 1; i < values.Length; ++i)
            {
                RecipeData dataClone = FindRecipeDataClone(values[i]);
                if (dataClone.IsValid())
                {
                    list.Add(dataClone);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Keeps relics that pass IsValid, are not blocked, and list characterName through
        /// ContainsAcquirable. Like GetRecipeDatas, it skips the first enum value.
        /// </summary>
        public static RelicNames[] GetRelicNamesByCharacter(CharacterNames characterName)
        {
            RelicNames[] values = TSEnumEx.GetValues<RelicNames>(false);
            List<RelicNames> list = new List<RelicNames>();
            for (int i = 1; i < values.Length; ++i)
            {
                RelicData dataClone = FindRelicDataClone(values[i]);
                if (dataClone.IsValid() && !dataClone.IsBlock && dataClone.ContainsAcquirable(characterName))
                {
                    list.Add(values[i]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Lists unblocked runes from the table itself, excluding the row stored under key 0. The
        /// order follows the dictionary's enumeration.
        /// </summary>
        public static RuneNames[] GetAllRuneNames()
        {
            List<RuneNames> list = new List<RuneNames>();
            foreach (KeyValuePair<int, RuneData> item in _runeSheetData)
            {
                if (item.Key != 0 && !item.Value.IsBlock)
                {
                    list.Add(item.Value.Name);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Matches Difficulty and DropCharacter exactly; no IsBlock filter is applied here.
        /// </summary>
        public static RuneNames[] GetRuneNames(CharacterNames characterName, DifficultyLevels difficulty)
        {
            List<RuneNames> list = new List<RuneNames>();
            foreach (KeyValuePair<int, RuneData> item in _runeSheetData)
            {
                if (item.Value.Difficulty == difficulty && item.Value.DropCharacter == characterName)
                {
                    list.Add(item.Value.Name);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Collects candidate legendary equipment: unblocked runeword rows of the given tier whose
        /// ContainsUseable accepts characterClass. Each candidate is logged under LogTags.ItemDrop
        /// as it is added.
        /// </summary>
        public static ItemNames[] GetLegendaryEquipments(CharacterClasses characterClass, int tier)
        {
            List<ItemNames> list = new List<ItemNames>();
            foreach (KeyValuePair<int, RunewordData> item in _runewordSheetData)
            {
                if (!item.Value.IsBlock && item.Value.Tier == tier && item.Value.ContainsUseable(characterClass))
                {
                    list.Add(item.Value.Name);
                    Log.Progress(LogTags.ItemDrop, "{0} 티어 전설 장비({1}) 후보를 설정합니다.", tier.ToSelectString(), item.Value.Name.ToLogString());
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// True if the NPC has a dialogue row with the given type and order whose quest condition
        /// is met.
        /// </summary>
        public static bool ContainsDialogStringData(NPCNames npcName, DialogueTypes dialogueType, int dialogOrder)
        {
            var npcKey = npcName.ToString();
            // The multimap key is the enum name as text, the same form that
            // ParseDialogueStringJsonData used.
            if (!_dialogueSheetData.ContainsKey(npcKey))
            {
                return false;
            }

            var sheetData = _dialogueSheetData[npcKey];
            for (int i = 0; i < sheetData.Count; i++)
            {
                DialogueStringData data = sheetData[i];
                if (data.Type == dialogueType && data.NPC == npcName && data.Order == dialogOrder)
                {
                    // A row passes when it needs no quest, when GameApp.Instance is null, or when
                    // the selected profile has completed the quest. When Instance is null,
                    // GetSelectedProfile is never reached and every matching row counts.
                    if (data.ConditionQuest == QuestNames.None || GameApp.Instance == null || GameApp.GetSelectedProfile().Quest.IsCompleted(data.ConditionQuest))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every dialogue row stored for the NPC, with no type, order or quest filter. It
        /// returns null, not an empty array, when the NPC has no key in the table.
        /// </summary>
        public static DialogueStringData[] GetDialogStringData(NPCNames npcName)
        {
            var npcKey = npcName.ToString();
            if (!_dialogueSheetData.ContainsKey(npcKey))
            {
                return null;
            }

            var sheetData = _dialogueSheetData[npcKey];
            List<DialogueStringData> list = new List<DialogueStringData>();
            for (int i = 0; i < sheetData.Count; i++)
            {
                DialogueStringData data = sheetData[i];
                if (data.NPC == npcName)
                {
                    list.Add(data);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Shortcut for the typed overload with order 1.
        /// </summary>
        public static DialogueStringData[] GetDialogStringData(NPCNames npcName, DialogueTypes dialogueType)
        {
            return GetDialogStringData(npcName, dialogueType, 1);
        }

        /// <summary>
        /// Rows for the NPC at the given order, of any type, that meet their quest condition as in
        /// ContainsDialogStringData.
        /// </summary>
        public static DialogueStringData[] GetDialogStringData(NPCNames npcName, int dialogOrder)
        {
            var npcKey = npcName.ToString();
            if (!_dialogueSheetData.ContainsKey(npcKey))
            {
                return null;
            }

            var sheetData = _dialogueSheetData[npcKey];
            List<DialogueStringData> list = new List<DialogueStringData>();
            for (int i = 0; i < sheetData.Count; i++)
            {
                DialogueStringData data = sheetData[i];
                if (data.NPC == npcName && data.Order == dialogOrder)
                {
                    if (data.ConditionQuest == QuestNames.None || GameApp.Instance == null || GameApp.GetSelectedProfile().Quest.IsCompleted(data.ConditionQuest))
                    {
                        list.Add(data);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Rows matching the NPC, type and order whose quest condition is met.
        /// ContainsDialogStringData applies the same test but stops at the first hit.
        /// </summary>
        public static DialogueStringData[] GetDialogStringData(NPCNames npcName, DialogueTypes dialogueType, int dialogOrder)
        {
            var npcKey = npcName.ToString();
            if (!_dialogueSheetData.ContainsKey(npcKey))
            {
                return null;
            }

            var sheetData = _dialogueSheetData[npcKey];
            List<DialogueStringData> list = new List<DialogueStringData>();
            for (int i = 0; i < sheetData.Count; i++)
            {
                DialogueStringData data = sheetData[i];
                if (data.Type == dialogueType && data.NPC == npcName && data.Order == dialogOrder)
                {
                    if (data.ConditionQuest == QuestNames.None || GameApp.Instance == null || GameApp.GetSelectedProfile().Quest.IsCompleted(data.ConditionQuest))
                    {
                        list.Add(data);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Rows whose Talker equals talkerName and whose Stage is either stageName or
        /// StageNames.None. A None stage makes a line available on every stage.
        /// </summary>
        public static StringExtraDialogueData[] GetStringExtraDialogueData(StageNames stageName, string talkerName)
        {
            StringExtraDialogueData[] array = _stringExtraDialogueData.Values.ToArray();
            List<StringExtraDialogueData> list = new List<StringExtraDialogueData>();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Stage == StageNames.None || array[i].Stage == stageName)
                {
                    if (array[i].Talker == talkerName)
                    {
                        list.Add(array[i]);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Collects every string row whose ID contains 'Loading'. The test is case-sensitive and
        /// ignores which String* sheet the row came from, so any ID with that substring is
        /// included.
        /// </summary>
        public static StringData[] GetLoadingStringData()
        {
            List<StringData> list = new List<StringData>();
            StringData[] array = _stringSheetData.Values.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].ID.Contains("Loading"))
                {
                    list.Add(array[i]);
                }
            }
            return list.ToArray();
        }
        #endregion
    }

}
