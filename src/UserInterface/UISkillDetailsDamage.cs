/*
 * Fills the damage row of a skill details panel for skills whose use type is Active or
 * SelectActive. It picks physical or magical from the skill's tags and computes the damage at the
 * stored skill level, using a reused DamageCalculator against the current player. The result is
 * written as a rounded, colored number. The parent RectTransform's height is set to 60 when the
 * damage row is shown and 40 when it is hidden; other use types leave both texts and the height
 * unchanged.
 */
using System.Linq;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UISkillDetailsDamage : UISkillDetailsElement
    {
        /// <summary>
        /// Resolved as this object's parent in AutoGetComponents; only its height is ever changed,
        /// by RefreshLineSize.
        /// </summary>
        public RectTransform Parent;
        public UILocalizedText DamageText;

        public UILocalizedText DamageValueText;

        /// <summary>
        /// One calculator is kept and reconfigured on each CalculateDamageValue call rather than
        /// created per refresh.
        /// </summary>
        private DamageCalculator _damageCalculator = new DamageCalculator();

        public override void AutoGetComponents()
        {
            Parent = transform.parent.GetComponent<RectTransform>();

            DamageText = this.FindComponent<UILocalizedText>("Damage Text");
            DamageValueText = this.FindComponent<UILocalizedText>("Damage Value Text");
        }

        public override void Clear()
        {
            DamageText.SetActive(false);
            DamageValueText.SetActive(false);
        }

        public override void Refresh()
        {
            switch (_skillData.Use)
            {
                case SkillUseTypes.Active:
                case SkillUseTypes.SelectActive:
                    SetDamageText();
                    break;
            }
        }

        /// <summary>
        /// Physical is checked first, so a skill tagged both Physical and Magical is shown as
        /// physical. The two damage branches do the same steps and differ only in the tag passed
        /// on.
        /// </summary>
        private void SetDamageText()
        {
            // 공격 스킬 일 경우
            SkillTags skillTag = _skillData.Tags.FirstOrDefault(i => i == SkillTags.Physical);
            if (skillTag != SkillTags.None)
            {
                RefreshLineSize(60);
                float damageValue = CalculateDamageValue(_skillLevel);
                SetOneValueDamageText(skillTag, damageValue);
                DamageText.SetActive(true);
                DamageValueText.SetActive(true);
            }
            else if (_skillData.Tags.FirstOrDefault(i => i == SkillTags.Magical) != SkillTags.None)
            {
                RefreshLineSize(60);
                float damageValue = CalculateDamageValue(_skillLevel);
                SetOneValueDamageText(SkillTags.Magical, damageValue);
                DamageText.SetActive(true);
                DamageValueText.SetActive(true);
            }
            else
            {
                RefreshLineSize(40);
                DamageText.SetActive(false);
                DamageValueText.SetActive(false);
            }
        }

        /// <summary>
        /// Returns 0 when there is no player or the skill has no valid hitmarks, so the value text
        /// then reads 0. Only the first hitmark and the first damage result are used, so a skill
        /// with several hitmarks shows the first one's value.
        /// </summary>
        private float CalculateDamageValue(int level)
        {
            PlayerCharacter playerCharacter = Singleton<CharacterManager>.Instance.Player;
            if (playerCharacter == null)
            {
                return 0;
            }

            if (!DataValidator.IsValidArray(_skillData.Hitmarks))
            {
                return 0;
            }

            _damageCalculator.HitmarkAssetData = ScriptableDataManager.FindHitmarkClone(_skillData.Hitmarks[0]);
            _damageCalculator.Attacker = playerCharacter;
            _damageCalculator.SetLevel(level);
            _damageCalculator.ComputeUI();
            return _damageCalculator.DamageResults[0].DamageValue;
        }

        private void SetOneValueDamageText(SkillTags skillTag, float value)
        {
            string damageString = JsonDataManager.FindStringClone("Skill_Details_Damage");
            // Rounded to a whole number for display, e.g. 37.6 becomes "38"; tags other than
            // Physical and Magical leave the number uncolored.
            string damageValueString = Mathf.RoundToInt(value).ToString();
            if (skillTag == SkillTags.Physical)
            {
                damageValueString = damageValueString.ToColorValueString(StringColorTypes.PhysicalAttack);
            }
            else if (skillTag == SkillTags.Magical)
            {
                damageValueString = damageValueString.ToColorValueString(StringColorTypes.MagicAttack);
            }

            DamageText.SetText(damageString);
            DamageValueText.SetText(damageValueString);
        }

        private void RefreshLineSize(float sizeY)
        {
            Parent.sizeDelta = new Vector2(Parent.sizeDelta.x, sizeY);
        }
    }
}
