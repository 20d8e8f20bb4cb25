/*
 * Builds ordered lists of display strings for skill tooltips by walking a skill's data, at a given
 * level, into its passives, hitmarks, damage entries and buffs. There are two paths.
 * GetSkillValues goes through GetPassiveValues into GetHitmarkValues and GetBuffValues.
 * GetSkillDescValue chooses by the skill's application and then goes through the AddSkill helpers,
 * which also follow child hitmarks. Every helper appends to one List passed by ref, so the order
 * of the calls fixes the index of each value in the returned array. Assets are looked up by name
 * through JsonDataManager and ScriptableDataManager, and None or unresolved entries mostly add
 * nothing.
 */
using System.Collections.Generic;
using ObmeRix;
using ObmeRix.Data;

namespace BeldeRen
{
    public static class DataValueGetter
    {
        public static string[] GetSkillValues(SkillNames skillName, int level)
        {
            List<string> localSkillValues = new();
            SkillData foundSkillData = JsonDataManager.FindSkillDataClone(skillName);
            if (DataValidator.IsValid(foundSkillData))
            {
                // When the skill data is valid, the resource cost at this level is always the
                // first entry of the result.
                float resourceCost = foundSkillData.GetResourceCost(level);
                localSkillValues.Add(resourceCost.ToString());

                // 스킬의 적용 방식
                SkillUseTypes nameSkillUse = foundSkillData.Use;
                // Only Passive and SelectPassive skills go on to add passive values; other skills
                // return just the cost.
                if (nameSkillUse == SkillUseTypes.Passive || nameSkillUse == SkillUseTypes.SelectPassive)
                {
                    if (foundSkillData.Passives != null)
                    {
                        for (int i = 0; i < foundSkillData.Passives.Length; i++)
                        {
                            // Each passive is looked up by name and its values are appended in
                            // array order; GetPassiveValues adds nothing for an asset that fails
                            // validation.
                            PassiveAsset passiveAsset = ScriptableDataManager.FindPassive(foundSkillData.Passives[i]);
                            GetPassiveValues(passiveAsset, level, ref localSkillValues);
                        }
                    }
                }
            }

            return localSkillValues.ToArray();
        }


