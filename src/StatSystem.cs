/*
 * Keeps a character's stats as modifier lists keyed by stat name and turns each change into
 * updates of derived stats, vitals, animation, movement, skills and profile counters. The Add,
 * Replace and Remove overloads store or drop StatModifier entries in _stats and then call OnAdd or
 * OnRemove. Those fire the OnRefresh listeners with the signed change and then dispatch on the
 * stat name. Primary attributes trigger Replace calls that rewrite their ...ByMainAttribute stats
 * with this component as source, so one change can cascade back through OnAdd. For the player, a
 * global event follows at the end of the frame, and the getters combine stored values or data
 * defaults into attack speed, attack power, armor and armor damage reduction.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
	/// <summary>
	/// Owner must be set, normally by AutoGetComponents, before any add, remove, refresh or log
	/// call, since those paths read it without a null check.
	/// </summary>
	public class StatSystem : XBehaviour
	{
		/// <summary>
		/// The character these stats belong to; its vitals, animator, movement and skill components
		/// receive the refreshes triggered here.
		/// </summary>
		public TSCharacter Owner;

		/// <summary>
		/// One CharacterStat per stat name. RemoveModifier drops an entry once its modifier count
		/// reaches zero, after which FindValue falls back to the data default. Replace clears
		/// modifiers without taking the entry out of the dictionary.
		/// </summary>
		private readonly Dictionary<StatNames, CharacterStat> _stats = new();
		/// <summary>
		/// Listeners get the stat name and the signed change: the modifier value on add, the
		/// negated value on removal, and 1 for a Once stat.
		/// </summary>
		private readonly UnityEvent<StatNames, float> OnRefresh = new(); // 이벤트가 호출되는 시점에 이벤트에 등록된 모든 함수들이 호출 됨.

		/// <summary>
		/// Shared scratch buffer for the multiplier log lines; each multiplier method clears it
		/// before building its own line, so the two must not interleave.
		/// </summary>
		private readonly StringBuilder _stringBuilder = new();

		/// <summary>
		/// Both properties query GameApp on every access instead of holding a reference, so they
		/// follow whichever profile and character are currently selected.
		/// </summary>
		protected Data.Game.VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }
		public Data.VCharacter CharacterInfo { get { return GameApp.GetSelectedCharacter(); } }

		public override void AutoGetComponents()
		{
			// Owner is found through FindFirstParentComponent; every stat handler and log line
			// below depends on it.
			Owner = FindFirstParentComponent<TSCharacter>(this);
		}

		public override void AutoNaming()
		{
		}

		public bool ContainsKey(StatNames statName)
		{
			return _stats.ContainsKey(statName);
		}

		/// <summary>
		/// Entry point for a raw value. None, NaN and zero are ignored without effect, the stat's
		/// data chooses the modifier type, and storage is passed to the StatData overload. A stat
		/// whose Mod is Once is never stored; it only fires OnAdd with 1.0 so handlers and
		/// listeners can react for that moment.
		/// </summary>
		public void Add(StatNames statName, float statValue, Component source = null)
		{
			if (statName == StatNames.None)
			{
				return;
			}

			if (statValue.IsNaN())
			{
				return;
			}

			if (statValue.IsZero())
			{
				return;
			}

			// A fresh copy of the stat definition is fetched on each call; an invalid one logs an
			// error and nothing is added or fired.
			Data.StatData statData = Data.JsonDataManager.FindStatDataClone(statName);
			if (statData.IsValid())
			{
				if (statData.Mod == StatModType.Once)
				{
					// 짧은 시간동안에만 작동하는 능력치
					// 만약 몬스터가 할퀴기당 10%의 생명력을 빼앗는다면?
					// 할퀴기 애니메이션동안에만 작동하는 능력치로 정의
					OnAdd(statName, 1.0f);
					return;
				}

				// The source is kept on the modifier so Remove(statName, source) can later find
				// and drop exactly these entries; the default null records no source.
				StatModifier statModifier = new StatModifier(statValue, statData.Mod, source);
				Add(statData, statModifier);
			}
			else
			{
				Log.Error("능력치 데이터가 올바르지 않아 능력치(" + statName.ToLogString() + ")를 추가할 수 없습니다.");
			}
		}

		/// <summary>
		/// Stores the modifier under statData.Name, creating the CharacterStat with the data's
		/// DefaultValue as base on first use, then runs OnAdd with the modifier's value and queues
		/// the player event. Because OnAdd may call Replace on derived stats, one call here can
		/// write several more entries before it returns.
		/// </summary>
		public void Add(Data.StatData statData, StatModifier modifier)
		{
			if (statData.IsInvalid())
			{
				Log.Error("능력치 데이터가 올바르지 않아 능력치를 추가할 수 없습니다.");
				return;
			}

			if (_stats.ContainsKey(statData.Name) == false)
			{
				CharacterStat characterStat = new()
				{
					Name = statData.Name,
					BaseValue = statData.DefaultValue
				};
				characterStat.AddModifier(modifier);

				_stats.Add(characterStat.Name, characterStat);
			}
			else
			{
				_stats[statData.Name].AddModifier(modifier);
			}

			// OnAdd runs after the modifier is stored so that FindValue and FindMainAttribute
			// inside the handlers already see the new total.
			OnAdd(statData.Name, modifier.Value);
			// Queued rather than sent at once; each call starts its own coroutine, so several adds
			// in one frame each send one event after the frame ends.
			StartXCoroutine(SendAddStatGlobalEvent(statData.Name));

			LogInfo("{0}, 능력치를 추가합니다. {1}, Total: {2}", statData.Name.ToLogString(), modifier.GetValueString(), _stats[statData.Name].ValueString);
		}

		/// <summary>
		/// For any owner that is not the player the coroutine ends at once without sending
		/// anything.
		/// </summary>
		private IEnumerator SendAddStatGlobalEvent(StatNames statName)
		{
			if (Owner.IsPlayer)
			{
				// [내 캐릭터] 내 캐릭터의 능력치 변경, 추가 이벤트
				yield return new WaitForEndOfFrame();
				GlobalEvent<StatNames>.Send(GlobalEventType.PLAYER_CHARACTER_ADD_STAT, statName);
			}
		}

		/// <summary>
		/// Finds the modifier on this stat whose value matches the option's value and removes it
		/// through the StatModifier overload; a stat without an entry is left alone.
		/// </summary>
		public void Remove(StatNames statName, ItemOption option)
		{
			if (ContainsKey(statName))
			{
				StatModifier modifier = _stats[statName].GetStatModifier(option.Value);
				Remove(statName, modifier);
			}
		}

		public void Remove(StatNames statName, float statValue)
		{
			if (ContainsKey(statName))
			{
				StatModifier modifier = _stats[statName].GetStatModifier(statValue);
				// The StatModifier overload ignores a null modifier and raises OnRemove and the
				// global event, so derived stats and listeners are refreshed.
				Remove(statName, modifier);
			}
		}

		/// <summary>
		/// 특정 소스에 의해 추가된 능력치를 삭제합니다.
		/// </summary>
		public void Remove(StatNames statName, Component source)
		{
			if (ContainsKey(statName))
			{
				// Every modifier from this source is removed, but OnRemove and the event run once
				// with their summed value; for two modifiers of 5 and 3 the listeners receive -8.
				List<StatModifier> modifiers = _stats[statName].GetModifiers(source);

				if (modifiers.IsValid())
				{
					// Accumulated so derived stats and listeners are refreshed once for the whole
					// batch instead of once per modifier.
					float removeStatValue = 0.0f;

					for (int i = 0; i < modifiers.Count; i++)
					{
						removeStatValue += modifiers[i].Value;

						RemoveModifier(statName, modifiers[i]);
					}

					OnRemove(statName, removeStatValue);
					StartXCoroutine(SendRemoveStatGlobalEvent(statName));
				}
			}
		}

		/// <summary>
		/// Removes one known modifier, then runs OnRemove with its value and queues the player
		/// removal event; a stat with no entry is skipped without any event.
		/// </summary>
		public void Remove(StatNames statName, StatModifier statModifier)
		{
			if (statModifier == null)
			{
				return;
			}

			if (ContainsKey(statName))
			{
				RemoveModifier(statName, statModifier);

				OnRemove(statName, statModifier.Value);
				StartXCoroutine(SendRemoveStatGlobalEvent(statName));
			}
		}

		/// <summary>
		/// Drops the modifier and, when none are left, the whole stat entry, so later lookups fall
		/// back to the data default. The log shows the remaining total, or 0 once the entry is
		/// gone.
		/// </summary>
		private void RemoveModifier(StatNames statName, StatModifier statModifier)
		{
			_stats[statName].RemoveModifier(statModifier);

			if (_stats[statName].ModifierCount == 0)
			{
				_stats.Remove(statName);
			}

			if (_stats.ContainsKey(statName))
			{
				LogInfo("{0}, 능력치를 삭제합니다. {1}, Total: {2}", statName.ToLogString(), statModifier.Value.ToErrorString(), _stats[statName].ValueString);
			}
			else
			{
				LogInfo("{0}, 능력치를 삭제합니다. {1}, Total: 0", statName.ToLogString(), statModifier.Value.ToErrorString());
			}
		}

		/// <summary>
		/// Mirror of SendAddStatGlobalEvent that sends the removal event type for the player only.
		/// </summary>
		private IEnumerator SendRemoveStatGlobalEvent(StatNames statName)
		{
			if (Owner.IsPlayer)
			{
				// [내 캐릭터] 내 캐릭터의 능력치 변경, 삭제 이벤트
				yield return new WaitForEndOfFrame();
				GlobalEvent<StatNames>.Send(GlobalEventType.PLAYER_CHARACTER_REMOVE_STAT, statName);
			}
		}

		/// <summary>
		/// Sets a stat to a single new modifier. Existing modifiers are cleared before the NaN,
		/// zero and data checks, so a zero or NaN value leaves the stat with no modifiers and fires
		/// no OnAdd. The attribute handlers call this with this component as source to rewrite
		/// derived stats. Unlike Add, invalid data returns without logging an error.
		/// </summary>
		public void Replace(StatNames statName, float statValue, Component source = null)
		{
			if (statName == StatNames.None)
			{
				return;
			}

			// 과거 값 초기화
			if (_stats.ContainsKey(statName))
			{
				_stats[statName].ClearModifiers();
			}

			if (statValue.IsNaN())
			{
				return;
			}

			if (statValue.IsZero())
			{
				return;
			}

			Data.StatData statData = Data.JsonDataManager.FindStatDataClone(statName);
			if (statData.IsInvalid())
			{
				return;
			}

			// As in Add, a Once stat is not stored; since the old modifiers were cleared above,
			// the stat is left without any.
			if (statData.Mod == StatModType.Once)
			{
				// 짧은 시간동안에만 작동하는 능력치
				// 만약 몬스터가 할퀴기당 10%의 생명력을 빼앗는다면?
				// 할퀴기 애니메이션동안에만 작동하는 능력치로 정의
				OnAdd(statName, 1.0f);
				return;
			}

			StatModifier statModifier = new StatModifier(statValue, statData.Mod, source);

			// 새로운 값으로 대체
			if (_stats.ContainsKey(statData.Name) == false)
			{
				CharacterStat characterStat = new()
				{
					Name = statData.Name,
					BaseValue = statData.DefaultValue
				};
				characterStat.AddModifier(statModifier);

				_stats.Add(characterStat.Name, characterStat);
			}
			else
			{
				_stats[statData.Name].AddModifier(statModifier);
			}

			// None of the ...ByMainAttribute names written by the attribute handlers has a case in
			// OnAdd's switch, so for them this reaches only the OnRefresh listeners and the
			// cascade stops here.
			OnAdd(statData.Name, statModifier.Value);
			StartXCoroutine(SendAddStatGlobalEvent(statData.Name));

			LogInfo("능력치({0})의 값({1})을 대체합니다.", statName.ToLogString(), statModifier.GetValueString());
		}

		// 능력치 추가시 처리
		public void OnAdd(StatNames statName, float addStatValue)
		{
			CallRefreshEvents(statName, addStatValue);

			switch (statName)
			{
				case StatNames.Strength:
				case StatNames.StrengthRate:
					// Both the base attribute and its rate feed the product that FindMainAttribute
					// returns, so a change to either recomputes the derived stats.
					UpdateStatsForStrength(statName, addStatValue);
					break;

				case StatNames.Dexterity:
				case StatNames.DexterityRate:
					UpdateStatsForDexterity(statName, addStatValue);
					break;

				case StatNames.Intelligence:
				case StatNames.IntelligenceRate:
					UpdateStatsForIntelligence(statName, addStatValue);
					break;

				case StatNames.Vitality:
				case StatNames.VitalityRate:
					UpdateStatsForVitality(statName, addStatValue);
					break;

				case StatNames.AllStats:
					// Adds the same value to all four attributes with this component as source;
					// each of those adds runs its own attribute case, so one AllStats grant
					// rewrites every attribute's derived stats.
					AddAllStats(addStatValue);
					break;

				case StatNames.Life:
				case StatNames.LifeRate:
				case StatNames.LifeAmplification:
					RefreshLife();
					break;

				case StatNames.Barrier:
				case StatNames.BarrierRate:
				case StatNames.BarrierRateBaseOnMaxLife:
					RefreshBarrier();
					break;

				case StatNames.Resource:
				case StatNames.ResourceRate:
					RefreshResource();
					break;

				case StatNames.WeaponSpeed:
				case StatNames.AttackSpeedRate:
					RefreshAttackSpeed();
					break;

				case StatNames.MoveSpeedRate:
					RefreshMoveSpeed();
					break;

				case StatNames.SurroundingLightningStrike:
					// The animator float receives the stat's current total, not the change, which
					// is why the add and remove paths share this line.
					Owner.Animator.UpdateAnimatorFloatIfExists("LightningStrike", FindValue(statName));
					break;

				case StatNames.AddAllSkillLevel:
					Owner.Skill.RefreshLevelOfAllSkills();
					break;

				case StatNames.AddAssignSkillLevel:
					Owner.Skill.RefreshLevelOfAssignedSkills();
					break;
				case StatNames.AddAwardedSkillLevel:
					Owner.Skill.RefreshLevelOfAwardedSkills();
					break;

				case StatNames.AddAwardPoint:
					// Grants item skill points from the change converted by ToInt; OnRemove has no
					// case for this stat, so removal leaves the points in place.
					CharacterInfo.Skill.AddRemainingPoint(UISkillPointTypes.Item, addStatValue.ToInt());
					break;

				case StatNames.AddPotionCount:
					// Rounded to the nearest int, so a change of 2.4 adds 2 potions.
					ProfileInfo.Potion.AddPotion1Count(Mathf.RoundToInt(addStatValue));
					break;

				case StatNames.FillUpPotionCount:
					// Ignores the value and refills the potion count.
					ProfileInfo.Potion.FillUpPotion1();
					break;

				case StatNames.MaxPotionCount:
					ProfileInfo.Potion.AddPotionMaxCount(Mathf.RoundToInt(addStatValue));
					break;

				// No side effect for these names; only the OnRefresh listeners see their changes.
				case StatNames.IncreasedExperienceGainRate:
				case StatNames.ManaToLifeConversion:
				case StatNames.CannotBeFrozen:
					break;
			}
		}

		/// <summary>
		/// Counterpart of OnAdd for a removal of removeStatValue, given as a positive amount;
		/// listeners receive it negated, so removing a modifier of 5 sends -5. The attribute
		/// handlers get the positive amount but use it only for logging, since they recompute from
		/// current totals.
		/// </summary>
		private void OnRemove(StatNames statName, float removeStatValue)
		{
			CallRefreshEvents(statName, removeStatValue * -1.0f);

			switch (statName)
			{
				case StatNames.Strength:
				case StatNames.StrengthRate:
					UpdateStatsForStrength(statName, removeStatValue);
					break;

				case StatNames.Dexterity:
				case StatNames.DexterityRate:
					UpdateStatsForDexterity(statName, removeStatValue);
					break;

				case StatNames.Intelligence:
				case StatNames.IntelligenceRate:
					UpdateStatsForIntelligence(statName, removeStatValue);
					break;

				case StatNames.Vitality:
				case StatNames.VitalityRate:
					UpdateStatsForVitality(statName, removeStatValue);
					break;

				case StatNames.AllStats:
					// Each removal targets one modifier added by this component with a matching
					// value and raises OnRemove, so the per-attribute derived stats are recomputed.
					RemoveAllStats(removeStatValue);
					break;

				case StatNames.Life:
				case StatNames.LifeRate:
				case StatNames.LifeAmplification:
					RefreshLife();
					break;

				case StatNames.Barrier:
				case StatNames.BarrierRate:
				case StatNames.BarrierRateBaseOnMaxLife:
					RefreshBarrier();
					break;

				case StatNames.Resource:
				case StatNames.ResourceRate:
					RefreshResource();
					break;

				case StatNames.WeaponSpeed:
				case StatNames.AttackSpeedRate:
					RefreshAttackSpeed();
					break;

				case StatNames.MoveSpeedRate:
					RefreshMoveSpeed();
					break;

				case StatNames.SurroundingLightningStrike:
					Owner.Animator.UpdateAnimatorFloatIfExists("LightningStrike", FindValue(statName));
					break;

				case StatNames.AddAllSkillLevel:
					Owner.Skill.RefreshLevelOfAllSkills();
					break;

				case StatNames.AddAssignSkillLevel:
					Owner.Skill.RefreshLevelOfAssignedSkills();
					break;
				case StatNames.AddAwardedSkillLevel:
					Owner.Skill.RefreshLevelOfAwardedSkills();
					break;

				// The only profile counter undone on removal; the rounded value is taken back from
				// the maximum potion count.
				case StatNames.MaxPotionCount:
					ProfileInfo.Potion.RemovePotionMaxCount(Mathf.RoundToInt(removeStatValue));
					break;
			}
		}

		// 힘 능력치의 변경 값 적용에 따라 다른 능력치들 변경 적용
		private void UpdateStatsForStrength(StatNames statName, float addStatValue)
		{
			// Recomputes the strength-driven stats from the current total, so addStatValue appears
			// only in the log. With Strength 20, StrengthRate 1.5 and ArmorBySTR 2,
			// ArmorByMainAttribute becomes 30 * 2 = 60.
			LogInfo("능력치({0})의 변경 값({1}) 적용에 따라 다른 능력치를 추가합니다.", statName.ToLogString(), addStatValue.GetValueString());

			float totalStrength = FindMainAttribute(statName);
			Replace(StatNames.PhysicalAttackWithMeleeWeaponByMainAttribute, totalStrength * FindValue(StatNames.PhysicalAttackWithMeleeWeaponBySTR), this);
			Replace(StatNames.ArmorByMainAttribute, totalStrength * FindValue(StatNames.ArmorBySTR), this);
		}

		// 민첩성 능력치의 변경 값 적용에 따라 다른 능력치들 변경 적용
		private void UpdateStatsForDexterity(StatNames statName, float addStatValue)
		{
			LogInfo("능력치({0})의 변경 값({1}) 적용에 따라 다른 능력치를 추가합니다.", statName.ToLogString(), addStatValue.GetValueString());

			// Three stats follow dexterity; each Replace clears its old value first, so repeated
			// calls overwrite instead of stacking.
			float totalDexterity = FindMainAttribute(statName);
			Replace(StatNames.DodgeChanceByMainAttribute, totalDexterity * FindValue(StatNames.DodgeChanceByDEX), this);
			Replace(StatNames.CriticalChanceRateByMainAttribute, totalDexterity * FindValue(StatNames.CriticalChanceRateByDEX), this);
			Replace(StatNames.PhysicalAttackWithRangedWeaponByMainAttribute, totalDexterity * FindValue(StatNames.PhysicalAttackWithRangedWeaponByDEX), this);
		}

		// 지능 능력치의 변경 값 적용에 따라 다른 능력치들 변경 적용
		private void UpdateStatsForIntelligence(StatNames statName, float addStatValue)
		{
			LogInfo("능력치({0})의 변경 값({1}) 적용에 따라 다른 능력치를 추가합니다.", statName.ToLogString(), addStatValue.GetValueString());

			// Magic attack and all-resistance bonuses are rewritten as total intelligence times
			// their per-point factors.
			float totalIntelligence = FindMainAttribute(statName);
			Replace(StatNames.MagicalAttackByMainAttribute, totalIntelligence * FindValue(StatNames.MagicalAttackWithByINT), this);
			Replace(StatNames.AllResistanceRateByMainAttribute, totalIntelligence * FindValue(StatNames.AllResistanceRateByINT), this);
		}

		// 체력 능력치의 변경 값 적용에 따라 다른 능력치들 변경 적용
		private void UpdateStatsForVitality(StatNames statName, float addStatValue)
		{
			LogInfo("능력치({0})의 변경 값({1}) 적용에 따라 다른 능력치를 추가합니다.", statName.ToLogString(), addStatValue.GetValueString());

			float totalVitality = FindMainAttribute(statName);
			Replace(StatNames.LifeByMainAttribute, totalVitality * FindValue(StatNames.LifeByVIT), this);

			// Vitality reaches life only through LifeByMainAttribute, so max life and the gauge
			// are refreshed here; an owner without a Life vital skips this.
			if (Owner.MyVital.Life != null)
			{
				Owner.MyVital.Life.RefreshMaxValue();
				Owner.MyVital.RefreshLifeGauge();
			}
		}

		private void AddAllStats(float addStatValue)
		{
			Add(StatNames.Strength, addStatValue, this);
			Add(StatNames.Dexterity, addStatValue, this);
			Add(StatNames.Intelligence, addStatValue, this);
			Add(StatNames.Vitality, addStatValue, this);
		}

		/// <summary>
		/// Matches only modifiers this component added in AddAllStats, so attribute points from
		/// other sources stay untouched.
		/// </summary>
		private void RemoveAllStats(float removeStatValue)
		{
			RemoveOwnStat(StatNames.Strength, removeStatValue);
			RemoveOwnStat(StatNames.Dexterity, removeStatValue);
			RemoveOwnStat(StatNames.Intelligence, removeStatValue);
			RemoveOwnStat(StatNames.Vitality, removeStatValue);
		}

		/// <summary>
		/// Removes the first modifier from this component whose value matches removeStatValue and
		/// stops. After two AllStats grants of 5, each removal takes out one of the two 5s on each
		/// attribute.
		/// </summary>
		private void RemoveOwnStat(StatNames statName, float removeStatValue)
		{
			if (ContainsKey(statName) == false)
			{
				return;
			}

			List<StatModifier> modifiers = _stats[statName].GetModifiers(this);
			if (modifiers.IsValid())
			{
				for (int i = 0; i < modifiers.Count; i++)
				{
					// Mathf.Approximately compares with a small tolerance, so a stored value that
					// differs only by float rounding still matches.
					if (Mathf.Approximately(modifiers[i].Value, removeStatValue))
					{
						Remove(statName, modifiers[i]);
						return;
					}
				}
			}
		}

		private void RefreshLife()
		{
			// Vitals may be missing on some characters; the null checks here and in the barrier
			// and resource refreshes let those skip the max-value and gauge updates.
			if (Owner.MyVital.Life != null)
			{
				Owner.MyVital.Life.RefreshMaxValue();
				Owner.MyVital.RefreshLifeGauge();
			}
		}


		private void RefreshBarrier()
		{
			if (Owner.MyVital.Barrier != null)
			{
				Owner.MyVital.Barrier.RefreshMaxValue();
				Owner.MyVital.RefreshBarrierGauge();
			}
		}

		private void RefreshResource()
		{
			if (Owner.MyVital.SkillResource != null)
			{
				Owner.MyVital.SkillResource.RefreshMaxValue();
				Owner.MyVital.RefreshResourceGauge();
			}
		}

		// 현재 적용된 모든 능력치를 강제로 제거
		public void Clear()
		{
			// Empties _stats without calling OnRemove or the refresh events, so derived stats,
			// vitals and listeners are not updated; afterwards every FindValue returns the data
			// default.
			LogInfo("모든 능력치를 초기화합니다.");

			_stats.Clear();
		}

		public void OnLevelUp()
		{
			// --------------------------------------------------------------- 능력치, 스킬 레벨업에 따른 증가 능력치 처리
			Data.CharacterData characterData = Data.JsonDataManager.FindCharacterDataClone(Owner.Name);
			// Stats and GrowStatValues are read as parallel arrays by index. Each non-None stat
			// with a non-zero growth value is added with no source, and since Add appends a new
			// modifier every time, growth stacks across level-ups.
			for (int i = 0; i < characterData.Stats.Length; ++i)
			{
				if (characterData.Stats[i] != StatNames.None)
				{
					if (characterData.GrowStatValues[i].IsZero() == false)
					{
						Add(characterData.Stats[i], characterData.GrowStatValues[i]);
					}
				}
			}
		}

		public void RegisterRefreshEvent(UnityAction<StatNames, float> action)
		{
			// UnityEvent removes listeners by delegate, so UnregisterRefreshEvent needs the same
			// delegate that was registered here.
			OnRefresh.AddListener(action);

			LogInfo($"능력치 갱신 이벤트를 등록합니다. {action.Method.Name}, {action.Target}");
		}

		public void UnregisterRefreshEvent(UnityAction<StatNames, float> action)
		{
			OnRefresh.RemoveListener(action);

			LogInfo($"능력치 갱신 이벤트를 등록해제합니다. {action.Method.Name}, {action.Target}");
		}

		// 능력치가 추가되거나 삭제될 때, 변경된 값(statValue)으로 OnRefresh 이벤트를 호출합니다.
		private void CallRefreshEvents(StatNames statName, float statValue)
		{
			OnRefresh.Invoke(statName, statValue);
		}

		#region Refresh Stat

		private void RefreshAttackSpeed()
		{
			// Only WeaponSpeed and AttackSpeedRate changes reach this refresh, and the animator
			// receives the full FindAttackSpeed result.
			float animationSpeed = FindAttackSpeed();
			LogInfo($"캐릭터의 공격속도를 설정합니다. {animationSpeed.GetPercentString()}");

			// 애니메이션(공격, 점프, 낙하, 스킬 등) 속도 설정
			if (Owner.CharacterAnimator != null)
			{
				Owner.CharacterAnimator.SetAttackSpeed(animationSpeed);
			}
		}

		private void RefreshMoveSpeed()
		{
			// Negative totals are clamped to 0. HorizontalMovement takes precedence over Fly, so
			// only one of them receives the multiplier, while the animator always gets it if
			// present.
			float moveSpeed = Mathf.Max(0.0f, FindValue(StatNames.MoveSpeedRate));

			LogInfo($"캐릭터의 이동속도를 설정합니다. {moveSpeed.GetPercentString()}");

			// 이동 속도 설정
			if (Owner.HorizontalMovement != null)
			{
				Owner.HorizontalMovement.SetMovementSpeedMultiplier(moveSpeed);
			}
			else if (Owner.Fly != null)
			{
				Owner.Fly.SetMovementSpeedMultiplier(moveSpeed);
			}

			// 애니메이션 (이동) 속도 설정
			if (Owner.CharacterAnimator != null)
			{
				Owner.CharacterAnimator.SetMoveSpeed(moveSpeed);
			}
		}
		#endregion Refresh Stat

		#region Getter

		/// <summary>
		/// Percent stats keep two decimals and other stats round to whole numbers.
		/// System.Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		public float RemoveDecimalValue(StatNames statName, float value)
		{
			float statValue = value;

			if (StatEnumChecker.IsPercent(statName) == true)
			{
				return (float)System.Math.Round(statValue, 2);
			}

			return (float)System.Math.Round(statValue, 0);
		}

		//-----------------------------------------------------------------------------
		// FindValue
		//-----------------------------------------------------------------------------
		public float FindValue(StatNames statName)
		{
			// Resolution order is the stored stat's Value, then the data's DefaultValue, then 0
			// for None or invalid data.
			if (statName != StatNames.None)
			{
				if (ContainsKey(statName) == true)
				{
					return _stats[statName].Value;
				}

				Data.StatData statData = Data.JsonDataManager.FindStatDataClone(statName);
				if (DataValidator.IsValid(statData))
				{
					return statData.DefaultValue;
				}
			}

			return 0.0f;
		}

		public int FindValueToInt(StatNames statName)
		{
			// Rounds the resolved total, so 3.6 becomes 4.
			return Mathf.RoundToInt(FindValue(statName));
		}

		//-----------------------------------------------------------------------------
		// FindCalculateValue
		//-----------------------------------------------------------------------------

		/// <summary>
		/// 능력치 각각의 계산 값을 반환합니다.
		/// 클라이언트에서만 공식에 의해 능력치 계산해야 하는 경우 사용합니다.
		/// </summary>
		public float FindCalculateValue(StatNames statName)
		{
			// Combines stored stats with their ...ByMainAttribute parts when read. A stored
			// CriticalChanceRate of 0.05 plus 0.03 from dexterity returns 0.08. Life multiplies
			// base, rate and amplification, so 500 * 1.2 * 1.0 gives 600. Names without a case
			// fall back to FindValue.
			switch (statName)
			{
				case StatNames.Strength:
				case StatNames.Dexterity:
				case StatNames.Intelligence:
				case StatNames.Vitality:
				case StatNames.StrengthRate:
				case StatNames.DexterityRate:
				case StatNames.IntelligenceRate:
				case StatNames.VitalityRate:
					return FindMainAttribute(statName);

				case StatNames.Armor:
					return CalculateTotalArmor();

				case StatNames.CriticalChanceRate:
					return FindValue(StatNames.CriticalChanceRate) + FindValue(StatNames.CriticalChanceRateByMainAttribute);

				case StatNames.DodgeChance:
					return FindValue(StatNames.DodgeChance) + FindValue(StatNames.DodgeChanceByMainAttribute);

				case StatNames.PhysicalAttack:
					return CalculateTotalPhysicalAttack();

				case StatNames.MagicAttack:
					return CalculateTotalMagicAttack();

				case StatNames.AllResistanceRate:
					return FindValue(StatNames.AllResistanceRate) + FindValue(StatNames.AllResistanceRateByMainAttribute);

				case StatNames.Life:
					return FindValue(StatNames.Life) * FindValue(StatNames.LifeRate) * FindValue(StatNames.LifeAmplification);

				default:
					return FindValue(statName);
			}
		}

		//-----------------------------------------------------------------------------
		// 공격력의 능력치 종류 변경
		//-----------------------------------------------------------------------------
		public void ConvertStatName(ref StatNames statName)
		{
			// Only MainAttackRate is rewritten, and the result can be None when neither attack
			// values nor attributes decide.
			if (statName == StatNames.MainAttackRate)
			{
				statName = FindMainAttackRateStat();
			}
		}

		/// <summary>
		/// 주 공격력 배율의 능력치 종류를 반환합니다.
		/// </summary>
		public StatNames FindMainAttackRateStat()
		{
			// Uses stored values, not the calculated totals. The higher attack picks the rate; on
			// a tie strength is compared with intelligence, and a second tie gives None. Physical
			// 50, magic 50, strength 10 and intelligence 30 give MagicAttackRate.
			float physicalAttack = FindValue(StatNames.PhysicalAttack);
			float magicalAttack = FindValue(StatNames.MagicAttack);

			if (physicalAttack > magicalAttack)
			{
				return StatNames.PhysicalAttackRate;
			}

			if (magicalAttack > physicalAttack)
			{
				return StatNames.MagicAttackRate;
			}

			float strength = FindValue(StatNames.Strength);
			float intelligence = FindValue(StatNames.Intelligence);

			if (strength > intelligence)
			{
				return StatNames.PhysicalAttackRate;
			}

			if (strength < intelligence)
			{
				return StatNames.MagicAttackRate;
			}

			return StatNames.None;
		}

		//-----------------------------------------------------------------------------
		// 공격 속도 능력치
		//-----------------------------------------------------------------------------
		private float FindWeaponSpeed()
		{
			// Counts equipped items whose data grants a non-zero WeaponSpeed. With more than one,
			// the WeaponSpeed total is divided by that count, so a total of 2.2 across two such
			// items gives 1.1. With zero or one, the total is returned unchanged.
			int duplicateCount = 0;
			Data.VItem[] equipedItems = ProfileInfo.Inventory.FindEquipedItems();
			if (equipedItems.IsValid())
			{
				Data.ItemData itemData;
				for (int i = 0; i < equipedItems.Length; ++i)
				{
					itemData = Data.JsonDataManager.FindItemDataClone(equipedItems[i].Name);
					if (itemData.TypeByStat == StatNames.WeaponSpeed && !itemData.TypebyStatValue.IsZero())
					{
						++duplicateCount;
					}
				}
			}

			var number = FindValue(StatNames.WeaponSpeed);

			if (duplicateCount > 1)
			{
				// The count is at least 2 on this branch, so the divisor is never zero.
				var adjustValue = number.SafeDivide(duplicateCount, 0);
				LogProgress("무기 공격 속도를 계산합니다. 장착한 아이템 수:{0}, 무기 공격 속도:{1}, 최종 무기 공격 속도: {2}",
					duplicateCount,
					number,
					adjustValue);
				return adjustValue;
			}

			LogProgress("무기 공격 속도를 계산합니다. 무기 공격 속도:{0}",
				number);
			return number;
		}

		public float FindAttackSpeed()
		{
			// Result is weaponSpeed + AttackSpeedRate * (missing-life part + AttackSpeedRatio).
			// With weapon speed 1.0, rate 0.2, ratio 1.0 and a missing-life value of 0.5 at
			// LifeRate 0.6: 0.5 * 0.4 = 0.2, then 1.0 + 0.2 * (0.2 + 1.0) = 1.24.
			float weaponSpeed = FindWeaponSpeed();

			float attackSpeedRate = FindValue(StatNames.AttackSpeedRate);
			float attackSpeedRatio = FindValue(StatNames.AttackSpeedRatio);

			// 잃은 생명력의 비례한 능력치 값
			float rateOnMissingLife = FindValue(StatNames.AttackSpeedRateOnMissingLife);
			// Only a positive value is scaled by the missing share of life; at full life, LifeRate
			// 1, it becomes 0.
			if (rateOnMissingLife > 0.0f)
			{
				rateOnMissingLife *= (1.0f - Owner.MyVital.LifeRate);
			}

			//-------------------------------------------------------------------------
			// [계산] 무기 공격 속도 + (공격 속도 * [캐릭터의 잃은 생명력에 비례한 공격속도 + 공격속도 계수])
			float totalAttackSpeed = weaponSpeed + (attackSpeedRate * (rateOnMissingLife + attackSpeedRatio));
			LogInfo("공격 속도를 계산합니다. 무기 공격 속도({0}) + [(공격 속도 ({1}) * [잃은 생명력 비례 공격속도({2}) + 공격속도 계수({3})]] = 최종 공격속도: {4}",
				weaponSpeed, attackSpeedRate.GetPercentString(), rateOnMissingLife.GetPercentString(), attackSpeedRatio.GetPercentString(), totalAttackSpeed.GetValueString());

			return totalAttackSpeed;
		}

		//-----------------------------------------------------------------------------
		// 주 능력치 반환
		//-----------------------------------------------------------------------------
		public float FindMainAttribute(StatNames statName)
		{
			// The total attribute is base times rate, so Strength 20 with StrengthRate 1.5 gives
			// 30. Names outside the eight attribute cases return 0.
			float mainStatValue = 0.0f;

			switch (statName)
			{
				case StatNames.Strength:
				case StatNames.StrengthRate:
					mainStatValue = FindValue(StatNames.Strength) * FindValue(StatNames.StrengthRate);
					break;

				case StatNames.Dexterity:
				case StatNames.DexterityRate:
					mainStatValue = FindValue(StatNames.Dexterity) * FindValue(StatNames.DexterityRate);
					break;

				case StatNames.Intelligence:
				case StatNames.IntelligenceRate:
					mainStatValue = FindValue(StatNames.Intelligence) * FindValue(StatNames.IntelligenceRate);
					break;

				case StatNames.Vitality:
				case StatNames.VitalityRate:
					mainStatValue = FindValue(StatNames.Vitality) * FindValue(StatNames.VitalityRate);
					break;

				default:
					break;
			}

			return mainStatValue;
		}
		#endregion Getter

		//=============================================================================
		//	[피해계산 함수] 아머(방어력) 영향으로 계산된 피해 감소
		//	피해 감소량 = 방어력 / (방어력 + 451)
		//=============================================================================
		public float CalculateDamageReductionFromArmor(bool isMagical = false, TSCharacter attacker = null)
		{
			// Reduction is armor / (armor + 451) using the calculated armor total: 451 armor gives
			// 0.5 and 0 armor gives 0. Magical hits halve the rate before the
			// MAX_DAMAGE_ARMOR_REDUCTION_RATE cap is applied, so 451 armor gives 0.25 against
			// magic unless the cap is lower.
			Data.GameDefineAsset gameDefineAsset = Data.ScriptableDataManager.GetGameDefine();
			float armor = FindCalculateValue(StatNames.Armor);

			float damageReductionRate = armor.SafeDivide(armor + 451, 0);
			if (isMagical)
			{
				damageReductionRate *= 0.5f; // 마법 공격시 50% 조정값
				if (damageReductionRate > gameDefineAsset.MAX_DAMAGE_ARMOR_REDUCTION_RATE)
				{
					damageReductionRate = gameDefineAsset.MAX_DAMAGE_ARMOR_REDUCTION_RATE;
				}

				LogProgress("방어력을 통한 피해 감소를 계산합니다. 계산식: [방어력({0}) / (방어력({0}) + 451)] * 마법 공격시 조정(50%) = 피해 감소:{1}",
					armor.GetValueString(), damageReductionRate.GetPercentString(0));
			}
			else
			{
				if (damageReductionRate > gameDefineAsset.MAX_DAMAGE_ARMOR_REDUCTION_RATE)
				{
					damageReductionRate = gameDefineAsset.MAX_DAMAGE_ARMOR_REDUCTION_RATE;
				}

				LogProgress("방어력을 통한 피해 감소를 계산합니다. 계산식: [방어력({0}) / (방어력({0}) + 451)] = 피해 감소:{1}",
					armor.GetValueString(), damageReductionRate.GetPercentString(0));
			}

			return damageReductionRate;
		}

		/// <summary>
		/// 주 능력치에 비례 물리 공격력을 포함한 고정(fixed) 물리 공격력을 계산합니다.
		/// </summary>
		/// <returns>근접 무기일 경우, 체력에 비례한 물리 공격력을 추가하여 반환 합니다.</returns>
		private float CalculateFixedPhysicalAttack()
		{
			// For the player, a melee weapon takes precedence over a ranged one, so only one
			// weapon bonus is added. Non-players and players with neither weapon get the stored
			// PhysicalAttack alone.
			float physicalAttack = FindValue(StatNames.PhysicalAttack);

			if (Owner.IsPlayer)
			{
				// 근접 무기 장비 인경우만
				if (ProfileInfo.CheckEquipedMeleeWeapon())
				{
					// 장신구로 추가되는 물리 공격력은 고정값(fixed) 이므로, 체력에 따른 물리 공격력 계산 전에 추가
					float additionVitalityToPhysicalAttack = FindValue(StatNames.PhysicalAttackWithMeleeWeaponByMainAttribute);
					float fixedPhysicalAttack = physicalAttack + additionVitalityToPhysicalAttack;

					LogProgress("공격자의 고정 물리 공격력을 계산합니다. 계산식: 공격력({0}) + 근접 무기 착용 시 공격력({1}) = 최종 공격력({2})",
						physicalAttack.GetValueString(), additionVitalityToPhysicalAttack.GetValueString(), fixedPhysicalAttack.ToColorString(TSColors.Physical));

					return fixedPhysicalAttack;
				}

				// 원거리 무기 장비 인경우만
				if (ProfileInfo.CheckEquipedRangedWeapon())
				{
					// 장신구로 추가되는 물리 공격력은 고정값(fixed) 이므로, 체력에 따른 물리 공격력 계산 전에 추가
					float additionDexterityToPhysicalAttack = FindValue(StatNames.PhysicalAttackWithRangedWeaponByMainAttribute);
					float fixedPhysicalAttack = physicalAttack + additionDexterityToPhysicalAttack;

					LogProgress("공격자의 고정 물리 공격력을 계산합니다. 계산식: 공격력({0}) + 원거리 무기 착용 시 공격력({1}) = 최종 공격력({2})",
						physicalAttack.GetValueString(), additionDexterityToPhysicalAttack.GetValueString(), fixedPhysicalAttack.ToColorString(TSColors.Physical));

					return fixedPhysicalAttack;
				}
			}

			return physicalAttack;
		}

		/// <summary>
		/// 공격력 배율을 계산하여 배율로 반환합니다.
		/// </summary>
		private float CalculatePhysicalAttackMultiplier()
		{
			// ------------------------------------------------------------------------------------
			// 물리 공격력 배율(공격력 배율 + 잃은 체력 비례 공격력 배율 + 공격 속도 비례 공격력 배율)
			// ------------------------------------------------------------------------------------
			_stringBuilder.Clear();
			// Sums additive parts: the base rate, the missing-life part, attack speed above weapon
			// speed, move speed above 1.0, and critical chance, each scaled by its own factor.
			// With rate 1.0 and an attack-speed factor of 0.5 at total speed 1.24 and weapon speed
			// 1.0, the result is 1.0 + 0.5 * 0.24 = 1.12.
			_stringBuilder.Append("공격자의 물리 공격력 배율을 계산합니다.");
			_stringBuilder.Append("계산식: ");

			float attackMultiplier = FindValue(StatNames.PhysicalAttackRate);
			float finalMultiplier = 0.0f;
			_stringBuilder.Append("공격력 배율(" + attackMultiplier.GetPercentString() + ")");

			float rateOnMissingLife = FindValue(StatNames.PhysicalAttackRateOnMissingLife);
			if (rateOnMissingLife > 0.0f)
			{
				rateOnMissingLife *= 1.0f - Owner.MyVital.LifeRate;
				if (!rateOnMissingLife.IsZero())
				{
					_stringBuilder.Append(" + 잃은 생명력 비례 공격력 배율(" + rateOnMissingLife.GetPercentString(0) + ")");
				}
			}

			float rateOnAttackSpeedRate = FindValue(StatNames.PhysicalAttackRateOnAttackSpeedRate);
			if (!rateOnAttackSpeedRate.IsZero())
			{
				float totalAttackSpeed = FindAttackSpeed();
				float weaponSpeed = FindWeaponSpeed();
				rateOnAttackSpeedRate *= totalAttackSpeed - weaponSpeed;

				if (!rateOnAttackSpeedRate.IsZero())
				{
					_stringBuilder.Append(" + 공격 속도 비례 공격력 배율(" + rateOnAttackSpeedRate.GetPercentString(0) + ")");
				}
			}

			float rateOnMoveSpeedRate = FindValue(StatNames.PhysicalAttackRateOnMoveSpeedRate);
			if (!rateOnMoveSpeedRate.IsZero())
			{
				float moveSpeedRate = FindValue(StatNames.MoveSpeedRate);
				// Only movement above the 1.0 baseline counts, so a MoveSpeedRate of 0.8 makes
				// this part negative for a positive factor.
				rateOnMoveSpeedRate *= moveSpeedRate - 1.0f;

				if (!rateOnMoveSpeedRate.IsZero())
				{
					_stringBuilder.Append(" + 이동 속도 비례 공격력 배율(" + rateOnMoveSpeedRate.GetPercentString(0) + ")");
				}
			}

			float rateOnCriticalChanceRate = FindValue(StatNames.PhysicalAttackRateOnCriticalChanceRate);
			if (!rateOnCriticalChanceRate.IsZero())
			{
				// Reads the stored CriticalChanceRate, not FindCalculateValue, so the dexterity
				// bonus is not included here.
				float criticalChanceRate = FindValue(StatNames.CriticalChanceRate);
				rateOnCriticalChanceRate *= criticalChanceRate;

				if (!rateOnCriticalChanceRate.IsZero())
				{
					_stringBuilder.Append(" + 치명타 확률 비례 공격력 배율(" + rateOnCriticalChanceRate.GetPercentString(0) + ")");
				}
			}

			finalMultiplier = attackMultiplier + finalMultiplier + rateOnMissingLife + rateOnAttackSpeedRate
				+ rateOnMoveSpeedRate + rateOnCriticalChanceRate;
			_stringBuilder.Append(" = " + finalMultiplier.GetPercentString());

			LogProgress(_stringBuilder.ToString());

			return finalMultiplier;
		}

		/// <summary>
		/// 착용한 무기를 포함하여 최종 물리 공격력을 계산합니다.
		/// </summary>
		/// <returns>착용한 무기를 포함하여 총 물리 공격력 계산식: (물리 공격력 + 추가된 체력에 따른 추가 물리 공격력) * (스킬 데미지 + 최종 물리 공격력 배율 + 최종 물리 공격력 증폭)</returns>
		public float CalculateTotalPhysicalAttack()
		{
			// ------------------------------------------------------------
			// 고정된(fixed) 물리 피해량을 계산합니다.
			// ------------------------------------------------------------
			float fixedPhysicalAttack = CalculateFixedPhysicalAttack();

			// ------------------------------------------------------------
			// 물리 공격력 배율을 계산합니다.
			// ------------------------------------------------------------
			float physicalAttackMultiplier = CalculatePhysicalAttackMultiplier();

			// ------------------------------------------------------------
			// 최종 물리 공격력 증폭 능력치를 계산합니다.
			// ------------------------------------------------------------
			float physicalAttackAmplification = FindValue(StatNames.PhysicalAttackAmplification);

			// ------------------------------------------------------------
			// 최종 물리 공격력 계산
			// ------------------------------------------------------------
			float totalPhysicalAttack = fixedPhysicalAttack * physicalAttackMultiplier * physicalAttackAmplification;
			// The three factors multiply: a fixed attack of 100, multiplier 1.12 and amplification
			// 1.0 give 112.
			LogProgress("고정 물리 공격력: {0} * 물리 공격력 배율: {1} * 물리 공격력 증폭: {2}= 총 물리 공격력: {3}",
				fixedPhysicalAttack.GetValueString(false), physicalAttackMultiplier.GetPercentString(), physicalAttackAmplification.GetPercentString(),
				totalPhysicalAttack.ToColorString(TSColors.Physical));

			return totalPhysicalAttack;
		}

		/// <summary>
		/// 주 능력치에 비례 마법 공격력을 포함한 고정(fixed) 마법 공격력을 계산합니다.
		/// </summary>
		/// <returns>주 능력치에 비례증가 마법 공격력을 추가하여 반환 합니다.</returns>
		private float CalculateFixedMagicAttack()
		{
			// Unlike the physical case, the intelligence bonus applies to every owner and does not
			// depend on equipped items.
			float magicAttack = FindValue(StatNames.MagicAttack);

			// 주 능력치 (지능) 배율 증가에 따른 공격력 증가, 고정값(fixed) 이므로, 주 능력치에 따른 마법 공격력 계산 전에 추가
			float additionIntelligenceToMagicAttack = FindValue(StatNames.MagicalAttackByMainAttribute);
			float fixedMagicAttack = magicAttack + additionIntelligenceToMagicAttack;

			LogProgress("마법 공격력: {0} + 지능 비례 마법 공격력: {1} = {2}",
				magicAttack.GetValueString(0), additionIntelligenceToMagicAttack.GetValueString(0),
				fixedMagicAttack.ToColorString(TSColors.Magical));

			return fixedMagicAttack;
		}

		/// <summary>
		/// 마법 공격력 배율을 계산하여 배율로 반환합니다.
		/// </summary>
		private float CalculateMagicAttackMultiplier()
		{
			// ------------------------------------------------------------------------------------
			// 마법 공격력 배율(공격력 배율 + 자원 비례 마법 공격력 배율)
			// ------------------------------------------------------------------------------------
			_stringBuilder.Clear();
			_stringBuilder.Append("공격자의 마법 공격력 배율을 계산합니다.");
			_stringBuilder.Append("계산식: ");

			float attackMultiplier = FindValue(StatNames.MagicAttackRate);
			float finalMultiplier = 0.0f;
			_stringBuilder.Append("마법 공격력 배율(" + attackMultiplier.GetPercentString() + ")");

			float rateOnMissingResource = FindValue(StatNames.MagicAttackRateOnMissingResource);
			if (rateOnMissingResource > 0.0f)
			{
				// Scaled by the missing share of the resource: at ResourceRate 0.25, a value of
				// 0.4 becomes 0.3.
				rateOnMissingResource *= 1.0f - Owner.MyVital.ResourceRate;
				_stringBuilder.Append(" + 잃은 자원 비례 마법 공격력 배율(" + rateOnMissingResource.GetPercentString(0) + ")");
			}

			finalMultiplier = attackMultiplier + finalMultiplier + rateOnMissingResource;
			_stringBuilder.Append(" = " + finalMultiplier.GetPercentString());

			LogProgress(_stringBuilder.ToString());

			return finalMultiplier;
		}

		/// <summary>
		/// 착용한 무기를 포함하여 최종 마법 공격력을 계산합니다.
		/// </summary>
		/// <returns>착용한 무기를 포함하여 총 마법 공격력 계산식: (마법 공격력 + 추가된 주 능력치에 따른 추가 마법 공격력) * (스킬 데미지 + 최종 마법 공격력 배율 + 최종 마법 공격력 증폭)</returns>
		public float CalculateTotalMagicAttack()
		{
			// ------------------------------------------------------------
			// 고정된(fixed) 마법 피해량을 계산합니다.
			// ------------------------------------------------------------
			float fixedMagicAttack = CalculateFixedMagicAttack();

			// ------------------------------------------------------------
			// 마법 공격력 배율을 계산합니다.
			// ------------------------------------------------------------
			float magicAttackMultiplier = CalculateMagicAttackMultiplier();

			// ------------------------------------------------------------
			// 최종 마법 공격력 증폭 능력치를 계산합니다.
			// ------------------------------------------------------------
			float magicAttackAmplification = FindValue(StatNames.MagicAttackAmplification);

			// ------------------------------------------------------------
			// 최종 마법 공격력 계산
			// ------------------------------------------------------------
			float totalMagicAttack = fixedMagicAttack * magicAttackMultiplier * magicAttackAmplification;
			// The three factors multiply: a fixed attack of 80, multiplier 1.3 and amplification
			// 1.0 give 104.
			LogProgress("마법 공격력: {0} * 마법 공격력 배율: {1} * 마법 공격력 증폭: {2}= 총 마법 공격력: {3}",
				fixedMagicAttack.GetValueString(false), magicAttackMultiplier.GetPercentString(), magicAttackAmplification.GetPercentString(),
				totalMagicAttack.ToColorString(TSColors.Magical));

			return totalMagicAttack;
		}

		/// <summary>
		/// 착용한 무기를 포함하여 최종 방어력을 계산합니다.
		/// </summary>
		public float CalculateTotalArmor()
		{
			// The strength part is added before the rate is applied: armor 100 plus 60 from
			// strength, times ArmorRate 1.2, gives 192.
			float fixedArmor = FindValue(StatNames.Armor);
			float additionStrengthToArmor = FindValue(StatNames.ArmorByMainAttribute);
			float armorRate = FindValue(StatNames.ArmorRate);

			float totalArmor = (fixedArmor + additionStrengthToArmor) * armorRate;

			LogProgress("(고정 방어도: {0} + 힘 비례 방어도: {1}) * 방어도 배율: {2} = 총 방어도: {3}",
				fixedArmor.GetValueString(false), additionStrengthToArmor.GetValueString(false), armorRate.GetPercentString(), totalArmor);

			return totalArmor;
		}

		protected void LogProgress(string format, params object[] args)
		{
			// Prefixes each line with the owner's name so logs from several characters can be told
			// apart; both log helpers require Owner to be set.
			string owner = "[System] " + Owner.Name.ToLogString() + ", ";
			Log.Progress(LogTags.Stat, owner + format, args);
		}

		protected void LogInfo(string format, params object[] args)
		{
			string owner = "[System] " + Owner.Name.ToLogString() + ", ";
			Log.Info(LogTags.Stat, owner + format, args);
		}
	}
}
