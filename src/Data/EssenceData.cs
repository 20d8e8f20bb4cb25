/*
 * Describes an essence row tied to a type, an NPC and a skill. ParseData derives TID from Name and
 * compacts up to three stat columns into the Stats and StatValues arrays by collecting the
 * non-empty entries into lists. OnLoadData logs those arrays, so it depends on ParseData having
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using Sirenix.OdinInspector;
using BeldeRen;

namespace ObmeRix.Data
{
    public class EssenceData : IData<int>
    {
        public int TID;

        public EssenceNames Name;
        public EssenceTypes Type;
        public NPCNames NPC;

        public SkillNames Skill;

        public StatNames[] Stats;
        public float[] StatValues;

        public StatNames StatName1;
        public StatNames StatName2;
        public StatNames StatName3;
        public float StatValue1;
        public float StatValue2;
        public float StatValue3;

        /// <summary>
        /// Copied by Clone. This class only stores it and never reads it.
        /// </summary>
        public bool IsBlock;

        public EssenceData()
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
        /// Collects StatName1 to StatName3 in order, skipping None. For example, X, None, Y gives {
        /// X, Y }.
        /// </summary>
        private void SetupStatNames()
        {
            var list = new List<StatNames>();

            if (StatName1 != StatNames.None)
            {
                list.Add(StatName1);
            }

            if (StatName2 != StatNames.None)
            {
                list.Add(StatName2);
            }

            if (StatName3 != StatNames.None)
            {
                list.Add(StatName3);
            }

            if (list.Count > 0)
            {
                Stats = list.ToArray();
                return;
            }

            // With no names set, the result is a one-element array holding the enum's default
            // value, matching the constructor.
            Stats = new StatNames[1];
        }

        /// <summary>
        /// Uses an exact != 0f comparison rather than IsZero. For example, values 2, 0, 3 become {
        /// 2, 3 }, and all zeros give a one-element array of 0.
        /// </summary>
        private void SetupStatValues()
        {
            var list = new List<float>();

            if (StatValue1 != 0f)
            {
                list.Add(StatValue1);
            }

            if (StatValue2 != 0f)
            {
                list.Add(StatValue2);
            }

            if (StatValue3 != 0f)
            {
                list.Add(StatValue3);
            }

            if (list.Count > 0)
            {
                StatValues = list.ToArray();
                return;
            }

            StatValues = new float[1];
        }

        /// <summary>
        /// Arrays are shared by reference with the original. The numbered StatName and StatValue
        /// columns are not copied into the clone.
        /// </summary>
        public EssenceData Clone()
        {
            return new EssenceData()
            {
                TID = TID,
                Name = Name,
                Type = Type,
                NPC = NPC,
                Skill = Skill,
                Stats = Stats,
                StatValues = StatValues,
                IsBlock = IsBlock,
            };
        }
    }
}
