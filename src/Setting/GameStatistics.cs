using System.Collections.Generic;

namespace ObmeRix.Setting
{
    /// <summary>
    /// Damage per skill for the developer damage meter, counted from StartTime, the time of the
    /// first attack. It lives only for the run and is cleared on setup.
    /// </summary>
    public class GameStatistics
    {
        /// <summary>
        /// Skills in the order they first dealt damage.
        /// </summary>
        public List<SkillNames> Skills = new List<SkillNames>();

        /// <summary>
        /// Whole seconds of Time.time at the first attack; 0 means no attack yet.
        /// </summary>
        public int StartTime;

        private Dictionary<SkillNames, float> _physicalDamages = new Dictionary<SkillNames, float>();
        private Dictionary<SkillNames, float> _magicalDamages = new Dictionary<SkillNames, float>();

        public void Clear()
        {
            Skills.Clear();
            _physicalDamages.Clear();
            _magicalDamages.Clear();
            StartTime = 0;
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
