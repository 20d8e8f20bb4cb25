using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Setting
{
    /// <summary>
    /// Damage per skill for the developer damage meter, counted from StartTime, the time of the
    /// first attack. It counts every hit of the player on a monster (the
    /// PLAYER_CHARACTER_ATTACK_MONSTER event), lives only for the run and is cleared on setup.
    /// </summary>
    public class GameStatistics
    {
        /// <summary>
        /// Skills in the order they first dealt damage.
        /// </summary>
        public List<SkillNames> Skills = new List<SkillNames>();

        /// <summary>
        /// Time.time at the first attack; 0 means no attack yet.
        /// </summary>
        public float StartTime;

        private Dictionary<SkillNames, float> _physicalDamages = new Dictionary<SkillNames, float>();
        private Dictionary<SkillNames, float> _magicalDamages = new Dictionary<SkillNames, float>();

        /// <summary>
        /// The game setting keeps one for the whole run, so it listens from its creation on.
        /// </summary>
        public GameStatistics()
        {
            GlobalEvent<DamageResult>.Register(GlobalEventType.PLAYER_CHARACTER_ATTACK_MONSTER, OnPlayerCharacterAttackMonster);
        }

        public void Clear()
        {
            Skills.Clear();
            _physicalDamages.Clear();
            _magicalDamages.Clear();
            StartTime = 0;
        }

        /// <summary>
        /// The hit's damage goes to its skill: the physical pair (Physical, PhysicalOverTime) as
        /// physical, every other damage type as magical. The first hit starts the count.
        /// </summary>
        private void OnPlayerCharacterAttackMonster(DamageResult damageResult)
        {
            if (damageResult.DamageValue <= 0f)
            {
                return;
            }

            if (StartTime <= 0f)
            {
                StartTime = Time.time;
            }

            if (!Skills.Contains(damageResult.Skill))
            {
                Skills.Add(damageResult.Skill);
            }

            DamageTypes damageType = damageResult.DamageType;
            if (damageType == DamageTypes.Physical || damageType == DamageTypes.PhysicalOverTime)
            {
                AddDamage(_physicalDamages, damageResult.Skill, damageResult.DamageValue);
            }
            else
            {
                AddDamage(_magicalDamages, damageResult.Skill, damageResult.DamageValue);
            }
        }

        private void AddDamage(Dictionary<SkillNames, float> damages, SkillNames skillName, float damage)
        {
            damages.TryGetValue(skillName, out float total);
            damages[skillName] = total + damage;
        }

        /// <summary>
        /// Physical plus magical damage of the skill per second up to time.
        /// </summary>
        public float GetDPS(SkillNames skillName, float time)
        {
            return GetPhysicalDPS(skillName, time) + GetMagicalDPS(skillName, time);
        }

        public float GetPhysicalDPS(SkillNames skillName, float time)
        {
            return GetDPS(_physicalDamages, skillName, time);
        }

        public float GetMagicalDPS(SkillNames skillName, float time)
        {
            return GetDPS(_magicalDamages, skillName, time);
        }

        /// <summary>
        /// Before the first attack, or at the very moment of it, the rate is 0.
        /// </summary>
        private float GetDPS(Dictionary<SkillNames, float> damages, SkillNames skillName, float time)
        {
            float elapsedTime = time - StartTime;
            if (StartTime <= 0 || elapsedTime <= 0f)
            {
                return 0f;
            }

            if (damages.TryGetValue(skillName, out float damage))
            {
                return damage / elapsedTime;
            }

            return 0f;
        }
    }
}
