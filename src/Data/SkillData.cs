/*
 * Holds one row of the skill table. Enum and scalar columns load directly, while list columns
 * arrive as raw strings that ParseData turns into typed arrays. ParseData also derives TID from
 * Name and resolves LinkedItemName into one of four item-name enums. GetResourceCost and
 * ContainsCharacter answer queries from the parsed data. Clone copies the parsed fields but takes
 * RequiredPoint from the skill-category table through JsonDataManager, so that table must be
 * reachable whenever a skill is cloned.
 */
using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary> 기술 </summary>
    [Serializable]
    public class SkillData : IData<int>
    {
        /// <summary> 테이블 아이디 </summary>
        public int TID;

        public SkillNames Name;

        public string Index;

        /// <summary> 기술 소유자 </summary>
        public CharacterNames[] Owners;

        /// <summary> 기술에 포함된 상태 </summary>
        public StateEffects[] StateEffectDetails;

        /// <summary> 분류 </summary>
        public SkillCategories Category;

        /// <summary> 기술 사용 방식 </summary>
        public SkillUseTypes Use;

        /// <summary> 기술 적용 방식 </summary>
        public SkillApplications Application;

        public MonsterSkillTypes Type;

        /// <summary> 기술이 갖는 Tag 종류 </summary>
        public SkillTags[] Tags;

        /// <summary> 원소 </summary>
        public GameElements[] Elements;

        /// <summary> 누를 수만 있다면 매번 발동 가능한 기술 </summary>
        public bool DivisibleSkill;

        /// <summary> 해당 기술로 대체사용된 기술 </summary>
        public SkillNames AlternateSkill;

        /// <summary> 조건부 발동 기술 </summary>
        public SkillNames[] Conditions;

        /// <summary> 조건부 발동 기술 조건 : 기술 레벨 </summary>
        public int[] ConditionsLevel;

        /// <summary> 초기화시 발동 스킬임 </summary>
        public bool AcitavteOnInit;

        /// <summary> 배타적인 기술 </summary>
        public SkillNames[] Incompatibles;

        /// <summary> 종속된 패시브 시스템 </summary>
        public PassiveNames[] Passives;

        /// <summary> 중첩될 패시브 </summary>
        public PassiveNames[] OverlapPassives;

        /// <summary> 종속된 버프 시스템 </summary>
        public BuffNames[] Buffs;

        /// <summary> 종속된 Hitmark </summary>
        public HitmarkNames[] Hitmarks;

        /// <summary> 스킬 사용시 해당 Hitmark를 즉시 발사 </summary>
        public bool UseHitmarkDirectlyOnCast;

        public FVNames ForceVelocity;

        /// <summary> 구매(제작) 비용 </summary>
        public int Price;

        /// <summary> 스킬 경험치 구매(제작) 비용 </summary>
        public int PricePoint;

        /// <summary> 요구 스킬 경험치 </summary>
        public int RequiredPoint;

        /// <summary> 최대 레벨 </summary>
        public int MaxLevel;

        public bool UseAddLevel;

        /// <summary> 최대 중첩 횟수(한번에 사용할 수 있는 량) </summary>
        public int MaxCount;

        /// <summary> 쿨다운 : 초 </summary>
        public float Cooldown;

        /// <summary> 레벨 당 쿨다운 : 초 </summary>
        public float CooldownByLevel;

        public bool UseCancelDuringCooldowning;

        public VitalConsumeTypes VitalConsumeType;

        /// <summary> 사용 자원 : 기본 값 </summary>
        public float ResourceCostOnStart;

        /// <summary> 사용 자원 : 레벨 당 값 </summary>
        public float ResourceCostByLevel;

        /// <summary> 최소 사용 자원 비용 </summary>
        public int MinResourceCost;

        /// <summary> 연결된 아이템 이름(EssenceNames, RelicNames, RelicSynergyNames, ItemNames) </summary>
        public string LinkedItemName;

        /// <summary>
        /// ItemName, EssenceName, RelicName and SynergyName are set by ParseLinkedItemName when
        /// LinkedItemName matches one of their enums.
        /// </summary>
        public ItemNames ItemName;

        public EssenceNames EssenceName;

        public RelicNames RelicName;

        /// <summary> 시너지 종류 </summary>
        public RelicSynergyNames SynergyName;

        public string IconSkillName;

        public bool IsBlock;

        /// <summary>
        /// Raw string columns that ParseData reads into the matching arrays; Clone copies none of
        /// them, nor LinkedItemName or Animation_.
        /// </summary>
        public string Owner_;
        public string StateEffectDetails_;
        public string Tag_;
        public string Element_;
        public string Condition_;
        public string ConditionsLevel_;
        public string Incompatible_;
        public string Passive_;
        public string OverlapPassive_;
        public string Buff_;
        public string Hitmark_;

        public string Animation_;

        /// <summary>
        /// Every array starts with one default element so the fields are non-null until ParseData
        /// replaces them.
        /// </summary>
        public SkillData()
        {
            Owners = new CharacterNames[1];
            StateEffectDetails = new StateEffects[1];
            Tags = new SkillTags[1];
            Elements = new GameElements[1];
            Conditions = new SkillNames[1];
            ConditionsLevel = new int[1];
            Incompatibles = new SkillNames[1];
            Passives = new PassiveNames[1];
            OverlapPassives = new PassiveNames[1];
            Buffs = new BuffNames[1];
            Hitmarks = new HitmarkNames[1];
        }

        #region Interface Methods

        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            // TID is derived from Name, replacing any loaded value. ConditionsLevel is the only
            // int array, and each conversion passes a one-element default array in the same shape
            // the constructor builds.
            TID = BitConvert.Enum32ToInt(Name);
            Owners = DataConverter.ToEnumArray(Owner_, new CharacterNames[1]);
            StateEffectDetails = DataConverter.ToEnumArray(StateEffectDetails_, new StateEffects[1]);
            Tags = DataConverter.ToEnumArray(Tag_, new SkillTags[1]);
            Elements = DataConverter.ToEnumArray(Element_, new GameElements[1]);
            Conditions = DataConverter.ToEnumArray(Condition_, new SkillNames[1]);
            ConditionsLevel = DataConverter.ToIntArray(ConditionsLevel_, new[] { 0 });
            Incompatibles = DataConverter.ToEnumArray(Incompatible_, new SkillNames[1]);
            Passives = DataConverter.ToEnumArray(Passive_, new PassiveNames[1]);
            OverlapPassives = DataConverter.ToEnumArray(OverlapPassive_, new PassiveNames[1]);
            Buffs = DataConverter.ToEnumArray(Buff_, new BuffNames[1]);
            Hitmarks = DataConverter.ToEnumArray(Hitmark_, new HitmarkNames[1]);
            ParseLinkedItemName();
        }

        /// <summary>
        /// Tries the text against EssenceNames, RelicNames, RelicSynergyNames and then ItemNames,
        /// stopping at the first match. The first three only count when the result is not None, so
        /// a name that converts to None falls through to the next enum. A name accepted as an
        /// essence therefore never sets RelicName, SynergyName or ItemName here. Null or empty text
        /// skips all of this and leaves every field as loaded.
        /// </summary>
        private void ParseLinkedItemName()
        {
            if (!string.IsNullOrEmpty(LinkedItemName))
            {
                if (TSEnumEx.ConvertTo(ref EssenceName, LinkedItemName, true))
                {
                    if (EssenceName != EssenceNames.None)
                        return;
                }

                if (TSEnumEx.ConvertTo(ref RelicName, LinkedItemName, true))
                {
                    if (RelicName != RelicNames.None)
                        return;
                }

                if (TSEnumEx.ConvertTo(ref SynergyName, LinkedItemName, true))
                {
                    if (SynergyName != RelicSynergyNames.None)
                        return;
                }

                // ItemNames is the last resort and is accepted on any successful conversion, even
                // one that yields None.
                if (TSEnumEx.ConvertTo(ref ItemName, LinkedItemName, true))
                {
                    return;
                }

                // Reached only when none of the four enums accepts the text; the error is logged
                // and parsing carries on.
                Log.Error("기술({0})의 설정된 아이템 이름({1})을 변환할 수 없습니다.", Name, LinkedItemName);
            }
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

        /// <summary>
        /// Returns zero when VitalConsumeType is None. Otherwise the base cost is scaled by level
        /// through GetValueByLevel and rounded with Mathf.RoundToInt, which sends halves to the
        /// even integer, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public int GetResourceCost(int level)
        {
            if (VitalConsumeType != VitalConsumeTypes.None)
            {
                float resourceCost = ResourceCostOnStart.GetValueByLevel(ResourceCostByLevel, level);
                return Mathf.RoundToInt(resourceCost);
            }
            else
            {
                // A row with a positive base or per-level cost but no consume type still costs
                // zero, and this error is logged on every call.
                if (ResourceCostOnStart > 0f || ResourceCostByLevel > 0f)
                {
                    Log.Error("VitalConsumeType이 설정되지 않았습니다. {0}", Name.ToLogString());
                }
            }
            return 0;
        }

        /// <summary>
        /// Linear scan of Owners that only runs when the array passes IsValidArray; otherwise, or
        /// when no entry equals characterName, the result is false.
        /// </summary>
        public bool ContainsCharacter(CharacterNames characterName)
        {
            if (Owners.IsValidArray())
            {
                for (int i = 0; i < Owners.Length; ++i)
                {
                    if (Owners[i] == characterName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Arrays are shared with this object, not copied, because arrays are reference types.
        /// RequiredPoint is not taken from this row but looked up by Category in the category
        /// table, so a cloned skill reports its category's value.
        /// </summary>
        public SkillData Clone()
        {
            SkillData newData = new SkillData
            {
                TID = TID,
                Name = Name,
                Index = Index,
                Owners = Owners,
                StateEffectDetails = StateEffectDetails,
                Category = Category,
                Use = Use,
                Application = Application,
                Tags = Tags,
                Type = Type,
                DivisibleSkill = DivisibleSkill,
                AlternateSkill = AlternateSkill,
                Elements = Elements,
                Conditions = Conditions,
                ConditionsLevel = ConditionsLevel,
                AcitavteOnInit = AcitavteOnInit,
                Incompatibles = Incompatibles,
                Passives = Passives,
                OverlapPassives = OverlapPassives,
                Buffs = Buffs,
                Hitmarks = Hitmarks,
                UseHitmarkDirectlyOnCast = UseHitmarkDirectlyOnCast,
                ForceVelocity = ForceVelocity,
                Price = Price,
                PricePoint = PricePoint,
                RequiredPoint = JsonDataManager.FindSkillCategoryDataClone(Category).RequiredPoint,
                MaxLevel = MaxLevel,
                UseAddLevel = UseAddLevel,
                MaxCount = MaxCount,
                Cooldown = Cooldown,
                CooldownByLevel = CooldownByLevel,
                UseCancelDuringCooldowning = UseCancelDuringCooldowning,
                VitalConsumeType = VitalConsumeType,
                ResourceCostOnStart = ResourceCostOnStart,
                ResourceCostByLevel = ResourceCostByLevel,
                MinResourceCost = MinResourceCost,
                ItemName = ItemName,
                RelicName = RelicName,
                SynergyName = SynergyName,
                EssenceName = EssenceName,
                IconSkillName = IconSkillName,
                IsBlock = IsBlock,
            };

            return newData;
        }
    }
}
