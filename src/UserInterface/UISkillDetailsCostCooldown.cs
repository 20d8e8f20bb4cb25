/*
 * Fills one text with either a skill's cooldown or its resource cost, using the _skillData and
 * _skillLevel it inherits. Refresh tries the cooldown first and falls back to the cost only when
 * the cooldown comes out as zero. If neither produces text, or the skill is not an active type,
 * the text is hidden. Both values are taken from the current player through CharacterManager. With
 * no player, the cooldown is 0 and the stat-adjusted cost is 0.
 */
using UnityEngine;
using BeldeRen;
using ObmeRix.Data;


namespace ObmeRix.UserInterface
{
    public class UISkillDetailsCostCooldown : UISkillDetailsElement
    {
        public UILocalizedText ValueText;

        /// <summary>
        /// This component's own handler, used only for the cooldown calculation.
        /// </summary>
        private SkillHandler _skillHandler = new SkillHandler();


        public override void AutoGetComponents()
        {
            this.ValueText = base.GetComponentInChildren<UILocalizedText>();
        }

        public override void Clear()
        {
            this.ValueText.SetActive(false);
        }

        public override void Refresh()
        {
            SkillUseTypes use = this._skillData.Use;
            // Any other use type goes straight to hiding the value.
            if (use == SkillUseTypes.Active || use == SkillUseTypes.SelectActive)
            {
                if (this.TrySetCooldownText())
                {
                    return;
                }
                if (this.TrySetCostText())
                {
                    return;
                }
            }
            this.ValueText.SetActive(false);
        }

        private bool TrySetCooldownText()
        {
            StringData format = JsonDataManager.FindStringDataClone("Skill_Details_CooldownTime");
            float cooldownTime = this.GetCooldownTime();
            // The zero test below applies to this rounded value, not to the raw cooldown.
            cooldownTime = TSValueEx.CeilingWithDigits(cooldownTime, 1);
            if (!cooldownTime.IsZero())
            {
                string content = StringGetter.Format(format, cooldownTime.ToValueString<float>());
                this.ValueText.SetText(content);
                this.ValueText.SetActive(true);
                return true;
            }
            return false;
        }

        private float GetCooldownTime()
        {
            PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
            if (player != null)
            {
                // A learned skill uses its level, but never less than 1. A skill the player has
                // not learned is calculated at level 1.
                SkillEntity skill = player.Skill.Find(this._skillData.Name);
                if (skill != null)
                {
                    return this._skillHandler.GetCooldownTime(player, this._skillData, Mathf.Max(1, skill.Level));
                }
                return this._skillHandler.GetCooldownTime(player, this._skillData, 1);
            }
            // No player gives 0, so TrySetCooldownText returns false and the cost is tried next.
            return 0f;
        }

        private bool TrySetCostText()
        {
            int num = 0;
            int num2 = 0;
            VitalConsumeTypes vitalConsumeTypes = VitalConsumeTypes.None;
            // A cost set on the skill itself takes priority. Hitmarks are checked only when the
            // skill has no consume type.
            if (this._skillData.VitalConsumeType != VitalConsumeTypes.None)
            {
                // A _skillLevel of 0 or less is treated as level 1.
                int level = Mathf.Max(this._skillLevel, 1);
                vitalConsumeTypes = this._skillData.VitalConsumeType;
                num = this._skillData.GetResourceCost(level);
                num2 = this.GetCalculateResourceByStat(num);
            }
            else if (DataValidator.IsValidArray<HitmarkNames>(this._skillData.Hitmarks))
            {
                // The first hitmark with a consume type and a positive value wins, rounded up; for
                // example, 12.2 becomes 13. A hitmark with a consume type but no positive value
                // still sets vitalConsumeTypes, and the search goes on.
                for (int i = 0; i < this._skillData.Hitmarks.Length; i++)
                {
                    HitmarkAssetData hitmarkData = ScriptableDataManager.FindHitmarkClone(this._skillData.Hitmarks[i]);
                    if (DataValidator.IsValid(hitmarkData) && hitmarkData.ResourceConsumeType != VitalConsumeTypes.None)
                    {
                        vitalConsumeTypes = hitmarkData.ResourceConsumeType;
                        if (hitmarkData.UseResourceValue > 0f)
                        {
                            num = Mathf.CeilToInt(hitmarkData.UseResourceValue);
                            num2 = this.GetCalculateResourceByStat(num);
                            break;
                        }
                    }
                }
            }
            // Text is shown if either the base cost or the stat-adjusted cost is nonzero.
            if (num != 0 || num2 != 0)
            {
                StringData formatStringData = vitalConsumeTypes.GetFormatStringData();
                if (DataValidator.IsValid(formatStringData))
                {
                    string content;
                    // When stats change the cost, the adjusted value is shown in TSColors.Select.
                    // For example, base 20 and adjusted 15 shows a coloured 15.
                    if (num2 != num)
                    {
                        content = StringGetter.Format(formatStringData, num2.ToColorString(TSColors.Select));
                    }
                    else
                    {
                        content = StringGetter.Format(formatStringData, num.ToString());
                    }
                    this.ValueText.SetText(content);
                    this.ValueText.SetActive(true);
                    return true;
                }
            }
            // Also reached when the consume type has no valid format string.
            return false;
        }

        private int GetCalculateResourceByStat(int baseCost)
        {
            PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
            if (player != null)
            {
                // The player's vitals adjust the base cost, using this skill's data.
                return player.MyVital.CalculateResourceCostByStat(baseCost, this._skillData);
            }
            return 0;
        }
    }
}
