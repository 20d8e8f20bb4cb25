/*
 * Activates the owner's elemental skill once per state entry. OnEnterState resets the counter,
 * PerformAction checks it and calls Activate, and the skill is looked up lazily from the owner and
 * cached until Initialization clears it.
 */
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIActionSkill : AIAction
    {
        // [protected]
        protected TSCharacter _character;

        protected int _numberOfSkills;

        private SkillEntity _elemetalSkill;
        /// <summary>
        /// The first access asks Owner.Skill. A null result is not cached, so the lookup repeats on
        /// the next access.
        /// </summary>
        public SkillEntity ElemetalSkill
        {
            get
            {
                if (_elemetalSkill == null)
                {
                    _elemetalSkill = Owner.Skill.GetElemetalSkill();
                }
                return _elemetalSkill;
            }
        }

        public override void AutoNaming()
        {
        }

        public override void Initialization()
        {
            _character = GetComponentInParent<TSCharacter>();
            _elemetalSkill = null;
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            _numberOfSkills = 0;
        }

        public override void OnExitState()
        {
            base.OnExitState();
        }

        public override void PerformAction()
        {
            if (DetermineSkill())
            {
                Skill();
            }
        }

        private bool DetermineSkill()
        {
            if (_numberOfSkills < 1)
            {
                return true;
            }
            return false;
        }

        private void Skill()
        {
            if (ElemetalSkill != null)
            {
                ElemetalSkill.Activate();
                // Counted only when a skill exists, so a missing skill is looked up again on the
                // next tick.
                _numberOfSkills++;
            }
        }
    }
}
