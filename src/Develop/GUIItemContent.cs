/*
 * Builds display strings for one item in the developer GUI. These are a language-aware title and
 * separate description, sub-description, stat and skill texts, each chosen by the item's table
 * type. Callers fill Name and Data first, because every setup method switches on Data.Type and
 * turns Name into a type-specific enum by its string form. SetLanguage rebuilds Title only when
 * the language changes, and GetTitle wraps that cached Title in a grade colour. The Setup methods
 * are public and independent, so each text stays null until its own method assigns it.
 */
using System.Text;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;

namespace ObmeRix.Develop
{
    public class GUIItemContent
    {
        public ItemNames Name;              // 아이템 이름
        public ItemData Data;               // 아이템 테이블 정보
        public string Title { get; set; }   // 아이템 정보
        public string Description { get; private set; }
        public string SubDescription { get; private set; }
        public string StatDescription { get; private set; }
        public string SkillDescription { get; private set; }
        public LanguageNames Language;

        // 언어에 따라 Title 설정이 필요함

        public void SetLanguage(LanguageNames language)
        {
            // A repeated call with the same language does nothing. Language starts at the enum's
            // default value, so a first call with that value does not build Title either.
            if (Language != language)
            {
                Language = language;
                SetupTitle();
            }
        }

        /// <summary>
        /// Essence and Relic titles add the essence type or the two synergies from their data
        /// tables. Every other type, and an essence or relic whose lookup is not valid, falls
        /// through to the plain localized name at the end.
        /// </summary>
        private void SetupTitle()
        {
            switch (Data.Type)
            {
                case ItemTypes.Essence:
                    {
                        // Name is converted by its string form, so this relies on an EssenceNames
                        // member with the same spelling as the ItemNames member.
                        EssenceData essenceData = JsonDataManager.FindEssenceDataClone(Name.ToString().ConvertTo<EssenceNames>());
                        if (essenceData.IsValid())
                        {
                            // Gives "name (type)", with the essence type written by its ToString.
                            // The return skips the fallback below.
                            Title = string.Format("{0} ({1})", StringGetter.GetString(Name), essenceData.Type);
                            return;
                        }
                    }
                    break;
                case ItemTypes.Relic:
                    {
                        RelicData relicData = JsonDataManager.FindRelicDataClone(Name.ToString().ConvertTo<RelicNames>());
                        if (relicData.IsValid())
                        {
                            // Reads Synergies[0] and Synergies[1], so a valid relic entry must
                            // carry at least two synergies. The result reads "name (synergy1,
                            // synergy2)".
                            Title = StringGetter.GetString(Name) +
                                " (" + StringGetter.GetString(relicData.Synergies[0]) + ", " + StringGetter.GetString(relicData.Synergies[1]) + ")";
                            return;
                        }
                    }
                    break;
            }

            // Fallback for every other type and for an invalid essence or relic lookup.
            Title = StringGetter.GetString(Name);
        }

        /// <summary>
        /// The owned item's grade wins, then selectGrade unless it is None, then defaultGrade. The
        /// coloured text is always the cached Title, which SetLanguage or a direct assignment must
        /// have filled.
        /// </summary>
        public string GetTitle(VItem itemInfo, GradeNames selectGrade, GradeNames defaultGrade)
        {
            if (itemInfo != null)
            {
                return BeldeRen.ColorStringEx.ToColorGradeStringGUI(itemInfo.Grade, Title);
            }

            if (selectGrade != GradeNames.None)
            {
                return BeldeRen.ColorStringEx.ToColorGradeStringGUI(selectGrade, Title);
            }

            return BeldeRen.ColorStringEx.ToColorGradeStringGUI(defaultGrade, Title);
        }

        //----- Setup

        #region Setup

        public void SetupDecription()
        {
            switch (Data.Type)
            {
                // Only the food text goes through the style-to-colour conversion here; Soulgem and
                // Prayers use their own lookups without it.
                case ItemTypes.Food:
                    Description = StringGetter.GetFoodDescString(Name);
                    Description = StringGetter.ConvertStyleToColorString(Description);

                    break;
                case ItemTypes.Soulgem:
                    Description = StringGetter.GetMySoulGemDescString(Name);
                    break;
                case ItemTypes.Prayers:
                    Description = StringGetter.GetPrayersDescString(Name);
                    break;

                // A rune's description is two lines built from string-table formats: the rune's
                // difficulty, then the character that drops it. Each line ends with the newline
                // AppendLine adds.
                case ItemTypes.Rune:
                    {
                        var itemData = JsonDataManager.FindRuneDataClone(Name.ToString().ConvertTo<RuneNames>());

                        string difficultyFormat = JsonDataManager.FindStringClone("Drop_Rune_Difficulty_Format");
                        string bossFormat = JsonDataManager.FindStringClone("Drop_Rune_Boss_Format");

                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(string.Format(difficultyFormat, StringGetter.GetString(itemData.Difficulty)));
                        sb.AppendLine(string.Format(bossFormat, StringGetter.GetString(itemData.DropCharacter)));
                        Description = sb.ToString();
                    }
                    break;

                default:
                    // All other types use the general description lookup.
                    Description = StringGetter.GetDescString(Name, true);
                    break;
            }
        }

