/*
 * Holds one passive ability's configuration, meant to be serialized by Unity, as an IData<int>
 * record keyed by its Name enum. Every scalar enum setting and most enum array settings are
 * mirrored by a string field. ParseData writes the enum values out as those strings, and Validate
 * converts the strings back into enums, logging each failure without stopping. Validate also
 * refreshes the TriggerMessege text from the parsed Trigger. Clone builds a runtime copy that
 * shares the source's arrays and also resolves the buff and hitmark asset records that the
 * original leaves null.
 */
using UnityEngine;

namespace ObmeRix.Data {

	/// <summary>
	/// Unity serializes the public fields of a Serializable class, so every public field here is
	/// persisted except those marked NonSerialized (TriggerMessege, BuffAssetDatas and
	/// HitmarkAssetData).
	/// </summary>
	[System.Serializable]
	public class PassiveAssetData : IData<int> {

		// * : Property
		#region Property
		#endregion

		// * : Field
		#region Asset Field
		public bool IsChangingAsset;
		/// <summary>
		/// GetKey derives this record's key from this field, and every error line that Validate
		/// logs starts with it, both raw and through EnumStringEx.ToLogString.
		/// </summary>
		public PassiveNames Name;
		public int MaxLevel;

		public PassiveTriggers Trigger;
		public bool InitCheckTrigger;
		/// <summary>
		/// TriggerMessege is not serialized, so it starts null after loading and gets text only
		/// when Validate reaches RefreshTriggerMassage.
		/// </summary>
		[System.NonSerialized]
		public string TriggerMessege;
		public PassiveTargetTypes TriggerOwner;
		public SkillNames TriggerSkill;
		public SkillCategories TriggerSkillCategory;
		public SkillCategories[] TriggerSkillCategories;
		public DamageTypes[] TriggerDamageTypes;
		public HitmarkNames[] TriggerHitmarks;
		public HitmarkNames[] TriggerIgnoreHitmarks;
		public StatNames[] TriggerStats;
		public GradeNames[] TriggerGrades;
		public MapObjectNames[] TriggerMapObjects;
		public ObmeRix.Stage.MapTypes[] TriggerMapTypes;
		public NPCNames[] TriggerNPCs;
		public CurrencyNames[] TriggerCurrencies;
		public BuffNames[] TriggerBuffs;
		public BuffTypes TriggerBuffType;
		public StateEffects[] TriggerStateEffects;
		public BuffTypes TriggerIgnoreBuffOnHit;
		public StateEffects TriggerIgnoreStateEffectOnHit;
		public DamageTypes[] TriggerIgnoreDamgeTypes;

		/// <summary>
		/// OnLoadData checks this against TriggerCheckType: when the check type is anything other
		/// than None, a count of exactly 0 is logged as an error.
		/// </summary>
		[Tooltip("설정된 발동 횟수만큼 발동했을 때 패시브를 적용합니다.")]
		public int TriggerCount;

		[Tooltip("적용 제한 발동 횟수를 스테이지 이동 시에 저장하지 않을지 여부입니다.")]
		public bool TriggerCountDontSave;

		[Tooltip("최대 스택인지를 검사합니다.")]
		public bool TriggerMaxStack;
		/// <summary>
		/// The only field OnLoadData reads besides TriggerCount and Name, and
		/// TriggerCheckerTypes.None is the one value that skips its check.
		/// </summary>
		public TriggerCheckerTypes TriggerCheckType;

		/// <summary>
		/// Unity's Range attribute only clamps the inspector slider to 0..1, so a value assigned
		/// from code, or from the data some other way, is not clamped by this class.
		/// </summary>
		[Range(0, 1)]
		public float TriggerChance; // 발동 확률
		[Range(0, 1)]
		public float TriggerChanceByLevel; // 발동 확률
		public Passive.PassiveOperator TriggerOperator;
		[Range(0, 1)]
		public float TriggerPercent; // 설정된 비율에 도달했을 때, 패시브 발동

		public StateEffects TriggerMonsterCountStateEffect;
		public int TriggerMonsterCount;
		public Passive.PassiveOperator TriggerMonsterCountOperator;
		public float TriggerMonsterRange;

		public StatNames[] TriggerOperatorStats;
		public Passive.PassiveOperator TriggerStatOperator;
		public int TriggerStatValue;

		public bool TriggerCheckPassiveRestTime;
		public bool IsReleaseCheckSameBuffType;
		public int DifferentElementalStateEffectCount;
		public Passive.PassiveOperator DifferentElementalStateEffectOperator;

		public PassiveTargetTypes ConditionTarget;

		public SkillNames ConditionSkill;
		public SkillNames[] ConditionIgnoreSkills;
		public SkillCategories[] ConditionCategories;
		public SkillCategories[] ConditionIgnoreCategories;

		public SkillNames ConditionSkillCooldown;
		public SkillCategories[] ConditionSkillCooldownCategories;
		public bool IsIgnoreConditionSkillCooldownCategories;

		public BuffNames ConditionBuff;
		public BuffNames ConditionBuff2;
		public int ConditionBuffStack;
		public BuffTypes ConditionBuffType;

		public StateEffects ConditionStateEffect;
		public int ConditionStateEffectCount;
		public Passive.PassiveOperator ConditionStateEffectOperator;

		public BuffNames ConditionIgnoreBuff;
		public BuffTypes ConditionIgnoreBuffType;
		public StateEffects ConditionIgnoreStateEffect;