        /// <summary>
        /// Appends the trigger values and then the reverse-trigger values. Within each, the
        /// hitmark's values come before the buffs' values, which follow in array order.
        /// </summary>
        public static void GetPassiveValues(ObmeRix.Data.PassiveAsset passiveAsset, int level, ref List<string> result)
        {
            if (DataValidator.IsValid(passiveAsset))
            {
                if (passiveAsset.OnTrigger.HitmarkAssetData != null)
                {
                    GetHitmarkValues(passiveAsset.OnTrigger.HitmarkAssetData, level, ref result);
                }

                if (DataValidator.IsValid(passiveAsset.OnTrigger.BuffAssetDatas))
                {
                    for (int i = 0; i < passiveAsset.OnTrigger.BuffAssetDatas.Length; i++)
                    {
                        GetBuffValues(passiveAsset.OnTrigger.BuffAssetDatas[i], level, ref result);
                    }
                }

                // 역 발동 데이터
                if (passiveAsset.OnReverseTrigger.HitmarkAssetData != null)
                {
                    GetHitmarkValues(passiveAsset.OnReverseTrigger.HitmarkAssetData, level, ref result);
                }

                if (DataValidator.IsValid(passiveAsset.OnReverseTrigger.BuffAssetDatas))
                {
                    for (int i = 0; i < passiveAsset.OnReverseTrigger.BuffAssetDatas.Length; i++)
                    {
                        GetBuffValues(passiveAsset.OnReverseTrigger.BuffAssetDatas[i], level, ref result);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the buff's duration when it is non-zero, then one string per stat. Stats,
        /// StatValues and StatValuesByLevel are read at the same index, so the two value arrays
        /// must be at least as long as Stats.
        /// </summary>
        public static void GetBuffValues(BuffAssetData assetData, int level, ref List<string> result)
        {
            // 지속시간
            if (!assetData.Duration.IsZero())
            {
                float resultDuration = assetData.Duration.GetValueByLevel(assetData.DurationByLevel, level);
                result.Add(resultDuration.ToString());
                Log.Info(LogTags.String, "버프의 지속시간을 텍스트에 추가합니다. ",
                    assetData.Name.ToLogString(), ", ",
                    resultDuration.ToString());
            }

            for (int i = 0; i < assetData.Stats.Length; i++)
            {
                // A None stat is skipped and the later stats are still read, unlike
                // AddSkillStatBuffValue, which stops there.
                if (assetData.Stats[i].IsNone())
                {
                    continue;
                }

                float resultValue = assetData.StatValues[i].GetValueByLevel(assetData.StatValuesByLevel[i], level);
                // The signed value goes to the stat's formatter, whereas AddSkillStatBuffValue
                // passes its absolute value.
                result.Add(assetData.Stats[i].GetValueString(resultValue));
                Log.Info(LogTags.String, "버프의 능력치를 텍스트에 추가합니다. ",
                    assetData.Name.ToLogString(), ", ",
                    assetData.Stats[i].ToLogString(), ":",
                    resultValue.ToString());
            }
        }

        public static void GetHitmarkValues(HitmarkNames hitmarkName, int level, ref List<string> result)
        {
            // A null result from the lookup adds nothing, because the overload below checks for
            // null.
            GetHitmarkValues(ScriptableDataManager.FindHitmarkClone(hitmarkName), level, ref result);
        }

        /// <summary>
        /// For each damage entry, appends the linked magnification as a percent, then the on-hit
        /// buff's values, then the on-hit hitmark's values by recursion, so a chain of NameOnHit
        /// links is followed as deep as the data goes.
        /// </summary>
        public static void GetHitmarkValues(ObmeRix.Data.HitmarkAssetData assetData, int level, ref List<string> result)
        {
            if (assetData != null)
            {
                for (int i = 0; i < assetData.Damages.Length; i++)
                {
                    DamageAssetData damageData = assetData.Damages[i];

                    // 연결된 히트마크의 비례 상승 값
                    GetPercentDamageValues(level, damageData.LinkedHitmarkMagnification, damageData.LinkedValueMagnificationByLevel, ref result);

                    // 버프 생성
                    if (!damageData.BuffOnHit.IsNone())
                    {
                        // The guard tests the BuffOnHit name, but the values are read from the
                        // BuffAssetOnHit asset of the same entry.
                        GetBuffValues(damageData.BuffAssetOnHit, level, ref result);
                    }

                    // 공격에 연결된 히트마크
                    if (!damageData.NameOnHit.IsNone())
                    {
                        GetHitmarkValues(damageData.NameOnHit, level, ref result);
                    }
                }
            }
        }


        /// <summary>
        /// Adds base plus linear growth as a percent string. Example: value 0.5, byLevel 0.1 and
        /// level 3 give 0.1 * 2 = 0.2, so 0.7 is passed to GetPercentString.
        /// </summary>
        private static void GetPercentDamageValues(int level, float value, float byLevel, ref List<string> result)
        {
            float resultValue = 0f;
            // Levels of 1 or below get no growth, so at level 1 only the base value counts.
            if (!byLevel.IsZero() && level > 1)
            {
                resultValue = byLevel * (level - 1);
            }

            // A zero base value adds nothing, even when the per-level growth is non-zero.
            if (!value.IsZero())
            {
                string damageString = (value + resultValue).GetPercentString();
                result.Add(damageString);
                Log.Info(LogTags.String, "히트마크의 연결된 비례피해량을 텍스트에 추가합니다. ", damageString);
            }
        }

        /// <summary>
        /// Returns two strings for runeword text: the value at level 1 and the value at the skill's
        /// MaxLevel. A None or unresolved skill gives an empty array.
        /// </summary>
        public static string[] GetRunewordSkillDescValue(SkillNames skillName)
        {
            List<string> result = new List<string>();
            if (skillName != SkillNames.None)
            {
                SkillData foundSkillData = JsonDataManager.FindSkillDataClone(skillName);

                if (DataValidator.IsValid(foundSkillData))
                {
                    string[] resultLv1 = GetSkillDescValue(foundSkillData.Name, 1);
                    string[] resultLv99 = GetSkillDescValue(foundSkillData.Name, foundSkillData.MaxLevel);

                    // Takes the first entry of each level's list, or the second entry when
                    // CheckAnotherValue reports true for the skill.
                    if (!CheckAnotherValue(skillName))
                    {
                        result.Add(resultLv1[0]);
                        result.Add(resultLv99[0]);
                    }
                    else
                    {
                        result.Add(resultLv1[1]);
                        result.Add(resultLv99[1]);
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns false for every skill, so GetRunewordSkillDescValue uses index 0.
        /// </summary>
        public static bool CheckAnotherValue(SkillNames skillName)
        {
            return false;
        }


        /// <summary>
        /// Builds description values at a level according to the skill's Application, which can be
        /// hitmarks, passives or buffs. Invalid skill data gives an empty array.
        /// </summary>
        public static string[] GetSkillDescValue(SkillNames skillName, int level)
        {
            List<string> result = new List<string>();
            SkillData foundSkillData = JsonDataManager.FindSkillDataClone(skillName);
            if (!DataValidator.IsValid(foundSkillData))
            {
                return result.ToArray();
            }

            SkillApplications application = foundSkillData.Application;
            switch (application)
            {
                case SkillApplications.Hitmark:
                    for (int i = 0; i < foundSkillData.Hitmarks.Length; i++)
                    {
                        // A None hitmark logs a warning, and the break leaves the for loop rather
                        // than the switch, so no later hitmarks are read.
                        if (foundSkillData.Hitmarks[i].IsNone())
                        {
                            Log.Warning("{0}({1})의 Excel Sheet가 Subcategory - Hitmark로 정의 되었지만, HitmarkName - None 으로 설정되어 가져올 수 없습니다.",
                                skillName.ToLogString(), skillName);
                            break;
                        }

                        HitmarkAssetData hitmarkData = ScriptableDataManager.FindHitmarkClone(foundSkillData.Hitmarks[i]);
                        if (hitmarkData != null)
                        {
                            AddSkillDamageValueByHitmark(hitmarkData, level, ref result);
                        }
                    }
                    break;
                case SkillApplications.Passive:
                    // The scan over passives ends at the first None name.
                    if (DataValidator.IsValidArray(foundSkillData.Passives))
                    {
                        for (int i = 0; i < foundSkillData.Passives.Length; i++)
                        {
                            if (foundSkillData.Passives[i].IsNone())
                            {
                                break;
                            }

                            // The passive name only has to resolve through FindPassive. The values
                            // themselves come from AddSkillPassiveValue, which walks all of the
                            // skill's passives each time.
                            if (ScriptableDataManager.FindPassive(foundSkillData.Passives[i]))
                            {
                                AddSkillPassiveValue(foundSkillData, level, ref result);
                            }
                        }
                    }
                    break;
                case SkillApplications.Buff:
                    // Buffs[0] is read before the loop, so a Buff skill needs a non-empty Buffs
                    // array; the loop then stops at the first None.
                    if (!foundSkillData.Buffs[0].IsNone())
                    {
                        for (int i = 0; i < foundSkillData.Buffs.Length; i++)
                        {
                            if (foundSkillData.Buffs[i].IsNone())
                            {
                                break;
                            }

                            BuffAssetData buffData = ScriptableDataManager.FindBuffClone(foundSkillData.Buffs[i]);
                            if (buffData != null)
                            {
                                AddSkillBuffValue(buffData, level, ref result);
                            }
                        }
                    }
                    break;
            }


            // Runs after the switch for every application and appends the trigger values of the
            // skill's passives.
            AddSkillPassiveValue(foundSkillData, level, ref result);

            return result.ToArray();
        }

        /// <summary>
        /// For each passive up to the first None, fetches the trigger and reverse-trigger data.
        /// From each it appends hitmark damage, buff values and a matching cooldown reduction,
        /// trigger data first. Passives is read without a null check, so it must exist.
        /// </summary>
        private static void AddSkillPassiveValue(SkillData skillData, int level, ref List<string> result)
        {
            for (int i = 0; i < skillData.Passives.Length; i++)
            {
                if (skillData.Passives[i].IsNone())
                {
                    break;
                }

                PassiveAssetData passiveAssetData = ScriptableDataManager.FindPassiveTriggerClone(skillData.Passives[i]);
                PassiveAssetData passiveAssetData02 = ScriptableDataManager.FindPassiveReverseTriggerClone(skillData.Passives[i]);
                if (passiveAssetData != null)
                {
                    AddSkillDamageValueByHitmark(passiveAssetData.HitmarkAssetData, level, ref result);
                    AddSkillBuffValue(passiveAssetData.BuffAssetDatas, level, ref result);
                    AddSkillCooldownValue(skillData, passiveAssetData, level, ref result);
                }

                if (passiveAssetData02 != null)
                {
                    AddSkillDamageValueByHitmark(passiveAssetData02.HitmarkAssetData, level, ref result);
                    AddSkillBuffValue(passiveAssetData02.BuffAssetDatas, level, ref result);
                    AddSkillCooldownValue(skillData, passiveAssetData02, level, ref result);
                }
            }
        }

        /// <summary>
        /// Appends damage strings for a hitmark and everything it links to. The recursion follows
        /// links in the data, so the data must not link a hitmark back to itself.
        /// </summary>
        private static void AddSkillDamageValueByHitmark(HitmarkAssetData assetData, int level, ref List<string> result)
        {
            if (assetData == null)
            {
                return;
            }

            // A hitmark with valid ChildHitmarks acts as a container. Its children are read in
            // order up to the first None.
            if (DataValidator.IsValidArray(assetData.ChildHitmarks))
            {
                for (int i = 0; i < assetData.ChildHitmarks.Length; i++)
                {
                    if (assetData.ChildHitmarks[i].IsNone())
                    {
                        break;
                    }

                    HitmarkAssetData childHitmarkData = ScriptableDataManager.FindHitmarkClone(assetData.ChildHitmarks[i]);
                    if (childHitmarkData != null)
                    {
                        AddSkillDamageValueByHitmark(childHitmarkData, level, ref result);
                    }
                }
                // The parent's own Damages are not read once the children have been handled.
                return;
            }

            if (!DataValidator.IsValid(assetData.Damages))
            {
                return;
            }

            for (int i = 0; i < assetData.Damages.Length; i++)
            {
                // 자기 자신의 히트마크 데미지
                if (assetData.Damages[i].LinkedDamageType.IsNone())
                {
                    if (assetData.Damages[i].FixedDamage > 0)
                    {
                        string fixedDamage = GetValueString(assetData.Damages[i].FixedDamage,
                            assetData.Damages[i].FixedDamageByLevel, level);
                        result.Add(fixedDamage);

                        Log.Info(LogTags.String, "{0}의 설명 정보를 히트마크 링크에서 불러옵니다. FixedDamage:{1} , FixedDamageByLevel:{2}, Level:{3} ",
                            assetData.Name, assetData.Damages[i].FixedDamage, assetData.Damages[i].FixedDamageByLevel, level);
                    }
                    if (assetData.Damages[i].DamageRatio > 0)
                    {
                        string damageRatio = GetValuePercentString(assetData.Damages[i].DamageRatio,
                            assetData.Damages[i].DamageRatioByLevel, level);
                        result.Add(damageRatio);

                        Log.Info(LogTags.String, "{0}의 설명 정보를 히트마크 링크에서 불러옵니다. DamageRatio:{1} , DamageRatioByLevel:{2}, Level:{3} ",
                            assetData.Name, assetData.Damages[i].DamageRatio, assetData.Damages[i].DamageRatioByLevel, level);
                    }
                }

                // Linked 된 히트마크의 피해량 참조
                if (!assetData.Damages[i].LinkedDamageType.IsNone() &&
                    assetData.Damages[i].LinkedHitmarkMagnification > 0)
                {
                    string linkedDamage = GetValuePercentString(assetData.Damages[i].LinkedHitmarkMagnification,
                        assetData.Damages[i].LinkedValueMagnificationByLevel, level);
                    result.Add(linkedDamage);

                    Log.Info(LogTags.String, "{0}의 설명 정보를 히트마크 데미지에서 불러옵니다. DamageRatio:{1} , DamageRatioByLevel:{2}, Level:{3} ",
                        assetData.Name, assetData.Damages[i].LinkedHitmarkMagnification, assetData.Damages[i].LinkedValueMagnificationByLevel, level);
                }

                // 버프에 영향을 받는 피해량인 경우 연결된 버프의 데이터를 불러옵니다.
                if (!assetData.Damages[i].BuffOnHit.IsNone())
                {
                    BuffAssetData findOnHitBuff = ScriptableDataManager.FindBuffClone(assetData.Damages[i].BuffOnHit);
                    if (DataValidator.IsValid(findOnHitBuff))
                    {
                        AddSkillBuffValue(findOnHitBuff, level, ref result);
                    }
                }
                if (!assetData.Damages[i].NameOnHit.IsNone())
                {
                    HitmarkAssetData findOnHitHitmark =
                        ScriptableDataManager.FindHitmarkClone(assetData.Damages[i].NameOnHit);
                    if (DataValidator.IsValid(findOnHitHitmark))
                    {
                        AddSkillDamageValueByHitmark(findOnHitHitmark, level, ref result);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the array as a whole, then handles each buff in order; null elements are
        /// dropped by the single-buff overload.
        /// </summary>
        private static void AddSkillBuffValue(BuffAssetData[] assetDatas, int level, ref List<string> result)
        {
            if (DataValidator.IsValid(assetDatas))
            {
                for (int i = 0; i < assetDatas.Length; i++)
                {
                    AddSkillBuffValue(assetDatas[i], level, ref result);
                }
            }
        }

        /// <summary>
        /// Dispatches on buff type. Stat buffs add their stat values. Instant damage, instant
        /// restore and damaging state effects add their hitmark's damage. Crowd-control state
        /// effects add their duration. Other types add nothing.
        /// </summary>
        private static void AddSkillBuffValue(BuffAssetData assetData, int level, ref List<string> result)
        {
            if (assetData == null)
            {
                return;
            }

            if (assetData.Type == BuffTypes.Stat)
            {
                AddSkillStatBuffValue(assetData, level, ref result);
            }
            else if (assetData.Type == BuffTypes.InstantDamage ||
                     assetData.Type == BuffTypes.InstantRestore)
            {
                AddSkillDamageValueByHitmark(assetData.HitmarkAssetData, level, ref result);
            }
            else if (assetData.Type == BuffTypes.StateEffect)
            {
                if (assetData.StateEffect.IsDamage())
                {
                    AddSkillDamageValueByHitmark(assetData.HitmarkAssetData, level, ref result);
                }
                else if (assetData.StateEffect.IsCrowdControl())
                {
                    AddSkillStunBuffValue(assetData, level, ref result);
                }
            }
        }

        private static void AddSkillStatBuffValue(BuffAssetData assetData, int level, ref List<string> result)
        {
            // The first None stat ends the whole list, and values are shown as absolute numbers,
            // so a stat reduction displays without its minus sign.
            for (int i = 0; i < assetData.Stats.Length; i++)
            {
                if (assetData.Stats[i].IsNone())
                {
                    return;
                }

                float resultValue = assetData.StatValues[i].GetValueByLevel(assetData.StatValuesByLevel[i], level);
                result.Add(assetData.Stats[i].GetValueString(resultValue.Abs(), false));
            }
        }

        /// <summary>
        /// Adds the scaled duration and, when RestTime is non-zero, RestTime minus that duration.
        /// Example: a duration of 2 and a RestTime of 5 add "2" and "3".
        /// </summary>
        private static void AddSkillStunBuffValue(BuffAssetData assetData, int level, ref List<string> result)
        {
            if (!assetData.Duration.IsZero())
            {
                float resultValue = assetData.Duration.GetValueByLevel(assetData.DurationByLevel, level);
                result.Add(resultValue.ToString());

                if (!assetData.RestTime.IsZero())
                {
                    result.Add((assetData.RestTime - resultValue).ToString());
                }
            }
        }

        /// <summary>
        /// Only the first entry whose skill name or skill category matches this skill is used.
        /// </summary>
        private static void AddSkillCooldownValue(SkillData skillData, PassiveAssetData assetData, int level, ref List<string> result)
        {
            if (DataValidator.IsValid(assetData.ReduceSkillCooldowns))
            {
                for (int i = 0; i < assetData.ReduceSkillCooldowns.Length; i++)
                {
                    SkillCooldownsForPassive cooldowns = assetData.ReduceSkillCooldowns[i];
                    if (cooldowns.ReduceCooldownSkill == skillData.Name ||
                        cooldowns.ReduceCooldownSkillCategory == skillData.Category)
                    {
                        // The rate is scaled to a percent number without its sign. Example: a
                        // level value of -0.15 becomes "15".
                        float resultValue = (cooldowns.ReduceCooldownRate.GetValueByLevel(cooldowns.ReduceCooldownRateByLevel, level) * 100).Abs();
                        result.Add(resultValue.ToString());
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Both formatters take the absolute value after the level scaling, so a negative value
        /// displays unsigned.
        /// </summary>
        private static string GetValuePercentString(float statValue, float statValueByLevel, int level)
        {
            return statValue.GetValueByLevel(statValueByLevel, level).Abs().GetPercentString();
        }

        private static string GetValueString(float statValue, float statValueByLevel, int level)
        {
            return statValue.GetValueByLevel(statValueByLevel, level).Abs().GetValueString();
        }
    }
}
