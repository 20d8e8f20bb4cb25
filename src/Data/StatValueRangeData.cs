/*
 * Holds a stat's base minimum and maximum and how much each grows per level, keyed by the stat
 * name once ParseData runs. GetMinValue and GetMaxValue turn a level into a range bound by linear
 * growth.
 */
using ObmeRix.Data;

namespace ObmeRix.Data
{
    /// <summary>
    /// Json 데이터 컨테이너의 한 행(row)
    /// </summary>
    public class StatValueRangeData : IData<int>
    {
        public int       TID;           //인덱스
        public StatNames   Name;          //스텟 이름
        public float       MinValue;      //최소값
        public float       MaxValue;      //최대값
        public float       GrowMinValue;  //성장 - 최소값
        public float       GrowMaxValue;  //성장 - 최대값


        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt<StatNames>(Name);
        }

        public void OnLoadData()
        {

        }

        public StatValueRangeData Clone()
        {
            var clone = new StatValueRangeData
            {
                TID = TID,
                Name = Name,
                MinValue = MinValue,
                MaxValue = MaxValue,
                GrowMinValue = GrowMinValue,
                GrowMaxValue = GrowMaxValue,
            };

            return clone;
        }

        /// <summary>
        /// Level 1 gives MinValue, each level above it adds GrowMinValue, and zero or negative
        /// levels give 0. With MinValue 10 and GrowMinValue 2, level 5 gives 10 + 2 × 4 = 18.
        /// </summary>
        public float GetMinValue(int level)
        {
            if (level > 1)//is Not Base
            {
                return MinValue + (GrowMinValue * (level - 1));
            }

            if (level == 1)
            {
                return MinValue;
            }

            return 0f;
        }

        /// <summary>
        /// Follows the same rule as GetMinValue, using MaxValue and GrowMaxValue.
        /// </summary>
        public float GetMaxValue(int level)
        {
            if (level > 1)//is Not Base
            {
                return MaxValue + (GrowMaxValue * (level - 1));
            }

            if (level == 1)
            {
                return MaxValue;
            }

            return 0f;
        }
    }
}