        public void SetupSubDescription()
        {
            // Filled the same way for every item type.
            SubDescription = StringGetter.GetSubDescString(Name, true);
        }

        public void SetupStatDescription()
        {
            // Each listed type maps Name to its own enum by string form. Potion uses the effect
            // string rather than the stat string. Unlisted types leave StatDescription unchanged.
            switch (Data.Type)
            {
                case ItemTypes.Relic:
                    {
                        RelicNames relicName = Name.ToString().ConvertTo<RelicNames>();
                        StatDescription = StringGetter.GetStatString(relicName);
                    }
                    break;

                case ItemTypes.Elixir:
                    {
                        ElixirNames elixirName = Name.ToString().ConvertTo<ElixirNames>();
                        StatDescription = StringGetter.GetStatString(elixirName);
                    }
                    break;

                case ItemTypes.Essence:
                    {
                        EssenceNames essenceName = Name.ToString().ConvertTo<EssenceNames>();
                        StatDescription = StringGetter.GetStatString(essenceName);
                    }
                    break;

                case ItemTypes.Food:
                    {
                        FoodNames foodName = Name.ToString().ConvertTo<FoodNames>();
                        StatDescription = StringGetter.GetStatString(foodName);
                    }
                    break;

                case ItemTypes.Potion:
                    {
                        PotionNames potionName = Name.ToString().ConvertTo<PotionNames>();
                        StatDescription = StringGetter.GetEffectString(potionName);
                    }
                    break;

                case ItemTypes.Soulgem:
                    {
                        SoulGemNames soulGemName = Name.ToString().ConvertTo<SoulGemNames>();
                        StatDescription = StringGetter.GetStatString(soulGemName);
                    }
                    break;

                case ItemTypes.Prayers:
                    {
                        // Prayers map to their own enum the same way.
                        PrayersNames prayersName = Name.ToString().ConvertTo<PrayersNames>();
                        // This branch uses the editor stat string, which the colour pass below
                        // then converts.
                        StatDescription = StringGetter.GetStatStringForEditor(prayersName);
                    }
                    break;
            }

            // Runs after the switch for every type. For an unlisted type it converts whatever
            // StatDescription already held, which is null on a first call.
            StatDescription = StringGetter.ConvertStyleToColorString(StatDescription);
        }

        public void SetupSkillDescription()
        {
            // Equipment shows a skill only when its grade list contains Legendary; the runeword
            // found by the item name supplies that skill.
            if (Data.Type == ItemTypes.Equipment && Data.ContainsGrade(GradeNames.Legendary))
            {
                var runeword = JsonDataManager.FindRunewordData(Name);
                // When the runeword has no skill, SkillDescription keeps its previous value
                // instead of being cleared.
                if (runeword.Skill != SkillNames.None)
                {
                    SkillDescription = StringGetter.GetDescStringForGUI(runeword.Skill, 1);
                }
            }
            else if (Data.Type == ItemTypes.Elixir)
            {
                // Elixirs and essences read the skill from their own data tables and skip None the
                // same way.
                ElixirData elixirData = JsonDataManager.FindElixirDataClone(Name.ToString().ConvertTo<ElixirNames>());

                if (elixirData.Skill != SkillNames.None)
                {
                    SkillDescription = StringGetter.GetDescStringForGUI(elixirData.Skill, 1);
                }
            }
            else if (Data.Type == ItemTypes.Essence)
            {
                EssenceData essenceData = JsonDataManager.FindEssenceDataClone(Name.ToString().ConvertTo<EssenceNames>());

                if (essenceData.Skill != SkillNames.None)
                {
                    SkillDescription = StringGetter.GetDescStringForGUI(essenceData.Skill, 1);
                }
            }
            else if (Data.Type == ItemTypes.Relic)
            {
                RelicNames relicName = Name.ToString().ConvertTo<RelicNames>();
                // Relics take the editor skill string directly, with no None check.
                SkillDescription = StringGetter.GetSkillStringForEditor(relicName);
            }
        }

        #endregion Setup

        public GUIItemContent()
        {
        }
    }
}
