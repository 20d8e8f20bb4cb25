/*
 * Records a gold amount for a skill. Only the skill's name string is serialized, and
 * OnLoadGameData hands that string to ConvertTo on the enum field after a load.
 */
using System;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class GoldUsageForSkill
    {
        [NonSerialized]
        public SkillNames SkillName;
        public string SkillNameString;

        public int Amount;

        public void OnLoadGameData()
        {
            SkillName.ConvertTo(SkillNameString);
        }
    }
}
