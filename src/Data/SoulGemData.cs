/*
 * Describes a soul gem row with a skill, a value and up to two stat bonuses. ParseData derives TID
 * from Name and compacts the stat columns into the Stats and StatValues arrays, dropping None
 * names and zero values. OnLoadData logs those arrays, so it expects ParseData to have run first.
 */
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;

namespace ObmeRix.Data
{
    public class SoulGemData : IData<int>
    {
        public int TID;

        public SoulGemNames Name;
        public SkillNames Skill;
        public float Value;

        public StatNames[] Stats;
        public float[] StatValues;

        public StatNames StatName1;
        public StatNames StatName2;
        public float StatValue1;
        public float StatValue2;

        public bool IsBlock;

        public SoulGemData()
        {
            Stats = new StatNames[1];
            StatValues = new float[1];
        }

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);

            SetupStatNames();
            SetupStatValues();
        }

        public void OnLoadData()
        {
            TSStatEx.LogStat(StringGetter.GetString(Name), Stats, StatValues);
        }

        /// <summary>
        /// Keeps StatName1 and StatName2 in order, skipping None. Names and values are compacted
        /// independently, so the two arrays can differ in length.
        /// </summary>
        private void SetupStatNames()
        {
            if (StatName1 != StatNames.None && StatName2 != StatNames.None)
            {
                Stats = new StatNames[] { StatName1, StatName2 };
                return;
            }

            if (StatName1 != StatNames.None)
            {
                Stats = new StatNames[] { StatName1 };
                return;
            }

            if (StatName2 != StatNames.None)
            {
                Stats = new StatNames[] { StatName2 };
                return;
            }

            // With no names set, Stats holds one element with the enum's default value rather than
            // being empty.
            Stats = new StatNames[1];
        }

        /// <summary>
        /// Uses IsZero to drop zero values. For example, 0 and 4 gives { 4 }, and both zero gives a
        /// one-element array of 0.
        /// </summary>
        private void SetupStatValues()
        {
            if (!StatValue1.IsZero() && !StatValue2.IsZero())
            {
                StatValues = new float[] { StatValue1, StatValue2 };
                return;
            }

            if (!StatValue1.IsZero())
            {
                StatValues = new float[] { StatValue1 };
                return;
            }

            if (!StatValue2.IsZero())
            {
                StatValues = new float[] { StatValue2 };
                return;
            }

            StatValues = new float[1];
        }

        /// <summary>
        /// Stats and StatValues are shared with the original. The numbered stat columns are not
        /// copied into the clone.
        /// </summary>
        public SoulGemData Clone()
        {
            return new SoulGemData()
            {
                TID = TID,
                Name = Name,
                Value = Value,
                Skill = Skill,
                Stats = Stats,
                StatValues = StatValues,
                IsBlock = IsBlock,
            };
        }
    }
}
