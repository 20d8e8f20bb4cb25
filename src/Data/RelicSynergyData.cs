/*
 * Describes a relic synergy: the count thresholds that activate it and the skills tied to them,
 * parsed from the ActivatingCounts_ and ActivatingSkills_ strings. ParseData must run before
 * GetKey, ActiveMaxCount or CheckActive give parsed values.
 */
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// Json 데이터 컨테이너의 한 행(row)
    /// </summary>

    public class RelicSynergyData : IData<int>
    {
        public int              TID;
        public RelicSynergyNames   Name;
        public int              ActiveMaxCount;
        public int[]            ActivatingCounts;
        public SkillNames[]      ActivatingSkills;
        public string            ActivatingCounts_;
        public string            ActivatingSkills_;


        public RelicSynergyData()
        {
            ActivatingCounts = new int[1];
            ActivatingSkills = new SkillNames[1];
        }


        public int GetKey()
        {
            return TID;
        }


        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt<RelicSynergyNames>(Name);
            ActivatingCounts = DataConverter.ToIntArray(ActivatingCounts_, new[] { 0 });
            ActivatingSkills = DataConverter.ToEnumArray(ActivatingSkills_, new[] { SkillNames.None });

            // The last parsed count becomes the maximum, so the counts are read as ascending; a
            // parsed {2, 4, 6} gives 6. An empty array would throw at this index.
            ActiveMaxCount = ActivatingCounts[ActivatingCounts.Length - 1];
        }


        public void OnLoadData() { }


        public RelicSynergyData Clone()
        {
            var clone = new RelicSynergyData
            {
                TID = TID,
                Name = Name,
                ActiveMaxCount = ActiveMaxCount,
                ActivatingCounts = ActivatingCounts,
                ActivatingSkills = ActivatingSkills,
            };

            return clone;
        }


        /// <summary>
        /// Returns true as soon as any threshold is at or below activeCount. With {2, 4}, a count
        /// of 3 passes on 2 and a count of 1 fails.
        /// </summary>
        public bool CheckActive(int activeCount)
        {
            for (int i = 0; i < ActivatingCounts.Length; i++)
            {
                if (ActivatingCounts[i] <= activeCount)
                { return true; }
            }

            return false;
        }
    }
}
