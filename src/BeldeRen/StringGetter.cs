/*
 * Builds localized display text by composing lookup keys from enum type and member names, reading
 * the text for the current language from JsonDataManager, and filling format places through
 * SafeFormat, which never throws on a bad format. The language is read from the GameSetting
 * singleton on every lookup and never cached, so a language change shows on the next call. Item,
 * food, prayer and soul-gem helpers map an ItemNames member to a sibling enum by its member name,
 * read that sheet's data, and join the description with stat lines built by GetStatLines. Two
 * static regexes shared by ConvertStyleToColorString and RemoveStyle handle style tags, and
 * ReplaceToken swaps name tokens in dialogue text for their localized names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Setting;
using ObmeRix.Stage;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Localized texts from the String* sheets of JsonDataManager, in the current language
    /// (GameSetting.Language). An enum member's text is stored under the key
    /// "&lt;EnumType&gt;_&lt;Member&gt;" (GetStringKey), for example "ItemNames_OneHandedSword1";
    /// its other texts add a suffix to that key: "_Desc" (description), "_Desc0", "_Desc1" ...
    /// (numbered description lines), "_SubDesc", "_Sub", "_Class", "_Status", "_StatusDetails",
    /// "_StatusDesc", "_StatusCategoryDesc", "_Operate", "_Prefix", "_Gamble", "_Warning",
    /// "_Format". Plain keys: "Level", "ItemLevel", "ObtainNotice", "UseNotice",
    /// "UnlockRuneNotice". A text may hold string.Format places ({0}, {1} ...) and TextMeshPro style
    /// tags (&lt;style=Value&gt;...&lt;/style&gt;). A missing key gives an empty string.
    /// Dialogue texts may name game objects with tokens that the Replace* methods turn into their
    /// texts: {Area:Name}, {Stage:Name}, {Monster:Name}, {NPC:Name}, {Item:Name}, {Synergy:Name}.
    /// </summary>
    public static partial class StringGetter
    {
        /// <summary>
        /// Captures the style name made of letters only, with or without quotes, so
        /// &lt;style="Buff"&gt; and &lt;style=Buff&gt; both capture Buff. A name holding digits or
        /// underscores does not match, and its tag is left as it is.
        /// </summary>
        private static readonly Regex STYLE_OPEN = new Regex("<style=\"?([A-Za-z]+)\"?>");
        /// <summary>
        /// Matches every closing tag on its own, without checking it against any opening tag.
        /// </summary>
        private static readonly Regex STYLE_CLOSE = new Regex("</style>");

        #region Key

        /// <summary>
        /// Uses the type's simple name without its namespace. A value with no member of its own
        /// makes ToString give its number, so the key names no text and the lookup returns an empty
        /// string.
        /// </summary>
        public static string GetStringKey<T>(this T value) where T : struct, Enum
        {
            return typeof(T).Name + "_" + value.ToString();
        }

        public static string GetSubStringKey<T>(this T value) where T : struct, Enum
        {
            return GetStringKey(value) + "_Sub";
        }

        public static string GetClassStringKey(this NPCNames npcName)
        {
            return GetStringKey(npcName) + "_Class";
        }

        #endregion

        #region Lookup

        /// <summary>
        /// The text under key in the current language; empty when there is none.
        /// </summary>
        public static string GetString(string key)
        {
            // A null or empty key returns early, without a lookup.
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            // The language is read on each call through CurrentLanguage.
            return JsonDataManager.FindStringClone(key, CurrentLanguage);
        }

        public static string GetString<T>(this T value) where T : struct, Enum
        {
            return GetString(GetStringKey(value));
        }

        public static string GetString<T>(this T value, string arg) where T : struct, Enum
        {
            return SafeFormat(GetString(value), arg);
        }

        /// <summary>
        /// Goes through SafeFormat, so a text without {0} comes back unchanged, and a text whose
        /// places don't fit the argument comes back raw with a warning.
        /// </summary>
        public static string GetString<T>(this T value, int arg) where T : struct, Enum
        {
            return SafeFormat(GetString(value), arg.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetDescString<T>(this T value) where T : struct, Enum
        {
            return GetString(GetStringKey(value) + "_Desc");
        }

        public static string GetDescString<T>(this T value, string arg) where T : struct, Enum
        {
            return SafeFormat(GetDescString(value), arg);
        }

        public static string GetDescString<T>(this T value, string[] args) where T : struct, Enum
        {
            // A null args array makes SafeFormat return the description with its places unfilled.
            return SafeFormat(GetDescString(value), args);
        }

        /// <summary>
        /// The numbered description line index ("_Desc0", "_Desc1" ...); empty past the last one.
        /// </summary>
        public static string GetDescString(this DifficultyLevels difficulty, int index)
        {
            // The index is written with the invariant culture, so index 2 gives
            // "DifficultyLevels_<Member>_Desc2". An index past the last line finds no key and
            // gives an empty string.
            return GetString(GetStringKey(difficulty) + "_Desc" + index.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetSubDescString<T>(this T value) where T : struct, Enum
        {
            return GetString(GetStringKey(value) + "_SubDesc");
        }

        public static string GetNotStyleString(AreaNames areaName)
        {
            // Only the tags are removed; the text between them stays.
            return RemoveStyle(GetString(areaName));
        }

        #endregion

        #region Item

        /// <summary>
        /// The item description, in developer-GUI colors when isGUI is true.
        /// </summary>
        public static string GetDescString(this ItemNames itemName, bool isGUI)
        {
            string text = GetDescString(itemName);
            return isGUI ? ConvertStyleToColorString(text) : text;
        }

        public static string GetSubDescString(this ItemNames itemName, bool isGUI)
        {
            string text = GetSubDescString(itemName);
            return isGUI ? ConvertStyleToColorString(text) : text;
        }

        /// <summary>
        /// The sub description with count in its {0}.
        /// </summary>
        public static string GetSubDescString(this ItemNames itemName, int count)
        {
            // count is written without culture grouping before it fills {0}.
            return SafeFormat(GetSubDescString(itemName), count.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The food's description followed by its stat lines.
        /// </summary>
        public static string GetFoodDescString(ItemNames itemName)
        {
            FoodNames foodName;
            // Enum.TryParse matches by member name, case-sensitively. An item with no FoodNames
            // member of the same name falls back to the plain item description, with no stat
            // lines.
            if (!Enum.TryParse(itemName.ToString(), out foodName))
            {
                return GetDescString(itemName);
            }

            // JoinLines drops whichever part is empty, so a food without stats shows only its
            // description, with no trailing newline.
            return JoinLines(GetDescString(foodName), GetStatString(foodName));
        }

        /// <summary>
        /// The prayer's description followed by its stat line.
        /// </summary>
        public static string GetPrayersDescString(ItemNames itemName)
        {
            PrayersNames prayersName;
            if (!Enum.TryParse(itemName.ToString(), out prayersName))
            {
                return GetDescString(itemName);
            }

            PrayersData data = JsonDataManager.FindPrayersDataClone(prayersName);
            // When the prayer data is invalid, only the description is shown.
            string stat = data.IsValid() ? GetItemOptionString(data.StatName, data.StatValue) : string.Empty;
            return JoinLines(GetDescString(prayersName), stat);
        }

        /// <summary>
        /// The potion's description with its values: {0} heal rate (percent), {1} fixed heal,
        /// {2} heal duration, {3} instant heal rate (percent).
        /// </summary>
        public static string GetEffectString(PotionNames potionName)
        {
            PotionData data = JsonDataManager.FindPotionDataClone(potionName);
            if (!data.IsValid())
            {
                return string.Empty;
            }

            // The array order must match the {0}..{3} places of the potion text; moving an entry
            // moves the value it fills.
            return GetDescString(potionName, new string[]
            {
                data.HealRate.GetPercentString(),
                data.FixedHealValue.ToString(CultureInfo.InvariantCulture),
                data.HealDuration.ToString(CultureInfo.InvariantCulture),
                data.InstantHealRate.GetPercentString(),
            });
        }

        public static string GetItemLevelString(int level)
        {
            return SafeFormat(GetString("ItemLevel"), level.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetLevelString(int level)
        {
            return SafeFormat(GetString("Level"), level.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetGambleString(EquipmentSlotTypes slotType)
        {
            return GetString(GetStringKey(slotType) + "_Gamble");
        }

        public static string GetFormatString(CurrencyNames currencyName)
        {
            return GetString(GetStringKey(currencyName) + "_Format");
        }

        public static string GetPrefixString(DifficultyLevels difficulty)
        {
            return GetString(GetStringKey(difficulty) + "_Prefix");
        }

        #endregion

        #region Notice

        /// <summary>
        /// "ObtainNotice" with the item's text, in the grade color when a grade is given.
        /// </summary>
        public static string GetObtainNoticeString(ItemNames itemName, GradeNames grade = GradeNames.None)
        {
            return GetObtainNotice(GetString(itemName), grade);
        }

        /// <summary>
        /// name is the member name of an item or a recipe.
        /// </summary>
        public static string GetObtainNoticeString(string name, GradeNames grade = GradeNames.None)
        {
            ItemNames itemName;
            RecipeNames recipeName;
            string text;
            // ItemNames.None is excluded, so a name that parses to None moves on to the recipe
            // parse.
            if (Enum.TryParse(name, out itemName) && itemName != ItemNames.None)
            {
                text = GetString(itemName);
            }
            else if (Enum.TryParse(name, out recipeName))
            {
                text = GetString(recipeName);
            }
            else
            {
                // A name that matches neither enum, such as text that is already localized, is
                // shown as it is.
                text = name;
            }
            return GetObtainNotice(text, grade);
        }

        public static string GetUseNoticeString(string itemText)
        {
            return SafeFormat(GetString("UseNotice"), itemText);
        }

        public static string GetUnlockRuneNoticeString(RuneNames runeName)
        {
            return SafeFormat(GetString("UnlockRuneNotice"), GetString(runeName));
        }

        public static string GetOperateString(MapObjectNames mapObjectName)
        {
            return GetString(GetStringKey(mapObjectName) + "_Operate");
        }

        private static string GetObtainNotice(string text, GradeNames grade)
        {
            if (grade != GradeNames.None)
            {
                // The color wraps only the item text before it goes into the notice, so the rest
                // of the notice keeps its own color.
                text = text.ToColorGradeString(grade);
            }
            return SafeFormat(GetString("ObtainNotice"), text);
        }

        /// <summary>
        /// The cost text of a consume type, a format with the cost in {0}.
        /// </summary>
        public static StringData GetFormatStringData(this VitalConsumeTypes consumeType)
        {
            // Returns the StringData under the bare key, with no suffix, so the caller can fill it
            // later through Format.
            return JsonDataManager.FindStringDataClone(GetStringKey(consumeType));
        }

        #endregion

        #region NPC / Skill state

        public static string GetClassString(NPCNames npcName)
        {
            return GetString(GetClassStringKey(npcName));
        }

        public static string GetWarningString(UISkillState state)
        {
            return GetString(GetStringKey(state) + "_Warning");
        }

        public static string GetSkillResourceString(VitalResourceTypes resourceType)
        {
            return GetString(resourceType);
        }

        #endregion

        #region Skill

        public static string GetValueDescString(SkillNames skillName, string[] values)
        {
            // values[i] fills place {i}; GetDescString for skills builds this array per level.
            return SafeFormat(GetDescString(skillName), values);
        }

        /// <summary>
        /// One line per state effect the skill lists, each that effect's description.
        /// </summary>
        public static string GetStateEffectDescString(SkillData skillData, bool isGUI)
        {
            if (!skillData.IsValid() || !skillData.StateEffectDetails.IsValid())
            {
                return string.Empty;
            }

            List<string> lines = new List<string>();
            for (int i = 0; i < skillData.StateEffectDetails.Length; i++)
            {
                // Effects with no description text are skipped, so a missing entry leaves no blank
                // line.
                string line = GetDescString(skillData.StateEffectDetails[i]);
                if (!string.IsNullOrEmpty(line))
                {
                    lines.Add(line);
                }
            }

            string text = string.Join("\n", lines);
            return isGUI ? ConvertStyleToColorString(text) : text;
        }

        #endregion

        #region Stat

        public static string GetStatusString(StatNames statName)
        {
            return GetString(GetStringKey(statName) + "_Status");
        }

        public static string GetStatusDetailsString(StatNames statName)
        {
            return GetString(GetStringKey(statName) + "_StatusDetails");
        }

        public static string GetStatusDescString(StatNames statName, string[] args = null)
        {
            // With args null, the raw text comes back, places included.
            return SafeFormat(GetString(GetStringKey(statName) + "_StatusDesc"), args);
        }

        public static string GetStatusDetailsCategoryDescString(StatNames statName, string[] args = null)
        {
            return SafeFormat(GetString(GetStringKey(statName) + "_StatusCategoryDesc"), args);
        }

        public static string GetItemOptionString(StatNames statName)
        {
            return GetString(statName);
        }

        /// <summary>
        /// "Name +value" (a percent stat as a percent); a negative value reads "Name -value".
        /// </summary>
        public static string GetItemOptionString(StatNames statName, float value)
        {
            // The sign comes from GetSignedValueString, so -3 reads "Name -3" and 0 reads "Name +"
            // followed by the formatted zero.
            return string.Format("{0} {1}", GetString(statName), GetSignedValueString(statName, value));
        }

        /// <summary>
        /// args holds value, min and max. The range follows the value between '@' marks
        /// ("Name +5 @(3 ~ 8)@") when min or max is set; UIDetailsString colors or drops it.
        /// </summary>
        public static string GetItemOptionRangeString(StatNames statName, float[] args)
        {
            if (args == null || args.Length == 0)
            {
                // With no args, only the stat name is given, without a value.
                return GetItemOptionString(statName);
            }

            string text = GetItemOptionString(statName, args[0]);
            // The range is added only when there are at least three entries and min or max is
            // nonzero. {5, 0, 0} gives just "Name +5", and {5, 3} with two entries also gives no
            // range.
            if (args.Length >= 3 && (!args[1].IsZero() || !args[2].IsZero()))
            {
                text = string.Format("{0} @({1})@", text, ValueStringEx.GetRangeString(statName, args[1], args[2]));
            }
            return text;
        }

        /// <summary>
        /// The option for count stacks of value; the value part in the select color when isSelect
        /// is true.
        /// </summary>
        public static string GetItemOptionExpendString(this StatNames statName, float value, int count = 1, bool isSelect = false)
        {
            // The value is multiplied by count before signing, so value 2.5 with count 3 is
            // formatted as +7.5 by ValueStringEx.
            string valueString = GetSignedValueString(statName, value * count);
            if (isSelect)
            {
                // Only the signed value takes the select color; the stat name stays plain.
                valueString = valueString.ToSelectString();
            }
            return string.Format("{0} {1}", GetString(statName), valueString);
        }

        public static string GetItemOptionExpendString(this StatNames statName, float value, Color color)
        {
            // As with the select color, only the signed value part is wrapped in color.
            return string.Format("{0} {1}", GetString(statName), GetSignedValueString(statName, value).ToColorString(color));
        }

        public static string GetStatString(ElixirNames name)
        {
            ElixirData data = JsonDataManager.FindElixirDataClone(name);
            return data.IsValid() ? GetStatLines(data.Stats, data.StatValues) : string.Empty;
        }

        public static string GetStatString(EssenceNames name)
        {
            EssenceData data = JsonDataManager.FindEssenceDataClone(name);
            return data.IsValid() ? GetStatLines(data.Stats, data.StatValues) : string.Empty;
        }

        public static string GetStatString(FoodNames name)
        {
            FoodData data = JsonDataManager.FindFoodDataClone(name);
            return data.IsValid() ? GetStatLines(data.Stats, data.StatValues) : string.Empty;
        }

        public static string GetStatString(RelicNames name)
        {
            RelicData data = JsonDataManager.FindRelicDataClone(name);
            // Relics read their base stat arrays, unlike the other sheets, which use Stats and
            // StatValues.
            return data.IsValid() ? GetStatLines(data.BaseStats, data.BaseStatValues) : string.Empty;
        }

        public static string GetStatString(SoulGemNames name)
        {
            SoulGemData data = JsonDataManager.FindSoulGemDataClone(name);
            return data.IsValid() ? GetStatLines(data.Stats, data.StatValues) : string.Empty;
        }

        public static string GetStatStringForEditor(PrayersNames name)
        {
            PrayersData data = JsonDataManager.FindPrayersDataClone(name);
            // Uses the same option format as GetPrayersDescString, but converted for the developer
            // GUI.
            return data.IsValid() ? ConvertStyleToColorString(GetItemOptionString(data.StatName, data.StatValue)) : string.Empty;
        }

        #endregion

        #region Format

        public static string Format(StringData data, params string[] args)
        {
            return data.GetFormatString(args);
        }

        /// <summary>
        /// The texts joined by ", ". For example, ("A", "B") gives "A, B".
        /// </summary>
        public static string ConcatStringWithComma(params string[] texts)
        {
            // Goes through StringEx.GetString, so a null array gives an empty string.
            return texts.GetString();
        }

        /// <summary>
        /// Turns TextMeshPro style tags into color tags the developer GUI reads:
        /// &lt;style=Name&gt; takes the TSColors entry of that name (white when there is none).
        /// </summary>
        public static string ConvertStyleToColorString(this string text)
        {
            // Null or empty text returns empty, so the regex calls never see null.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // Each match looks up a field of TSColors by the captured name through reflection,
            // with the default public binding and case-sensitive. An absent field, or one that is
            // not a Color, falls back to white.
            string result = STYLE_OPEN.Replace(text, match =>
            {
                Color color = TSColors.White;
                System.Reflection.FieldInfo field = typeof(TSColors).GetField(match.Groups[1].Value);
                if (field != null && field.FieldType == typeof(Color))
                {
                    color = (Color)field.GetValue(null);
                }
                return "<color=" + StringBuildUtils.TSColorEx.ColorToHex(color) + ">";
            });
            // Every closing tag becomes </color>, even one whose opening tag did not match
            // STYLE_OPEN.
            return STYLE_CLOSE.Replace(result, "</color>");
        }

        #endregion

        #region Replace

        public static string ReplaceAreaName(this string text)
        {
            // Turns {Area:Name} into the area's text; the other Replace methods work the same way
            // for their token names.
            return ReplaceToken<AreaNames>(text, "Area");
        }

        public static string ReplaceStageName(this string text)
        {
            return ReplaceToken<StageNames>(text, "Stage");
        }

        public static string ReplaceMonsterName(this string text)
        {
            return ReplaceToken<CharacterNames>(text, "Monster");
        }

        public static string ReplaceNPCName(this string text)
        {
            return ReplaceToken<NPCNames>(text, "NPC");
        }

        public static string ReplaceItemName(this string text)
        {
            return ReplaceToken<ItemNames>(text, "Item");
        }

        public static string ReplaceSynergyName(this string text)
        {
            return ReplaceToken<RelicSynergyNames>(text, "Synergy");
        }

        /// <summary>
        /// The text of the NPC whose member name this is; the name itself when there is none.
        /// </summary>
        public static string GetNPCString(this string npcName)
        {
            // Unlike GetString, this falls back to the given name, so an unknown NPC still shows
            // something.
            return GetStringByName<NPCNames>(npcName);
        }

        public static string GetQuestString(this string questName)
        {
            return GetStringByName<QuestNames>(questName);
        }

        #endregion

        #region Internal

        private static LanguageNames CurrentLanguage
        {
            // Read anew on every lookup, so texts follow language changes without a reload.
            get { return Singleton<GameSetting>.Instance.Language.Name; }
        }

        private static string SafeFormat(string format, params string[] args)
        {
            // A null format gives an empty string. With no args, the format comes back unchanged,
            // so places such as {0} stay literal.
            if (string.IsNullOrEmpty(format) || args == null || args.Length == 0)
            {
                return format ?? string.Empty;
            }

            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                Log.Warning(LogTags.String, "텍스트의 인자가 맞지 않습니다. {0}", format);
                return format;
            }
        }

        private static string GetSignedValueString(StatNames statName, float value)
        {
            // The absolute value is formatted, and the sign is put in front here, so the number
            // part never carries its own minus. Zero gets "+".
            string valueString = ValueStringEx.GetValueString(statName, Mathf.Abs(value));
            return (value < 0f ? "-" : "+") + valueString;
        }

        private static string GetStatLines(StatNames[] stats, float[] values)
        {
            if (stats == null || values == null)
            {
                return string.Empty;
            }

            List<string> lines = new List<string>();
            // Pairs stats and values by index up to the shorter array. Stats {A, None, B} with
            // values {1, 2} give only "A +1", since None is skipped and B has no value.
            for (int i = 0; i < stats.Length && i < values.Length; i++)
            {
                if (stats[i] == StatNames.None)
                {
                    continue;
                }
                lines.Add(GetItemOptionString(stats[i], values[i]));
            }
            return string.Join("\n", lines);
        }

        private static string JoinLines(string first, string second)
        {
            // An empty part adds no newline, and two empty parts give an empty string.
            if (string.IsNullOrEmpty(first))
            {
                return second ?? string.Empty;
            }
            if (string.IsNullOrEmpty(second))
            {
                return first;
            }
            return first + "\n" + second;
        }

        private static string RemoveStyle(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            // Opening tags are stripped first, then closing tags, leaving only the inner text.
            return STYLE_CLOSE.Replace(STYLE_OPEN.Replace(text, string.Empty), string.Empty);
        }

        private static string ReplaceToken<T>(string text, string tokenName) where T : struct, Enum
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // The regex is built on each call from the token name. Member names may hold letters,
            // digits and underscores, so "{Item:Name_2}" matches.
            Regex token = new Regex("\\{" + tokenName + ":([A-Za-z0-9_]+)\\}");
            // Each token is replaced by the localized name, or by the raw member name when it has
            // no text.
            return token.Replace(text, match => GetStringByName<T>(match.Groups[1].Value));
        }

        private static string GetStringByName<T>(string name) where T : struct, Enum
        {
            T value;
            // Enum.TryParse is case-sensitive here and also accepts numeric strings, so "3" parses
            // to the member whose value is 3.
            if (!string.IsNullOrEmpty(name) && Enum.TryParse(name, out value))
            {
                string text = GetString(value);
                if (!string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }
            // Unknown names, and names with an empty text, come back as given; null gives an empty
            // string.
            return name ?? string.Empty;
        }

        #endregion
    }
}
