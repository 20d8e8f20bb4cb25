/*
 * Rolls the tunable numbers of a runeword skill option from hitmark and buff asset data. The
 * constructor fixes the skill. Setup(HitmarkAssetData) fills damage ratio, fixed damage, linked
 * magnification and additional-damage magnification, and Setup(BuffAssetData) fills duration and
 * one buff stat. Each roll builds candidates min, min+grow and so on while below max, picks one at
 * random, and falls back to min alone when the list is empty. Every setter except SetStatValue
 * leaves its field untouched when the configured minimum is zero or less. Enum fields are
 * NonSerialized with string mirrors that OnLoadGameData converts back.
 */
using System;
using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix
{
    /// <summary>
    /// 룬워드 '주' 옵션: 스킬 발동 옵션
    /// </summary>
    [Serializable]
    public class RunewordOption
    {
        /// <summary>
        /// These enums are not serialized; the matching String fields carry their values instead.
        /// </summary>
        [NonSerialized] public SkillNames SkillName;             // 발동할 스킬
        [NonSerialized] public HitmarkNames HitmarkName;          //적용할 피격판정 이름
        [NonSerialized] public BuffNames BuffName;
        [NonSerialized] public PassiveNames PassiveName;          //패시브

        public string SkillNameString;     // 발동할 스킬(String)
        public string HitmarkNameString;   //적용할 피격판정 이름
        public string BuffNameString;
        public string PassiveNameString;

        public float FixedDamage;              // +고정 피해량
        public float DamageRatio;              // +피해량 계수
        public float LinkedMagnification;      // +연결된 피격판정 배율
        public float AdditionalDamageMagnification;//추가 타격 배율

        public float Duration;                 // +버프 지속시간
        [NonSerialized] public StatNames StatName;                // +버프 능력치
        public string StatNameString;
        public float StatValue;                // 버프 능력치 계수
        public float TriggerChance;             // 스킬 발동 확률(0~1)
        public float AttackAreaRange;
        public float RestTime;

        /// <summary>
        /// Only the skill is set here. The other fields keep their defaults until a Setup overload
        /// or OnLoadGameData fills them.
        /// </summary>
        public RunewordOption(SkillNames skillName)
        {
            SkillName    = skillName;
            SkillNameString = skillName.ToString();
        }

        /// <summary>
        /// Each hitmark setter reads only Damages[0], except the additional-damage roll, which uses
        /// the first AdditionalDamages entry with a positive minimum.
        /// </summary>
        public void Setup(HitmarkAssetData hitmarkAssetData)
        {
            HitmarkName = hitmarkAssetData.Name;
            HitmarkNameString = hitmarkAssetData.Name.ToString();

            SetDamageRatio(hitmarkAssetData);

            SetFixedDamage(hitmarkAssetData);

            SetLinkedHitmarkMagnification(hitmarkAssetData);

            SetAdditionalDamageMagnification(hitmarkAssetData);

        }
        
        /// <summary>
        /// Rolls the duration first and then a single buff stat and its value.
        /// </summary>
        public void Setup(BuffAssetData buffAssetData)
        {
            BuffName = buffAssetData.Name;
            BuffNameString = buffAssetData.Name.ToString();

            SetDuration(buffAssetData);

            SetStatValue(buffAssetData);
        }

        private void SetDuration(BuffAssetData buffAssetData)
        {
            // A zero or negative minimum means the buff has no duration to roll, and Duration
            // keeps its current value.
            if (buffAssetData.MinDuration.IsZero() || buffAssetData.MinDuration < 0)
            {
                return;
            }

            List<float> durations = new List<float>();

            float min = buffAssetData.MinDuration;
            float max = buffAssetData.MaxDuration;
            float grow = buffAssetData.GrowDuration;

            if (min > 0)
            {
                // Example: min 2, max 5, grow 1 gives candidates 2, 3 and 4. Values that reach max
                // are not added.
                for (float value = min; value < max; value += grow)
                {
                    durations.Add(value);
                }
            }

            // Picks one candidate with equal odds; when min is not below max, min is the only
            // candidate.
            if (durations.Count == 0)
            {
                durations.Add(min);
            }
            var randomIndex = TSRandomEx.Range(0, durations.Count);
            Duration = durations[randomIndex];

            Log.Info(LogTags.ItemOption, string.Format("{0}의 지속시간을 설정합니다. {1}: [{2} - {3}]",
                buffAssetData.Name.ToLogString(),
                Duration,
                ValueStringEx.GetPercentString(min),
                ValueStringEx.GetPercentString(max)));
        }

        // 스킬 능력치
        private void SetStatValue(BuffAssetData buffAssetData)
        {
            // Nothing is set when the buff defines no minimum stat values.
            if (!buffAssetData.MinStatValues.IsValidArray())
            {
                return;
            }

            // MinStatValues, MaxStatValues, StatValuesIncreaseInRange and Stats are read as
            // parallel arrays at the same index i.
            for (int i = 0; i < buffAssetData.MinStatValues.Length; i++)
            {
                float min = buffAssetData.MinStatValues[i];
                float max = buffAssetData.MaxStatValues[i];
                float grow = buffAssetData.StatValuesIncreaseInRange[i];

                // Entries with both bounds zero are skipped, and the break below ends the loop
                // after the first entry used, so at most one stat is rolled.
                if (min.IsZero() && max.IsZero())
                {
                    continue;
                }

                StatName = buffAssetData.Stats[i];
                StatNameString = buffAssetData.Stats[i].ToString();

                List<float> statValues = new List<float>();

                // When min is zero or negative but max is not, no candidates are made and the
                // fallback stores min. Example: min 0, max 5 sets StatValue to 0.
                if (min > 0)
                {
                    for (float value = min; value < max; value += grow)
                    {
                        statValues.Add(value);
                    }
                }

                if (statValues.Count == 0)
                {
                    statValues.Add(min);
                }
                var randomIndex = TSRandomEx.Range(0, statValues.Count);
                StatValue = statValues[randomIndex];

                Log.Info(LogTags.ItemOption, buffAssetData.Name.ToLogString() + 
                    "의 능력치(" + buffAssetData.Stats[i].ToLogString() + ")를 설정합니다. "
                    + ValueStringEx.GetPercentString(StatValue, true) + "[" + ValueStringEx.GetPercentString(min) + "-" + ValueStringEx.GetPercentString(max) + "]");
                break;
            }
        }

        private void SetDamageRatio(HitmarkAssetData hitmarkAssetData)
        {
            // 해당 계수를 설정하지 않는것이 기본입니다.
            if (hitmarkAssetData.Damages[0].MinDamageRatio <= 0)
            {
                return;
            }

            // Example: min 1.0, max 1.5, grow 0.25 gives candidates 1.0 and 1.25, because 1.5 is
            // not below max.
            List<float> damageRatios = new List<float>();

            float min = hitmarkAssetData.Damages[0].MinDamageRatio;
            float max = hitmarkAssetData.Damages[0].MaxDamageRatio;
            float grow = hitmarkAssetData.Damages[0].DamageRatioIncreaseInRange;

            if (min > 0)
            {
                for (float value = min; value < max; value += grow)
                {
                    damageRatios.Add(value);
                }
            }

            if (damageRatios.Count == 0)
            {
                damageRatios.Add(min);
            }
            // The random index picks one candidate with equal odds. The log shows the result, the
            // range and the step as percentages.
            var randomIndex = TSRandomEx.Range(0, damageRatios.Count);
            DamageRatio = damageRatios[randomIndex];

            Log.Info(LogTags.ItemOption, "{0}의 피해량 계수({1})를 설정합니다. 범위:{2}~{3}, 성장값:{4}",
                hitmarkAssetData.Name, 
                ValueStringEx.GetPercentString(DamageRatio, true), 
                ValueStringEx.GetPercentString(min), 
                ValueStringEx.GetPercentString(max), 
                ValueStringEx.GetPercentString(grow));

        }

        private void SetFixedDamage(HitmarkAssetData hitmarkAssetData)
        {
            // 해당 계수를 설정하지 않는것이 기본입니다.
            if (hitmarkAssetData.Damages[0].MinFixedDamage <= 0)
            {
                return;
            }

            // Uses the same stepping and fallback as the damage ratio, but on the fixed-damage
            // fields, and logs plain values instead of percentages.
            List<float> fixedDamages = new List<float>();

            float min = hitmarkAssetData.Damages[0].MinFixedDamage;
            float max = hitmarkAssetData.Damages[0].MaxFixedDamage;
            float grow = hitmarkAssetData.Damages[0].GrowFixedDamage;

            if (min > 0)
            {
                for (float value = min; value < max; value += grow)
                {
                    fixedDamages.Add(value);
                }
            }

            if (fixedDamages.Count == 0)
            {
                fixedDamages.Add(min);
            }
            var randomIndex = TSRandomEx.Range(0, fixedDamages.Count);
            FixedDamage = fixedDamages[randomIndex];

            Log.Info(LogTags.ItemOption, "{0}의 고정 피해량({1})을 설정합니다. 범위:{2}~{3}, 성장값:{4}",
                hitmarkAssetData.Name, 
                ValueStringEx.GetValueString(FixedDamage, true), 
                ValueStringEx.GetValueString(min), 
                ValueStringEx.GetValueString(max), 
                ValueStringEx.GetValueString(grow));
        }

        private void SetLinkedHitmarkMagnification(HitmarkAssetData hitmarkAssetData)
        {
            // 해당 계수를 설정하지 않는것이 기본입니다.
            if (hitmarkAssetData.Damages[0].MinLinkedHitmarkMagnification <= 0)
            {
                return;
            }

            // Uses the same candidate stepping and min fallback as the other hitmark rolls, on the
            // linked-hitmark magnification fields.
            List<float> magnifications = new List<float>();

            float min  = hitmarkAssetData.Damages[0].MinLinkedHitmarkMagnification;
            float max  = hitmarkAssetData.Damages[0].MaxLinkedHitmarkMagnification;
            float grow = hitmarkAssetData.Damages[0].GrowLinkedHitmarkMagnification;

            if (min > 0)
            {
                for (float value = min; value < max; value += grow)
                {
                    magnifications.Add(value);
                }
            }

            if (magnifications.Count == 0)
            {
                magnifications.Add(min);
            }
            int randomIndex = TSRandomEx.Range(0, magnifications.Count);
            LinkedMagnification = magnifications[randomIndex];

            Log.Info(LogTags.ItemOption, "{0}의 연결된 값의 배율({1})를 설정합니다. 범위:{2}~{3}, 성장값:{4}",
                hitmarkAssetData.Name, 
                ValueStringEx.GetPercentString(LinkedMagnification, true), 
                ValueStringEx.GetPercentString(min), 
                ValueStringEx.GetPercentString(max), 
                ValueStringEx.GetPercentString(grow));
        }

        private void SetAdditionalDamageMagnification(HitmarkAssetData hitmarkAssetData)
        {
            // Only the first entry with a positive minimum is rolled, because the break below
            // stops the loop after it.
            if (hitmarkAssetData.AdditionalDamages.IsValid())
            {
                for (int i = 0; i < hitmarkAssetData.AdditionalDamages.Length; i++)
                {
                    var additionalDamageAssetData = hitmarkAssetData.AdditionalDamages[i];

                    // 해당 계수를 설정하지 않는것이 기본입니다.
                    if (additionalDamageAssetData.MinAdditionalDamageMagnification <= 0)
                    {
                        continue;
                    }

                    List<float> magnifications = new List<float>();

                    float min  = additionalDamageAssetData.MinAdditionalDamageMagnification;
                    float max  = additionalDamageAssetData.MaxAdditionalDamageMagnification;
                    float grow = additionalDamageAssetData.GrowAdditionalDamageMagnification;

                    if (min > 0)
                    {
                        for (float value = min; value < max; value += grow)
                        {
                            magnifications.Add(value);
                        }
                    }

                    if (magnifications.Count == 0)
                    {
                        magnifications.Add(min);
                    }
                    int randomIndex = TSRandomEx.Range(0, magnifications.Count);
                    AdditionalDamageMagnification = magnifications[randomIndex];

                    Log.Info(LogTags.ItemOption, "{0}의 연결된 값의 배율({1})를 설정합니다. 범위:{2}~{3}, 성장값:{4}",
                        hitmarkAssetData.Name, 
                        ValueStringEx.GetPercentString(AdditionalDamageMagnification, true), 
                        ValueStringEx.GetPercentString(min), 
                        ValueStringEx.GetPercentString(max), 
                        ValueStringEx.GetPercentString(grow));

                    break;
                }
            }
        }

        /// <summary>
        /// Converts each stored string back into its enum field, since the enum fields are not read
        /// from the serialized data.
        /// </summary>
        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo<SkillNames>(ref SkillName, SkillNameString, false);
            TSEnumEx.ConvertTo<HitmarkNames>(ref HitmarkName, HitmarkNameString, false);
            TSEnumEx.ConvertTo<BuffNames>(ref BuffName, BuffNameString, false);
            TSEnumEx.ConvertTo<PassiveNames>(ref PassiveName, PassiveNameString, false);
            TSEnumEx.ConvertTo<StatNames>(ref StatName, StatNameString, false);
        }
    }
}
