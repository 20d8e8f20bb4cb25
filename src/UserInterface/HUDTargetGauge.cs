/*
 * A target gauge that adds a skill element and a buff icon list to the base gauge. Setup runs the
 * base binding first so TargetCharacter is set before SetupSkills reads it. On despawn, the base
 * clears the target and any spawned buff icons are then released.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class HUDTargetGauge : HUDGauge
    {
        public Transform BuffParent;

        public UCTargetGaugeElement GaugeElement;

        private UCBuffItem[] _buffItems;

        /// <summary>
        /// Does not call the base lookup, so Gauge and NameText are not searched for here.
        /// </summary>
        public override void AutoGetComponents()
        {
            BuffParent = this.FindTransform("Rect/#Buff");
            GaugeElement = GetComponentInChildren<UCTargetGaugeElement>();
        }

        public override void OnDespawn()
        {
            base.OnDespawn();

            DespawnBuffs();
        }

        public override void Setup(TSCharacter character)
        {
            base.Setup(character);

            SetupSkills();
        }

        public void SetupSkills()
        {
            // The element is shown only when the target has a skill component and that component
            // reports a castable skill other than None.
            if (TargetCharacter == null || TargetCharacter.Skill == null)
            {
                GaugeElement.SetActive(false);
            }
            else
            {
                SkillNames skillName = TargetCharacter.Skill.GetCastableSkill();
                if (skillName != SkillNames.None)
                {
                    GaugeElement.Setup(skillName);
                    GaugeElement.SetActive(true);
                }
                else
                {
                    GaugeElement.SetActive(false);
                }
            }
        }

        private void SetupBuffs()
        {
            _buffItems = TargetCharacter.Buff.SpawnUCBuffItems(BuffParent);
        }

        private void DespawnBuffs()
        {
            _buffItems = _buffItems.RemoveNull();
            if (_buffItems != null)
            {
                for (int i = 0; i < _buffItems.Length; i++)
                {
                    _buffItems[i].Despawn();
                }
                // Clearing the array after despawning keeps a later despawn from releasing the
                // same icons again.
                _buffItems = null;
            }
        }
    }
}
