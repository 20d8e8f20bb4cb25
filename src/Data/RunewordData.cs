/*
 * Describes a runeword item: its tier, subcategory, the class that can use it, the runes that
 * combine into it, and the skill, hitmark, buff, passive and price it carries. ParseData sets the
 * key from the item name and turns the CombinationRunes_ string into a rune array. ContainsUseable
 * checks a class against UseableClass.
 */
using System;
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// Json 데이터 컨테이너의 한 행(row)
    /// </summary>
    [Serializable]
    public class RunewordData : IData<int>
    {
        public int             TID;                //인덱스
        public ItemNames       Name;               //이름
        public int             Tier;               //티어
        public ItemSubCategories SubCategory;
        public CharacterClasses UseableClass;
        public RuneNames[]     CombinationRunes;   //아이템의 조합식 (조합해야할 재화 종류 및 갯수)
        public SkillNames      Skill;              //스킬 지급
        public HitmarkNames    RangeHitmark;       //타격 마크 지급
        public BuffNames       RangeBuff;          //버프 지급
        public PassiveNames    RangePassive;       //패시브 지급
        public CurrencyNames   Currency;           //가격 화폐 종류
        public int             Price;              //판매 가격
        public bool            IsBlock;            //원작에 없는 아템이면 false 입력

        public string CombinationRunes_;
        public string DropCharacter_;


        public RunewordData()
        {

            CombinationRunes = new RuneNames[1];
        }


        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt<ItemNames>(Name);
            // The rune list is parsed as integers first and then converted into the enum array.
            // That array is sized to match beforehand, so both arrays have the same length.
            int[] combination = DataConverter.ToIntArray(CombinationRunes_, new int[1]);
            CombinationRunes = new RuneNames[combination.Length];
            TSEnumEx.ConvertTo(ref CombinationRunes, combination);
        }

        public void OnLoadData()
        {

        }

        public bool ContainsUseable(CharacterClasses characterName)
        {
            // Anyone matches every class, so such a runeword passes for any argument.
            if (UseableClass == CharacterClasses.Anyone)//is Any
            { return true; }

            if (UseableClass == characterName)//is Character
            { return true; }

            return false;
        }

        /// <summary>
        /// DropCharacter_ and CombinationRunes_ are not copied, and the rune array is shared with
        /// the source.
        /// </summary>
        public RunewordData Clone()
        {
            var clone = new RunewordData
            {
                TID = TID,
                Name = Name,
                Tier = Tier,
                SubCategory = SubCategory,
                UseableClass = UseableClass,
                CombinationRunes = CombinationRunes,
                Skill = Skill,
                RangeHitmark = RangeHitmark,
                RangeBuff = RangeBuff,
                RangePassive = RangePassive,
                Currency = Currency,
                Price = Price,
                IsBlock = IsBlock,
            };

            return clone;
        }
    }
}
