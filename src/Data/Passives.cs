/*
 * Defines the serializable reward entries a passive can grant (currency, potion, relic), a
 * skill-cooldown reduction record, and the scriptable asset that holds a passive's trigger and
 * reverse-trigger data. Each serializable type pairs enum fields with string mirrors: Validate
 * hands each string to TSEnumEx.ConvertTo with its enum by reference, and Refresh writes each
 * enum's name back into its string. Earn applies a reward at runtime to the selected profile or
 * the game world. PassiveAsset checks its trigger data on load, logging when rewards are
 * configured but cannot be granted, and exposes clones of both trigger data sets.
 */
using System;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    [Serializable]
    public class RewardCurrencyForPassive : IRewardForPassive
    {
        public CurrencyNames CurrencyName = CurrencyNames.None;
        public string CurrencyNameString;
        public int Amount = 0;

        public void Validate()
        {
            TSEnumEx.ConvertTo(ref CurrencyName, CurrencyNameString, false);
        }
        public void Refresh()
        {
            CurrencyNameString = CurrencyName.ToString();
        }

        public void Earn()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            // A None currency grants nothing. Amount is passed to Currency.Add unchecked, so zero
            // or negative values go through as they are.
            if (CurrencyName == CurrencyNames.None) return;

            profile.Currency.Add(CurrencyName, Amount);
        }
    }

    [Serializable]
    public class RewardPotionForPassive : IRewardForPassive
    {
        public bool UseRewardCustomPotion = false;
        public PotionNames PotionName = PotionNames.None;
        public string PotionNameString;

        public void Validate()
        {
            TSEnumEx.ConvertTo(ref PotionName, PotionNameString, false);
        }
        public void Refresh()
        {
            PotionNameString = PotionName.ToString();
        }

        public void Earn()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            // Without the custom flag, the reward is one more of whatever potion the profile
            // already holds in slot 1.
            if (UseRewardCustomPotion)
            {
                // A custom reward set to None grants nothing at all, not even a count increase.
                if (PotionName == PotionNames.None) return;

                // Potions are ranked by enum order. If the profile already holds a higher-ranked
                // potion, the reward is dropped entirely. A lower-ranked one is replaced by the
                // reward type, and an equal one is kept as is.
                if (profile.Potion.Potion1Name > PotionName) return;

                if (profile.Potion.Potion1Name < PotionName)
                {
                    profile.Potion.SetPotion1Name(PotionName);
                }
            }

            // When slot 1 is full, the extra potion is spawned as a pickup at the player's
            // position instead of being lost.
            if (profile.Potion.CheckFullPotion1())
            {
                Vector3 pos = Singleton<CharacterManager>.Instance.Player.position;
                ResourcesManager.SpawnDropPotion(pos, 0.0f);
            }
            else
            {
                profile.Potion.AddPotion1Count(1);
            }
        }
    }

    [Serializable]
    public class RewardRelicForPassive : IRewardForPassive
    {
        public bool UseRewardCustomRelic = false;
        public RelicNames RelicName = RelicNames.None;
        public string RelicNameString;

        public bool UseRewardCustomGrade = false;
        public GradeNames GradeName = GradeNames.None;
        public string GradeNameString;

        /// <summary>
        /// Overwritten on every Earn and excluded from serialization, so it never persists into the
        /// asset.
        /// </summary>
        [NonSerialized]
        private RelicNames _candidateName;

        public void Validate()
        {
            TSEnumEx.ConvertTo(ref RelicName, RelicNameString, false);
            TSEnumEx.ConvertTo(ref GradeName, GradeNameString, false);
        }
        public void Refresh()
        {
            RelicNameString = RelicName.ToString();
            GradeNameString = GradeName.ToString();
        }

        public void Earn()
        {
            _candidateName = GetCandidateName();
            // A custom relic left as None ends here, so no relic is thrown.
            if (_candidateName == RelicNames.None) return;

            Singleton<RelicCollectionManager>.Instance.ThrowGroundRelic(_candidateName);
        }

        /// <summary>
        /// Priority: an explicit relic wins over a grade, and a grade wins over the relic-shop drop
        /// table weighted by the current area's treasure class.
        /// </summary>
        private RelicNames GetCandidateName()
        {
            if (UseRewardCustomRelic) return RelicName;
            if (UseRewardCustomGrade) return VItemGenerator.PickRelicItem(GradeName);

            return VItemGenerator.PickRelicItem(DropSpawnerNames.RelicShop, GetTreasureClass(), false);
        }

        /// <summary>
        /// Falls back to treasure class 1 when there is no selected profile or the current area has
        /// no asset.
        /// </summary>
        private int GetTreasureClass()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                AreaAsset areaAsset = ScriptableDataManager.FindArea(profile.Stage.CurrentAreaName);
                if (areaAsset != null) return areaAsset.Data.TreasureClass;
            }

            return 1;
        }
    }

    [Serializable]
    public class SkillCooldownsForPassive
    {
        public bool ReduceOnlyTriggerSkill;
        public SkillCategories ReduceCooldownSkillCategory = SkillCategories.None;
        public SkillNames ReduceCooldownSkill = SkillNames.None;

        public float ReduceCooldownTime = 0.0f;
        public float ReduceCooldownTimeByLevel = 0.0f;

        public float ReduceCooldownRate = 0.0f;
        public float ReduceCooldownRateByLevel = 0.0f;

        public string ReduceCooldownSkillCategoryString;
        public string ReduceCooldownSkillString;

        public void Validate()
        {
            TSEnumEx.ConvertTo(ref ReduceCooldownSkillCategory, ReduceCooldownSkillCategoryString, false);
            TSEnumEx.ConvertTo(ref ReduceCooldownSkill, ReduceCooldownSkillString, false);
        }
        public void Refresh()
        {
            ReduceCooldownSkillCategoryString = ReduceCooldownSkillCategory.ToString();
            ReduceCooldownSkillString = ReduceCooldownSkill.ToString();
        }
    }

    [CreateAssetMenu(fileName = "Passive", menuName = "ObmeRix/Scriptable/Passive")]
    public class PassiveAsset : XScriptableObject
    {
        public PassiveAssetData OnTrigger;
        public PassiveAssetData OnReverseTrigger;

        /// <summary>
        /// Identity comes only from OnTrigger.Name, so the reverse trigger's name never affects
        /// Name or TID.
        /// </summary>
        public int TID { get { return BitConvert.Enum32ToInt(Name); } }
        public PassiveNames Name { get { return OnTrigger.Name; } }

        public override void OnLoadData()
        {
            base.OnLoadData();

            // Logs an error when the trigger data was saved with IsChangingAsset still enabled.
            if (OnTrigger.IsChangingAsset)
            {
                Log.Error("Asset의 IsChangingAsset 변수가 활성화되어있습니다. {0}", this.name);
            }

            // Warns only when both triggers are None, since a passive that fires on either trigger
            // alone counts as configured.
            if (OnTrigger.Trigger == PassiveTriggerType.None && OnReverseTrigger.Trigger == PassiveTriggerType.None)
            {
                Log.Warning(LogTags.Passive, "패시브의 발동 트리거가 설정되지 않았습니다. {0}({1})", EnumStringEx.ToLogString(Name), this.name);
            }

            // Only OnTrigger's reward operator is checked. Each reward kind that is present gets
            // its own error saying that reward cannot be obtained without an operator.
            if (OnTrigger.RewardOperator == TSOperatorType.None)
            {
                if (OnTrigger.RewardPotions != null && OnTrigger.RewardPotions.Length > 0)
                {
                    Log.Error("패시브(" + EnumStringEx.ToLogString(Name) + ")의 보상 조건 연산자가 설정되지 않아 물약 보상을 얻을 수 없습니다.");
                }

                if (OnTrigger.RewardRelics != null && OnTrigger.RewardRelics.Length > 0)
                {
                    Log.Error("패시브(" + EnumStringEx.ToLogString(Name) + ")의 보상 조건 연산자가 설정되지 않아 유물 보상을 얻을 수 없습니다.");
                }

                if (OnTrigger.RewardCurrencies != null && OnTrigger.RewardCurrencies.Length > 0)
                {
                    Log.Error("패시브(" + EnumStringEx.ToLogString(Name) + ")의 보상 조건 연산자가 설정되지 않아 재화 보상을 얻을 수 없습니다.");
                }

                // Level and experience are treated as one reward kind: a nonzero value in either
                // triggers the experience error.
                if (OnTrigger.RewardLevel != 0 || OnTrigger.RewardExperience != 0)
                {
                    Log.Error("패시브(" + EnumStringEx.ToLogString(Name) + ")의 보상 조건 연산자가 설정되지 않아 경험치 보상을 얻을 수 없습니다.");
                }
            }
        }

        public PassiveAssetData CreateTriggerDataClone()
        {
            return OnTrigger.Clone();
        }

        public PassiveAssetData CreateReverseTriggerDataClone()
        {
            return OnReverseTrigger.Clone();
        }
    }
}
