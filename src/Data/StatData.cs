using System;

namespace ObmeRix.Data
{
    /// <summary>
    /// Json 데이터 컨테이너의 한 행(row): one stat, how its modifiers combine and the value it has
    /// when no modifier is present. ParseData sets TID to the numeric value of Name.
    /// </summary>
    [Serializable]
    public class StatData : IData<int>
    {
        public int TID;                 // 인덱스
        public StatNames Name;          // 능력치 이름
        public StatModType Mod;         // 수치 증감 타입
        public float DefaultValue;      // 기본값

        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);
        }

        public void OnLoadData()
        {
        }

        /// <summary>
        /// The empty row that a missed lookup returns has no name and is not valid.
        /// </summary>
        public bool IsValid()
        {
            return Name != StatNames.None;
        }

        public bool IsInvalid()
        {
            return !IsValid();
        }

        public StatData Clone()
        {
            return new StatData
            {
                TID = TID,
                Name = Name,
                Mod = Mod,
                DefaultValue = DefaultValue,
            };
        }
    }
}