		public VitalResourceTypes ConditionVitalResource;
		public Passive.PassiveOperator ConditionVitalResourceOperator;
		public int ConditionVitalResourceValue;
		[Range(0, 1)]
		public float ConditionVitalResourceRatio;

		public MonsterGrades[] ConditionMonsterGrades;
		public PassiveTargetTypes ApplyTarget;

		public bool ApplyOneTime;

		[Tooltip("패시브 적용 횟수가 최대에 도달하면 초기화 시간동안 패시브가 발동하지 않습니다.")]
		public int ApplyMaxCount;

		[Tooltip("패시브 적용 횟수가 최대에 도달하면 초기화 시간동안 패시브가 발동하지 않습니다.")]
		public float ResetTimeApplyMaxCount;

		public BuffNames[] Buffs;

		[Tooltip("선택된 버프 중에서 무작위로 1개를 뽑아 적용합니다.")]
		public bool RendomApplyBuffs;
		public HitmarkNames HitmarkName;

		[Tooltip("패시브의 공격 독립체 위치를 패시브를 발동시킨 공격 독립체의 위치로 설정합니다.")]
		public bool SetPositionToAttackPosition;
		public FVNames ForceVelocityName;

		[Tooltip("패시브가 지연시간 이후 적용됩니다.")]
		public float ApplyDelayTime;
		public StateEffects ApplyDamageOverTimeAtOnce;
		public StateEffects DurationStateEffect;
		public float AddDuration;
		public float AddMaxDuration;
		public BuffNames[] ReleaseBuffs;
		public BuffTypes[] ReleaseBuffTypes;
		public StateEffects[] ReleaseStateEffects;

		public SkillCooldownsForPassive[] ReduceSkillCooldowns;
		public ConditionalOperators RewardOperator;
		public RewardPotionForPassive[] RewardPotions;
		public RewardRelicForPassive[] RewardRelics;
		public RewardCurrencyForPassive[] RewardCurrencies;
		public int RewardLevel;
		public int RewardExperience;
		#endregion Asset Field

		/// <summary>
		/// Filled only by Clone, with one entry per element of Buffs in the same order, so on the
		/// original asset it stays null.
		/// </summary>
		[System.NonSerialized]
		public BuffAssetData[] BuffAssetDatas = null;

		/// <summary>
		/// Filled only by Clone, via ScriptableDataManager.FindHitmarkClone(HitmarkName), and null
		/// on any instance that was not produced by Clone.
		/// </summary>
		[System.NonSerialized]
		public HitmarkAssetData HitmarkAssetData = null;

		// ! : Asset Non-Parsing

		[Tooltip("패시브 적용 해제시 적용된 버프를 순차적으로 모두 삭제합니다. FALSE라면 적용 해제시 버프의 스택을 하나만 삭제합니다.")]
		public bool UseRemoveBuffStackSequentially;

		public float RestTime; // 적용된 패시브가 소멸할 시간
		public float RestTimeByLevel;

		// * : ParsingField
		#region Asset ParsingField

		public string TriggerString; // 트리거

		/// <summary>
		/// These string fields are the text form of the enum fields above. ParseData writes them
		/// from the enums, and Validate reads them back into the enums, so a change to the text
		/// here only reaches the enum field after the next Validate.
		/// </summary>
		public string TriggerOwnerString;
		public string TriggerAttackMethodString;
		public string[] TriggerDamageTypesString;
		public string TriggerSkillString;
		public string TriggerSkillCategoryString;
		public string[] TriggerSkillCategoriesString;
		public string[] TriggerHitmarksString;
		public string[] TriggerIgnoreHitmarksString;
		public string[] TriggerStatsString;
		public string[] TriggerBuffsString;

		public string TriggerBuffTypeString;
		public string[] TriggerStateEffectsString;
		public string TriggerIgnoreBuffOnHitString;
		public string TriggerIgnoreStateEffectOnHitString;
		public string TriggerOperatorString;
		public string[] TriggerOperatorStatsString;

		public string TriggerStatOperatorString;
		public string[] TriggerGradesString;
		public string[] TriggerMapObjectsString;
		public string[] TriggerMapTypesString;
		public string[] TriggerNPCsString;
		public string[] TriggerCurrenciesString;
		public string ConditionTargetString;
		public string ConditionSkillString;

		public string[] ConditionIgnoreSkillsString;
		public string[] ConditionCategoriesString;
		public string[] ConditionIgnoreCategoriesString;
		public string ConditionSkillCooldownString;
		public string[] ConditionSkillCooldownCategoriesString;
		public string ConditionBuffString;
		public string ConditionBuff2String;
		public string ConditionBuffTypeString;
		public string ConditionStateEffectOperatorString;

		public string ConditionStateEffectString;
		public string ConditionIgnoreBuffString;
		public string ConditionIgnoreBuffTypeString;
		public string ConditionIgnoreStateEffectString;
		public string[] ConditionMonsterGradesString;
		public string ApplyTargetString;
		public string[] BuffsString;
		public string HitmarkNameString;
		public string DurationStateEffectString;
		public string FVNameString;

		public string ApplyDamageOverTimeAtOnceString;
		public string[] ReleaseBuffsString;
		public string[] ReleaseBuffTypesString;
		public string[] ReleaseStateEffectsString;
		#endregion Asset ParsingField

		// * : Asset
		#region Get Set
		// * : Func
		#region Mono
		#endregion Mono

		#region IData
		public int GetKey() {
			// Converts the Name enum to an int through BitConvert.Enum32ToInt and returns it as
			// this record's key.
			return BitConvert.Enum32ToInt(Name);
		}

