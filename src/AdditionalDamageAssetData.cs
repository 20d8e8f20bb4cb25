/*
 * Holds one serialized additional-damage rule, kept in two forms. The enum fields drive game
 * logic, and the parallel string fields hold the same values as text for serialization. Validate
 * parses each string back into its enum or enum array, and Refresh writes non-default enum values
 * back into the strings, so the two directions keep each pair in step. GetMagnification and
 * Contains read the parsed values at play time, and Clone makes a working copy of the rule.
 */
using System;
using System.Text;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    [Serializable]
    public class AdditionalDamageAssetData
    {
        /// <summary>
        /// The defaults here are the values Refresh treats as unset: None, Attack and None are
        /// never written back to their strings.
        /// </summary>
        public AdditionalDamageTypes AdditionalDamageType = AdditionalDamageTypes.None;

        public AdditionalDamageApplications Application = AdditionalDamageApplications.Attack;

        public SkillNames ConditionSkill = SkillNames.None;

        public StatNames StatNameForStatProportionalDamage = StatNames.None;

        public ItemSubCategories[] WeaponCategoriesForProportionalDamage;

        public StateEffects[] StateEffectForProportionalDamage;

        /// <summary>
        /// Paired with AdditionalDamageMagnificationByLevel when GetMagnification asks TSStatEx for
        /// the value at a level.
        /// </summary>
        public float AdditionalDamageMagnification;

        public float AdditionalDamageMagnificationByLevel;

        public float MinAdditionalDamageMagnification;

        public float MaxAdditionalDamageMagnification;

        public float GrowAdditionalDamageMagnification;

        /// <summary>
        /// String mirrors of the enum fields above. Validate reads them and Refresh writes them.
        /// </summary>
        public string AdditionalDamageTypeString;

        public string ApplicationString;

        public string ConditionSkillString;

        public string StatNameForStatProportionalDamageString;

        public string[] WeaponCategoriesForProportionalDamageString;

        public string[] StateEffectForProportionalDamageString;

        /// <summary>
        /// Parses each string field into its enum counterpart in turn. A failed conversion is
        /// logged with the offending text and does not stop the conversions after it, so one bad
        /// entry leaves the others parsed.
        /// </summary>
        public void Validate()
        {
            if (!TSEnumEx.ConvertTo(ref AdditionalDamageType, AdditionalDamageTypeString))
            {
                Log.Error("AdditionalDamageAssetData의 비례 종류를 변환하지 못합니다. {0}", AdditionalDamageTypeString);
            }

            if (!TSEnumEx.ConvertTo(ref Application, ApplicationString))
            {
                Log.Error("AdditionalDamageAssetData의 추가 피해 적용 방식을 변환하지 못합니다. {0}", ApplicationString);
            }

            if (!TSEnumEx.ConvertTo(ref ConditionSkill, ConditionSkillString))
            {
                Log.Error("AdditionalDamageAssetData의 조건 기술을 변환하지 못합니다. {0}", ConditionSkillString);
            }

            if (!TSEnumEx.ConvertTo(ref StatNameForStatProportionalDamage, StatNameForStatProportionalDamageString))
            {
                Log.Error("AdditionalDamageAssetData의 능력치에 따른 피해량 배율에 사용하는 능력치 이름을 변환하지 못합니다. {0}", StatNameForStatProportionalDamageString);
            }

            // Array fields are converted as a whole, and the error log shows the source string
            // array joined by GetString.
            if (!TSEnumEx.ConvertTo(ref WeaponCategoriesForProportionalDamage, WeaponCategoriesForProportionalDamageString))
            {
                Log.Error("AdditionalDamageAssetData의 장착한 무기에 따른 피해량 배율에 사용하는 무기 범주를 변환하지 못합니다. {0}", WeaponCategoriesForProportionalDamageString.GetString());
            }

            if (!TSEnumEx.ConvertTo(ref StateEffectForProportionalDamage, StateEffectForProportionalDamageString))
            {
                Log.Error("AdditionalDamageAssetData의 상태이상에 따른 피해량 배율에 사용하는 상태이상을 변환하지 못합니다. {0}", StateEffectForProportionalDamageString.GetString());
            }
        }

        /// <summary>
        /// Copies an enum into its string only when it differs from its default, or for arrays when
        /// IsValidArray holds. Otherwise the existing string is left as it was, so setting an enum
        /// back to its default does not clear its string.
        /// </summary>
        public void Refresh()
        {
            if (AdditionalDamageType != AdditionalDamageTypes.None)
            {
                AdditionalDamageTypeString = AdditionalDamageType.ToString();
            }

            if (Application != AdditionalDamageApplications.Attack)
            {
                ApplicationString = Application.ToString();
            }

            if (ConditionSkill != SkillNames.None)
            {
                ConditionSkillString = ConditionSkill.ToString();
            }

            if (StatNameForStatProportionalDamage != StatNames.None)
            {
                StatNameForStatProportionalDamageString = StatNameForStatProportionalDamage.ToString();
            }

            if (WeaponCategoriesForProportionalDamage.IsValidArray())
            {
                WeaponCategoriesForProportionalDamageString = WeaponCategoriesForProportionalDamage.GetStringArray();
            }

            if (StateEffectForProportionalDamage.IsValidArray())
            {
                StateEffectForProportionalDamageString = StateEffectForProportionalDamage.GetStringArray();
            }
        }

        /// <summary>
        /// Delegates to TSStatEx.GetValueByLevel, passing the base magnification, its by-level
        /// companion and the given level.
        /// </summary>
        public float GetMagnification(int level)
        {
            return TSStatEx.GetValueByLevel(AdditionalDamageMagnification, AdditionalDamageMagnificationByLevel, level);
        }

        /// <summary>
        /// Linear scan of the weapon categories. It returns false when the array fails IsValid or
        /// holds no match, so an unset list matches no weapon.
        /// </summary>
        public bool Contains(ItemSubCategories subCategory)
        {
            if (WeaponCategoriesForProportionalDamage.IsValid())
            {
                for (int i = 0; i < WeaponCategoriesForProportionalDamage.Length; i++)
                {
                    if (subCategory == WeaponCategoriesForProportionalDamage[i])
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Copies only the enum and magnification fields, so the string fields stay null in the
        /// copy. Both array fields are assigned by reference, so the copy and this object share the
        /// same array instances.
        /// </summary>
        public AdditionalDamageAssetData Clone()
        {
            AdditionalDamageAssetData newCopy = new AdditionalDamageAssetData
            {
                AdditionalDamageType = this.AdditionalDamageType,
                Application = this.Application,
                ConditionSkill = this.ConditionSkill,
                StatNameForStatProportionalDamage = this.StatNameForStatProportionalDamage,
                WeaponCategoriesForProportionalDamage = this.WeaponCategoriesForProportionalDamage,
                StateEffectForProportionalDamage = this.StateEffectForProportionalDamage,

                AdditionalDamageMagnification = this.AdditionalDamageMagnification,
                AdditionalDamageMagnificationByLevel = this.AdditionalDamageMagnificationByLevel,
                MinAdditionalDamageMagnification = this.MinAdditionalDamageMagnification,
                MaxAdditionalDamageMagnification = this.MaxAdditionalDamageMagnification,
                GrowAdditionalDamageMagnification = this.GrowAdditionalDamageMagnification,
            };

            return newCopy;
        }
    }
}
