/*
 * Describes one relic from a data row: its grade, its synergies, which characters can get it, its
 * base stats and the skills it registers. ParseData turns the flat columns (Synergy1/2,
 * BaseStat1-3, BaseStatValue1-3 and the _ strings) into arrays, and it takes the key from the
 * relic name. OnLoadData then logs the parsed stats, and the Contains methods answer lookups
 * against the arrays.
 */
using System;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// Json 데이터 컨테이너의 한 행(row)
    /// </summary>

    [Serializable]
    public class RelicData : IData<int>
    {
        public int            TID;                     //인덱스
        public RelicNames     Name;                    //아이템 이름
        public GradeNames     Grade;                   //아이템 등급
        public RelicSynergyNames[] Synergies;
        public CharacterNames[]    Acquirable;         //획득 캐릭터
        public StatNames[]       BaseStats;
        public float[]           BaseStatValues;
        public SkillNames[]       RegisterSkills;

        public bool IsBlock;        //원작에 없는 아템이면 false 입력
        public bool OneUse;
        public int  BuyPrice;
        public int  DestroyPrice;

        public RelicSynergyNames     Synergy1;
        public RelicSynergyNames     Synergy2;
        public StatNames            BaseStat1;
        public StatNames            BaseStat2;
        public StatNames            BaseStat3;
        public float                BaseStatValue1;
        public float                BaseStatValue2;
        public float                BaseStatValue3;
        public string                RegisterSkills_;
        public string                Acquirable_;


        /// <summary>
        /// These one-element arrays stand until ParseData runs, and a row with no base stats or no
        /// nonzero values keeps them.
        /// </summary>
        public RelicData()
        {
            Synergies = new RelicSynergyNames[2];
            BaseStats = new StatNames[1];
            BaseStatValues = new float[1];
            RegisterSkills = new SkillNames[1];
            Acquirable = new CharacterNames[1];
        }


        public int GetKey()
        {
            return TID;
        }


        public void ParseData()
        {
            // TID is derived from Name, so any TID read from the row is overwritten here.
            TID = BitConvert.Enum32ToInt<RelicNames>(Name);

            // Both slots are kept even when a synergy is None, so Synergies has length 2 after
            // parsing.
            Synergies = new RelicSynergyNames[2]
            {
                Synergy1,
                Synergy2,
            };

            RegisterSkills = DataConverter.ToEnumArray(RegisterSkills_, new[] { SkillNames.None });
            Acquirable = DataConverter.ToEnumArray(Acquirable_, new[] { CharacterNames.None });

            SetupBaseStats();
            SetupBaseStatValues();
        }


        public void OnLoadData()
        {
            TSStatEx.LogStat(StringGetter.GetString(Name), BaseStats, BaseStatValues);
        }

        /// <summary>
        /// Keeps the set stats in slot order. SetupBaseStatValues filters separately, so index i of
        /// the two arrays pairs up only when stats and values are filled in the same slots. For
        /// example, BaseStat1 and BaseStat3 set with values 5, 0, 3 give [BaseStat1, BaseStat3] and
        /// [5, 3].
        /// </summary>
        private void SetupBaseStats()
        {

            //스탯
            var dataList = new System.Collections.Generic.List<StatNames>();
            if (BaseStat1 != StatNames.None) { dataList.Add(BaseStat1); }
            if (BaseStat2 != StatNames.None) { dataList.Add(BaseStat2); }
            if (BaseStat3 != StatNames.None) { dataList.Add(BaseStat3); }

            // With nothing set, the previous array is left in place rather than replaced by an
            // empty one.
            if (dataList.Count > 0) { BaseStats = dataList.ToArray(); }
        }

        private void SetupBaseStatValues()
        {
            //스탯 수치
            var values = new System.Collections.Generic.List<float>();
            if (BaseStatValue1.IsZero() == false) { values.Add(BaseStatValue1); }
            if (BaseStatValue2.IsZero() == false) { values.Add(BaseStatValue2); }
            if (BaseStatValue3.IsZero() == false) { values.Add(BaseStatValue3); }

            if (values.Count > 0) { BaseStatValues = values.ToArray(); }
        }

        /// <summary>
        /// Carries only the parsed fields, not the flat columns or raw strings, and the arrays are
        /// shared with the source rather than copied.
        /// </summary>
        public RelicData Clone()
        {
            var clone = new RelicData
            {
                TID = TID,
                Name = Name,
                Grade = Grade,
                Synergies = Synergies,
                Acquirable = Acquirable,
                BaseStats = BaseStats,
                BaseStatValues = BaseStatValues,
                RegisterSkills = RegisterSkills,
                OneUse = OneUse,
                BuyPrice = BuyPrice,
                DestroyPrice = DestroyPrice,
                IsBlock = IsBlock,
            };

            return clone;
        }

        public bool ContainsSynergy(RelicSynergyNames synergyName)
        {
            if (DataValidator.IsValidArray(Synergies) == true)
            {
                foreach (var synergy in Synergies)
                { if (synergy == synergyName) { return true; } }
            }
            return false;
        }

        public bool ContainsAcquirable(CharacterNames characterName)
        {
            if (Acquirable != null && Acquirable.Length > 0)
            {
                foreach (var acquirable in Acquirable)
                { //is Any
                    // A None entry stands for any character, so it matches every characterName.
                    if (acquirable == CharacterNames.None) { return true; }
                    //is Character
                    if (acquirable == characterName) { return true; }
                }
            }
            return false;
        }
    }
}