		// * : 데이터가 정확한지 검사: None - TRUE / Clone - FALSE
		public bool Validate() {
			// While IsChangingAsset is set, Validate reports success without converting anything
			// or refreshing TriggerMessege, so the enum fields keep whatever values they already
			// hold. ParseData clears this flag at its end.
			if (IsChangingAsset) {
				return true;
			}

			// Every check below runs even after an earlier one fails. Each failure logs its own
			// error and clears result, so one bad string never hides errors in the others.
			bool result = true;

			// String to Enum
			if (!BeldeRen.TSEnumEx.ConvertTo(ref Trigger, TriggerString)) {
				// Each scalar conversion follows this pattern. If ConvertTo reports failure, the
				// log line carries the passive's name and the raw string that could not be
				// converted.
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 Trigger 값을 갱신할 수 없습니다. {TriggerString}");
				result = false;
			}

			// Scalar enums such as this one are converted unconditionally, so a string that
			// ConvertTo rejects here makes Validate return false.
			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerOwner, TriggerOwnerString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerTarget 값을 갱신할 수 없습니다. {TriggerOwnerString}");
				result = false;
			}

			// Array-valued settings are converted only when IsValidArray accepts the string array.
			// When it does not, the conversion is skipped, no error is logged, and the enum array
			// keeps its previous contents.
			if (BeldeRen.DataValidator.IsValidArray(TriggerDamageTypesString)) {
				// 데미지 타입이 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerDamageTypes, TriggerDamageTypesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerDamageTypes 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(TriggerDamageTypesString)}");
					result = false;
				}
			}

			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerSkill, TriggerSkillString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerSkill 값을 갱신할 수 없습니다. {TriggerSkillString}");
				result = false;
			}

			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerSkillCategory, TriggerSkillCategoryString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerSkillCategory 값을 갱신할 수 없습니다. {TriggerSkillCategoryString}");
				result = false;
			}

			if (BeldeRen.DataValidator.IsValidArray(TriggerSkillCategoriesString)) {
				// 스킬 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerSkillCategories, TriggerSkillCategoriesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerSkillCategory 값을 갱신할 수 없습니다. {TriggerSkillCategoriesString}");
					result = false;
				}
			}

			if (BeldeRen.DataValidator.IsValidArray(TriggerHitmarksString)) {
				// 격중문이 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerHitmarks, TriggerHitmarksString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerHitmarks 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(TriggerHitmarksString)}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerIgnoreHitmarksString)) {
				// 무시할 격중문이 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerIgnoreHitmarks, TriggerIgnoreHitmarksString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerIgnoreHitmarks 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(TriggerIgnoreHitmarksString)}");
					result = false;
				}
			}

			if (BeldeRen.DataValidator.IsValidArray(TriggerStatsString)) {
				// Stat이 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerStats, TriggerStatsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerStatsString 값을 갱신할 수 없습니다. {TriggerStatsString}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerBuffsString)) {
				// 버프가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerBuffs, TriggerBuffsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerBuffs 값을 갱신할 수 없습니다. {TriggerBuffsString}");
					result = false;
				}
			}

			// Like the other scalar enums, TriggerBuffType is converted every time, with no
			// IsValidArray guard around it.
			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerBuffType, TriggerBuffTypeString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerBuffType 값을 갱신할 수 없습니다. {TriggerBuffTypeString}");
				result = false;
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerStateEffectsString)) {
				// 상태이상이 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerStateEffects, TriggerStateEffectsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerStateEffects 값을 갱신할 수 없습니다. {TriggerStateEffectsString}");
					result = false;
				}
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerIgnoreBuffOnHit, TriggerIgnoreBuffOnHitString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerIgnoreBuffOnHit 값을 갱신할 수 없습니다. {TriggerIgnoreBuffOnHitString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerIgnoreStateEffectOnHit, TriggerIgnoreStateEffectOnHitString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerIgnoreStateEffectOnHit 값을 갱신할 수 없습니다. {TriggerIgnoreStateEffectOnHitString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerOperator, TriggerOperatorString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerOperator 값을 갱신할 수 없습니다. {TriggerOperatorString}");
				result = false;
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerOperatorStatsString)) {
				// 연산할 스탯이 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerOperatorStats, TriggerOperatorStatsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerOperatorStats 값을 갱신할 수 없습니다. {TriggerOperatorStatsString}");
					result = false;
				}
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerStatOperator, TriggerStatOperatorString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerStatOperator 값을 갱신할 수 없습니다. {TriggerStatOperatorString}");
				result = false;
			}

			if (BeldeRen.DataValidator.IsValidArray(TriggerGradesString)) {
				// 희귀도 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerGrades, TriggerGradesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerGrades 값을 갱신할 수 없습니다. {TriggerGradesString}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerMapObjectsString)) {
				// 맵 오브젝트가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerMapObjects, TriggerMapObjectsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerMapObjects 값을 갱신할 수 없습니다. {TriggerMapObjectsString}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerMapTypesString)) {
				// 맵 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerMapTypes, TriggerMapTypesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerMapTypes 값을 갱신할 수 없습니다. {TriggerMapTypesString}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerNPCsString)) {
				// NPC가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerNPCs, TriggerNPCsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerNPCs 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(TriggerNPCsString)}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(TriggerCurrenciesString)) {
				// 재화가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref TriggerCurrencies, TriggerCurrenciesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 TriggerCurrencies 값을 갱신할 수 없습니다. {TriggerCurrenciesString}");
					result = false;
				}
			}

			// From here the Condition* fields are converted with the same two patterns: scalars
			// always, and arrays only when IsValidArray accepts their strings.
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionTarget, ConditionTargetString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionTarget 값을 갱신할 수 없습니다. {ConditionTargetString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionSkill, ConditionSkillString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionSkill 값을 갱신할 수 없습니다. {ConditionSkillString}");
				result = false;
			}
			if (BeldeRen.DataValidator.IsValidArray(ConditionIgnoreSkillsString)) {
				// 무시할 고유기술 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionIgnoreSkills, ConditionIgnoreSkillsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionIgnoreSkills 값을 갱신할 수 없습니다. {ConditionIgnoreSkillsString}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(ConditionCategoriesString)) {
				// 스킬 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionCategories, ConditionCategoriesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionCategories 값을 갱신할 수 없습니다. {ConditionCategoriesString}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(ConditionIgnoreCategoriesString)) {
				// 스킬 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionIgnoreCategories, ConditionIgnoreCategoriesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionIgnoreCategories 값을 갱신할 수 없습니다. {ConditionIgnoreCategoriesString}");
					result = false;
				}
			}

			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionSkillCooldown, ConditionSkillCooldownString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionSkillCooldown 값을 갱신할 수 없습니다. {ConditionSkillCooldownString}");
				result = false;
			}

			if (BeldeRen.DataValidator.IsValidArray(ConditionSkillCooldownCategoriesString)) {
				// 스킬 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionSkillCooldownCategories, ConditionSkillCooldownCategoriesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionSkillCooldownCategories 값을 갱신할 수 없습니다. {ConditionSkillCooldownCategoriesString}");
					result = false;
				}
			}

			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionBuff, ConditionBuffString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionBuff 값을 갱신할 수 없습니다. {ConditionBuffString}");
				result = false;
			}

			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionBuff2, ConditionBuff2String)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionBuff2 값을 갱신할 수 없습니다. {ConditionBuff2String}");
				result = false;
			}

			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionBuffType, ConditionBuffTypeString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionBuffType 값을 갱신할 수 없습니다. {ConditionBuffTypeString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionStateEffectOperator, ConditionStateEffectOperatorString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionStateEffectOperator 값을 갱신할 수 없습니다. {ConditionStateEffectOperatorString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionStateEffect, ConditionStateEffectString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionStateEffect 값을 갱신할 수 없습니다. {ConditionStateEffectString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionIgnoreBuff, ConditionIgnoreBuffString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionIgnoreBuff 값을 갱신할 수 없습니다. {ConditionIgnoreBuffString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionIgnoreBuffType, ConditionIgnoreBuffTypeString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionIgnoreBuffType 값을 갱신할 수 없습니다. {ConditionIgnoreBuffTypeString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionIgnoreStateEffect, ConditionIgnoreStateEffectString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionIgnoreStateEffect 값을 갱신할 수 없습니다. {ConditionIgnoreStateEffectString}");
				result = false;
			}
			if (BeldeRen.DataValidator.IsValidArray(ConditionMonsterGradesString)) {
				// 등급 종류가 없어도 됨
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ConditionMonsterGrades, ConditionMonsterGradesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ConditionMonsterGrades 값을 갱신할 수 없습니다. {ConditionMonsterGradesString}");
					result = false;
				}
			}

			// ApplyTarget reads ApplyTargetString, which ParseData writes from ApplyTarget, so the
			// two round-trip like the Trigger fields above.
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ApplyTarget, ApplyTargetString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ApplyTarget값을 갱신할 수 없습니다. {ApplyTargetString}");
				result = false;
			}

			// The string for ForceVelocityName is FVNameString, a name that does not follow the
			// Name + "String" pattern. ParseData writes that same field.
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ForceVelocityName, FVNameString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ForceVelocityName 값을 갱신할 수 없습니다. {FVNameString}");
				result = false;
			}
			// Buffs is converted only when BuffsString passes IsValidArray. Clone later sizes
			// BuffAssetDatas from Buffs, so the value kept here decides how many buff records a
			// clone resolves.
			if (BeldeRen.DataValidator.IsValidArray(BuffsString)) {
				if (!BeldeRen.TSEnumEx.ConvertTo(ref Buffs, BuffsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 Buffs 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(BuffsString)}");
					result = false;
				}
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref HitmarkName, HitmarkNameString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 HitmarkName 값을 갱신할 수 없습니다. {HitmarkNameString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref DurationStateEffect, DurationStateEffectString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 DurationStateEffect 값을 갱신할 수 없습니다. {DurationStateEffectString}");
				result = false;
			}
			if (!BeldeRen.TSEnumEx.ConvertTo(ref ApplyDamageOverTimeAtOnce, ApplyDamageOverTimeAtOnceString)) {
				BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ApplyDamageOverTimeAtOnce 값을 갱신할 수 없습니다. {ApplyDamageOverTimeAtOnceString}");
				result = false;
			}
			// Each reward and cooldown entry validates itself. These calls never change result, so
			// a failure inside an entry does not make this method return false.
			if (BeldeRen.DataValidator.IsValid(ReduceSkillCooldowns)) {
				for (int i = 0, count = ReduceSkillCooldowns.Length; i < count; ++i) {
					ReduceSkillCooldowns[i].Validate();
				}
			}
			if (BeldeRen.DataValidator.IsValid(RewardPotions)) {
				for (int i = 0, count = RewardPotions.Length; i < count; ++i) {
					RewardPotions[i].Validate();
				}
			}
			if (BeldeRen.DataValidator.IsValid(RewardRelics)) {
				for (int i = 0, count = RewardRelics.Length; i < count; ++i) {
					RewardRelics[i].Validate();
				}
			}
			if (BeldeRen.DataValidator.IsValid(RewardCurrencies)) {
				for (int i = 0, count = RewardCurrencies.Length; i < count; ++i) {
					RewardCurrencies[i].Validate();
				}
			}
			// The three Release* arrays use the optional-array pattern. A missing or rejected
			// string array leaves the previous enum contents in place without logging.
			if (BeldeRen.DataValidator.IsValidArray(ReleaseBuffsString)) {
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ReleaseBuffs, ReleaseBuffsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ReleaseBuffs 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(ReleaseBuffsString)}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(ReleaseBuffTypesString)) {
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ReleaseBuffTypes, ReleaseBuffTypesString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ReleaseBuffTypes 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(ReleaseBuffTypesString)}");
					result = false;
				}
			}
			if (BeldeRen.DataValidator.IsValidArray(ReleaseStateEffectsString)) {
				if (!BeldeRen.TSEnumEx.ConvertTo(ref ReleaseStateEffects, ReleaseStateEffectsString)) {
					BeldeRen.Log.Error($"{Name}({EnumStringEx.ToLogString(Name)}) 패시브의 ReleaseStateEffects 값을 갱신할 수 없습니다. {BeldeRen.StringEx.GetString(ReleaseStateEffectsString)}");
					result = false;
				}
			}

			// Runs after all conversions, so the message is chosen from the freshly parsed
			// Trigger. It runs even when some conversions failed, as long as IsChangingAsset was
			// false.
			RefreshTriggerMassage();

			// True only if no ConvertTo call above reported failure. The nested Validate calls on
			// reward and cooldown entries have no effect on this value.
			return result;
		}

		// * : Asset에 있는 Enum 외의 데이터 파싱
		public void ParseData() {
			// Writes each enum's ToString text into its string mirror. For example, Trigger =
			// PassiveTriggers.MonsterKill stores "MonsterKill" in TriggerString, which Validate
			// later converts back to the same enum value.
			TriggerString = Trigger.ToString();
			TriggerOwnerString = TriggerOwner.ToString();
			// Array mirrors are built through StringEx.GetStringArray<T>, one call per array
			// field, with the element enum type given explicitly.
			TriggerDamageTypesString = BeldeRen.StringEx.GetStringArray<DamageTypes>(TriggerDamageTypes);
			TriggerSkillString = TriggerSkill.ToString();
			TriggerSkillCategoryString = TriggerSkillCategory.ToString();
			TriggerSkillCategoriesString = BeldeRen.StringEx.GetStringArray<SkillCategories>(TriggerSkillCategories);
			TriggerHitmarksString = BeldeRen.StringEx.GetStringArray<HitmarkNames>(TriggerHitmarks);
			TriggerIgnoreHitmarksString = BeldeRen.StringEx.GetStringArray<HitmarkNames>(TriggerIgnoreHitmarks);
			TriggerStatsString = BeldeRen.StringEx.GetStringArray<StatNames>(TriggerStats);
			TriggerBuffsString = BeldeRen.StringEx.GetStringArray<BuffNames>(TriggerBuffs);

			TriggerBuffTypeString = TriggerBuffType.ToString();
			TriggerStateEffectsString = BeldeRen.StringEx.GetStringArray<StateEffects>(TriggerStateEffects);
			TriggerIgnoreBuffOnHitString = TriggerIgnoreBuffOnHit.ToString();
			TriggerIgnoreStateEffectOnHitString = TriggerIgnoreStateEffectOnHit.ToString();
			TriggerOperatorString = TriggerOperator.ToString();
			TriggerOperatorStatsString = BeldeRen.StringEx.GetStringArray<StatNames>(TriggerOperatorStats);

			TriggerStatOperatorString = TriggerStatOperator.ToString();
			TriggerGradesString = BeldeRen.StringEx.GetStringArray<GradeNames>(TriggerGrades);
			TriggerMapObjectsString = BeldeRen.StringEx.GetStringArray<MapObjectNames>(TriggerMapObjects);
			TriggerMapTypesString = BeldeRen.StringEx.GetStringArray<ObmeRix.Stage.MapTypes>(TriggerMapTypes);
			TriggerNPCsString = BeldeRen.StringEx.GetStringArray<NPCNames>(TriggerNPCs);
			TriggerCurrenciesString = BeldeRen.StringEx.GetStringArray<CurrencyNames>(TriggerCurrencies);
			ConditionSkillString = ConditionSkill.ToString();
			ConditionIgnoreSkillsString = BeldeRen.StringEx.GetStringArray<SkillNames>(ConditionIgnoreSkills);

			ConditionCategoriesString = BeldeRen.StringEx.GetStringArray<SkillCategories>(ConditionCategories);
			ConditionIgnoreCategoriesString = BeldeRen.StringEx.GetStringArray<SkillCategories>(ConditionIgnoreCategories);
			ConditionSkillCooldownString = ConditionSkillCooldown.ToString();
			ConditionSkillCooldownCategoriesString = BeldeRen.StringEx.GetStringArray<SkillCategories>(ConditionSkillCooldownCategories);

			ConditionTargetString = ConditionTarget.ToString();
			ConditionBuffString = ConditionBuff.ToString();
			ConditionBuff2String = ConditionBuff2.ToString();
			ConditionBuffTypeString = ConditionBuffType.ToString();
			ConditionStateEffectOperatorString = ConditionStateEffectOperator.ToString();
			ConditionStateEffectString = ConditionStateEffect.ToString();
			ConditionIgnoreBuffString = ConditionIgnoreBuff.ToString();
			ConditionIgnoreBuffTypeString = ConditionIgnoreBuffType.ToString();
			ConditionIgnoreStateEffectString = ConditionIgnoreStateEffect.ToString();
			ConditionMonsterGradesString = BeldeRen.StringEx.GetStringArray<MonsterGrades>(ConditionMonsterGrades);

			ApplyTargetString = ApplyTarget.ToString();
			FVNameString = ForceVelocityName.ToString();
			BuffsString = BeldeRen.StringEx.GetStringArray<BuffNames>(Buffs);
			HitmarkNameString = HitmarkName.ToString();
			DurationStateEffectString = DurationStateEffect.ToString();
			ApplyDamageOverTimeAtOnceString = ApplyDamageOverTimeAtOnce.ToString();
			ReleaseBuffsString = BeldeRen.StringEx.GetStringArray<BuffNames>(ReleaseBuffs);
			ReleaseBuffTypesString = BeldeRen.StringEx.GetStringArray<BuffTypes>(ReleaseBuffTypes);
			ReleaseStateEffectsString = BeldeRen.StringEx.GetStringArray<StateEffects>(ReleaseStateEffects);

			// After the string mirrors are written, each reward and cooldown entry refreshes
			// itself, in the same order that Validate later validates them: cooldowns, potions,
			// relics, then currencies.
			if (BeldeRen.DataValidator.IsValid(ReduceSkillCooldowns)) {
				for (int i = 0, count = ReduceSkillCooldowns.Length; i < count; ++i) {
					ReduceSkillCooldowns[i].Refresh();
				}
			}
			if (BeldeRen.DataValidator.IsValid(RewardPotions)) {
				for (int i = 0, count = RewardPotions.Length; i < count; ++i) {
					RewardPotions[i].Refresh();
				}
			}
			if (BeldeRen.DataValidator.IsValid(RewardRelics)) {
				for (int i = 0, count = RewardRelics.Length; i < count; ++i) {
					RewardRelics[i].Refresh();
				}
			}
			if (BeldeRen.DataValidator.IsValid(RewardCurrencies)) {
				for (int i = 0, count = RewardCurrencies.Length; i < count; ++i) {
					RewardCurrencies[i].Refresh();
				}
			}
			// Clearing the flag here means the next Validate performs the full string-to-enum
			// conversion instead of returning early.
			IsChangingAsset = false;
		}

		/// <summary>
		/// Only reports a configuration problem. Nothing is changed and nothing is returned, so
		/// loading continues even when the error is logged.
		/// </summary>
		public void OnLoadData() {
			// A TriggerCount of 0 counts as unset only when a trigger check type is chosen; a
			// negative count passes this check.
			if (TriggerCheckType != TriggerCheckerTypes.None) {
				if (TriggerCount == 0) {
					BeldeRen.Log.Error($"{Name}의 패시브 발동 횟수가 설정되지 않았습니다. 패시브 발동 검사 종류: {TriggerCheckType}");
				}
			}
		}

		// * : Clone
		public PassiveAssetData Clone() {
			// The string fields, IsChangingAsset, TriggerMessege, TriggerIgnoreDamgeTypes' string
			// form and a few others such as TriggerMonsterCount's text are not listed, so the
			// clone keeps their defaults.
			PassiveAssetData assetData = new PassiveAssetData {
				Name = Name,
				MaxLevel = MaxLevel,

				Trigger = Trigger,
				InitCheckTrigger = InitCheckTrigger,
				TriggerOwner = TriggerOwner,
				TriggerDamageTypes = TriggerDamageTypes,
				TriggerSkill = TriggerSkill,
				TriggerSkillCategory = TriggerSkillCategory,
				TriggerSkillCategories = TriggerSkillCategories,
				TriggerHitmarks = TriggerHitmarks,
				TriggerIgnoreHitmarks = TriggerIgnoreHitmarks,
				TriggerStats = TriggerStats,
				TriggerBuffs = TriggerBuffs,

				TriggerBuffType = TriggerBuffType,
				TriggerStateEffects = TriggerStateEffects,
				TriggerIgnoreBuffOnHit = TriggerIgnoreBuffOnHit,
				TriggerIgnoreStateEffectOnHit = TriggerIgnoreStateEffectOnHit,
				TriggerIgnoreDamgeTypes = TriggerIgnoreDamgeTypes,
				TriggerCount = TriggerCount,
				TriggerCountDontSave = TriggerCountDontSave,
				TriggerMaxStack = TriggerMaxStack,
				TriggerCheckType = TriggerCheckType,
				TriggerChance = TriggerChance,
				TriggerChanceByLevel = TriggerChanceByLevel,
				TriggerPercent = TriggerPercent,
				TriggerOperator = TriggerOperator,
				TriggerMonsterCountStateEffect = TriggerMonsterCountStateEffect,
				TriggerMonsterCount = TriggerMonsterCount,
				TriggerMonsterCountOperator = TriggerMonsterCountOperator,
				TriggerMonsterRange = TriggerMonsterRange,
				TriggerOperatorStats = TriggerOperatorStats,
				TriggerStatOperator = TriggerStatOperator,
				TriggerStatValue = TriggerStatValue,
				TriggerGrades = TriggerGrades,
				TriggerMapObjects = TriggerMapObjects,
				TriggerMapTypes = TriggerMapTypes,
				TriggerNPCs = TriggerNPCs,
				TriggerCurrencies = TriggerCurrencies,
				TriggerCheckPassiveRestTime = TriggerCheckPassiveRestTime,
				IsReleaseCheckSameBuffType = IsReleaseCheckSameBuffType,
				DifferentElementalStateEffectCount = DifferentElementalStateEffectCount,
				DifferentElementalStateEffectOperator = DifferentElementalStateEffectOperator,
				ConditionTarget = ConditionTarget,
				ConditionSkill = ConditionSkill,
				ConditionIgnoreSkills = ConditionIgnoreSkills,
				ConditionCategories = ConditionCategories,
				ConditionIgnoreCategories = ConditionIgnoreCategories,
				ConditionSkillCooldown = ConditionSkillCooldown,
				ConditionSkillCooldownCategories = ConditionSkillCooldownCategories,
				IsIgnoreConditionSkillCooldownCategories = IsIgnoreConditionSkillCooldownCategories,
				ConditionBuff = ConditionBuff,
				ConditionBuff2 = ConditionBuff2,
				ConditionBuffStack = ConditionBuffStack,
				ConditionBuffType = ConditionBuffType,
				ConditionStateEffectCount = ConditionStateEffectCount,
				ConditionStateEffectOperator = ConditionStateEffectOperator,
				ConditionStateEffect = ConditionStateEffect,
				ConditionIgnoreBuff = ConditionIgnoreBuff,
				ConditionIgnoreBuffType = ConditionIgnoreBuffType,
				ConditionIgnoreStateEffect = ConditionIgnoreStateEffect,
				ConditionVitalResource = ConditionVitalResource,
				ConditionVitalResourceOperator = ConditionVitalResourceOperator,
				ConditionVitalResourceValue = ConditionVitalResourceValue,
				ConditionVitalResourceRatio = ConditionVitalResourceRatio,
				ConditionMonsterGrades = ConditionMonsterGrades,
				ApplyTarget = ApplyTarget,
				ApplyDelayTime = ApplyDelayTime,
				ApplyDamageOverTimeAtOnce = ApplyDamageOverTimeAtOnce,
				ReleaseBuffs = ReleaseBuffs,
				ReleaseBuffTypes = ReleaseBuffTypes,
				ReleaseStateEffects = ReleaseStateEffects,
				ForceVelocityName = ForceVelocityName,
				RendomApplyBuffs = RendomApplyBuffs,
				Buffs = Buffs,
				HitmarkName = HitmarkName,
				SetPositionToAttackPosition = SetPositionToAttackPosition,
				DurationStateEffect = DurationStateEffect,
				AddDuration = AddDuration,
				AddMaxDuration = AddMaxDuration,
				ReduceSkillCooldowns = ReduceSkillCooldowns,
				RewardOperator = RewardOperator,
				RewardPotions = RewardPotions,
				RewardRelics = RewardRelics,
				RewardCurrencies = RewardCurrencies,
				RewardLevel = RewardLevel,
				RewardExperience = RewardExperience,

				// Int
				ApplyOneTime = ApplyOneTime,
				ApplyMaxCount = ApplyMaxCount,
				ResetTimeApplyMaxCount = ResetTimeApplyMaxCount,

				UseRemoveBuffStackSequentially = UseRemoveBuffStackSequentially,

				// Float
				RestTime = RestTime,
				RestTimeByLevel = RestTimeByLevel
			};

			// BuffAssetDatas is created only when Buffs passes IsValidArray. Otherwise the clone's
			// BuffAssetDatas stays null, while the clone still shares the Buffs array assigned
			// above.
			if (BeldeRen.DataValidator.IsValidArray(Buffs)) {
				assetData.BuffAssetDatas = new BuffAssetData[Buffs.Length];
				for (int i = 0, iCount = Buffs.Length; i < iCount; ++i) {
					// Entries line up by index with Buffs. For example, with Buffs = [a, b], slot
					// 0 holds FindBuffClone(a) and slot 1 holds FindBuffClone(b).
					assetData.BuffAssetDatas[i] = ScriptableDataManager.FindBuffClone(Buffs[i]);
				}
			}

			// Looked up for every clone, whatever HitmarkName holds, so the result depends
			// entirely on what FindHitmarkClone returns for that name.
			assetData.HitmarkAssetData = ScriptableDataManager.FindHitmarkClone(HitmarkName);

			// Array fields were assigned by reference in the initializer, so the clone and this
			// instance share those arrays: changing an element through one is seen by the other.
			// Only BuffAssetDatas is a newly created array.
			return assetData;
		}

		/// <summary>
		/// Sets TriggerMessege to fixed display text for the current Trigger. Validate is the only
		/// caller shown, and it calls this after Trigger has been converted from TriggerString.
		/// </summary>
		private void RefreshTriggerMassage() {
			// A Trigger value with no case here matches nothing, so TriggerMessege keeps its
			// earlier value, which is null on a freshly loaded instance.
			switch (Trigger) {
				case PassiveTriggers.Activate: {
						// Each case assigns one constant string and breaks, and none of them reads
						// any field other than Trigger.
						TriggerMessege = $"패시브를 활성화합니다";
						break;
					}
				case PassiveTriggers.AttackMonster: {
						TriggerMessege = $"몬스터를 공격합니다";
						break;
					}
				case PassiveTriggers.AttackMonsterCritical: {
						TriggerMessege = $"몬스터를 치명타로 공격합니다.";
						break;
					}
				case PassiveTriggers.AttackMonsterNonCritical: {
						TriggerMessege = $"몬스터를 치명타 없이 공격합니다.";
						break;
					}
				case PassiveTriggers.MonsterKill: {
						TriggerMessege = $"몬스터를 처치 합니다.";
						break;
					}
				case PassiveTriggers.CastSkill: {
						TriggerMessege = $"기술을 사용합니다";
						break;
					}
				case PassiveTriggers.RefreshCooldownSkill: {
						TriggerMessege = $"기술의 쿨다운이 갱신됩니다.";
						break;
					}
				case PassiveTriggers.ExecuteAttack: {
						TriggerMessege = $"공격을 실행합니다";
						break;
					}

				// Cases from here cover player-side events such as healing, life, resource and
				// stat changes, level up, map objects and stage moves.
				case PassiveTriggers.PlayerHealed: {
						TriggerMessege = $"플레이어가 회복합니다.";
						break;
					}
				case PassiveTriggers.PlayerChangeLife: {
						TriggerMessege = $"플레이어의 생명력이 변경됩니다";
						break;
					}
				case PassiveTriggers.PlayerChangeVitalResource: {
						TriggerMessege = $"플레이어의 자원이 변경됩니다.";
						break;
					}
				case PassiveTriggers.PlayerChangeStat: {
						TriggerMessege = $"플레이어의 능력치이 변경됩니다.";
						break;
					}
				case PassiveTriggers.RestoreMonsterVitalResource: {
						TriggerMessege = $"몬스터가 전투 자원을 회복합니다.";
						break;
					}
				case PassiveTriggers.PlayerLevelUp: {
						TriggerMessege = $"플레이어가 레벨업을 합니다.";
						break;
					}
				case PassiveTriggers.PlayerOperateMapObject: {
						TriggerMessege = $"플레이어가 오브젝트를 작동합니다";
						break;
					}
				case PassiveTriggers.PlayerMoveToStage: {
						TriggerMessege = $"플레이어가 스테이지를 이동합니다.";
						break;
					}
				// Damage cases distinguish the player being hit, the player taking a critical hit,
				// and a monster being hit, each with its own message.
				case PassiveTriggers.PlayerDamaged: {
						TriggerMessege = $"플레이어가 피격됩니다.";
						break;
					}
				case PassiveTriggers.PlayerDamagedCritical: {
						TriggerMessege = $"치명타로 피격됩니다.";
						break;
					}
				case PassiveTriggers.MonsterDamaged: {
						TriggerMessege = $"몬스터가 피격됩니다.";
						break;
					}
				case PassiveTriggers.DestroyRelic: {
						TriggerMessege = $"아이템을 파괴합니다.";
						break;
					}
				// Buff and state-effect cases are split by target (player or monster) and by
				// action (add, remove, add a stack, or apply a buff's attack).
				case PassiveTriggers.AddBuffToPlayer: {
						TriggerMessege = $"플레이어에게 버프를 추가합니다";
						break;
					}
				case PassiveTriggers.RemoveBuffToPlayer: {
						TriggerMessege = $"플레이어에게 버프를 삭제합니다";
						break;
					}
				case PassiveTriggers.RemoveStateEffectToPlayer: {
						TriggerMessege = $"플레이어에게 상태이상을 삭제합니다";
						break;
					}
				case PassiveTriggers.AddBuffToMonster: {
						TriggerMessege = $"몬스터에게 버프를 추가합니다";
						break;
					}
				case PassiveTriggers.RemoveBuffToMonster: {
						TriggerMessege = $"몬스터에게 버프를 삭제합니다";
						break;
					}
				case PassiveTriggers.AddBuffStackToPlayer: {
						TriggerMessege = $"플레이어의 버프 스택이 올라갑니다.";
						break;
					}
				case PassiveTriggers.AddBuffStackToMonster: {
						TriggerMessege = $"몬스터의 버프 스택이 올라갑니다.";
						break;
					}
				case PassiveTriggers.ApplyBuffAttackToMonster: {
						TriggerMessege = $"몬스터의 버프에서 공격을 적용합니다.";
						break;
					}
				// The remaining cases cover potions, food, rerolls, discarding, destroying or
				// picking up relics, and spending currency.
				case PassiveTriggers.UsePotion: {
						TriggerMessege = $"포션을 사용합니다";
						break;
					}
				case PassiveTriggers.TakePotion: {
						TriggerMessege = $"포션을 획득합니다.";
						break;
					}
				case PassiveTriggers.EatFood: {
						TriggerMessege = $"요리를 먹습니다.";
						break;
					}
				case PassiveTriggers.RerollBuyItem: {
						TriggerMessege = $"아이템을 리롤합니다.";
						break;
					}
				case PassiveTriggers.ThrowRelic: {
						TriggerMessege = $"아이템을 버립니다";
						break;
					}
				case PassiveTriggers.TakeRelicOperate: {
						TriggerMessege = $"상호작용을 통해 유물을 획득합니다.";
						break;
					}
				// Last case in the switch, and there is no default branch after it, so any other
				// trigger leaves TriggerMessege as it was.
				case PassiveTriggers.UseCurrency: {
						TriggerMessege = $"재화를 소모합니다.";
						break;
					}
			}
		}
		#endregion IData

		#endregion Get Set

		// * : Constructor
		#region Constructor
		public PassiveAssetData() {
		}
		#endregion Constructor
	}
}
