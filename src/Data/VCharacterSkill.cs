/*
 * Holds a character's owned skills and skill points as serializable save data, and changes them
 * through learn, purchase, level, assign and reset operations, most of which send a GlobalEvent
 * after changing state. Skill rules come from SkillData looked up by name through JsonDataManager,
 * while owned state lives in VSkill entries; each entry's ActionName records which action slot, if
 * any, the skill occupies. Points move one at a time from RemainingPoint into AwardedPoints via
 * UseRemainingPoint, and the awarded total gates learning. ResetAllSkill depends on its order:
 * clear every slot, refund level-up points, strip learned skills, then refill default slots and
 * save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.Utilities;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data {
	[Serializable]
	public class VCharacterSkill {
		/// <summary>
		/// 스킬 보유 정보 (슬롯 위치와 레벨 정보는 포함하지 않는다.)
		/// </summary>
		public List<VSkill> Skills = new List<VSkill>();

		// 캐릭터의 스킬 포인트 정보
		public Dictionary<UISkillPointTypes, int> AwardedPoints = new Dictionary<UISkillPointTypes, int>();       // 수여한 스킬 포인트
		/// <summary>
		/// Unspent points per source type, kept separate from AwardedPoints (spent points) so that
		/// each source can be capped and refunded on its own.
		/// </summary>
		public Dictionary<UISkillPointTypes, int> RemainingPoint = new Dictionary<UISkillPointTypes, int>();     // 남은 스킬 포인트

		/// <summary>
		/// Set by ResetAllSkill and cleared by RemoveIngameData; this class never reads it.
		/// </summary>
		public bool IsResetSkill = false;
		
		/// <summary>
		/// Forwards the load notification to every owned VSkill, in list order.
		/// </summary>
		public void OnLoadGameData() {
			for (var x = 0; x < Skills.Count; x++) {
				Skills[x].OnLoadGameData();
			}
		}

		/// <summary>
		/// 보유하고 스킬의 정보를 모두 반환한다.
		/// </summary>
		public VSkill[] GetMySkills() {
			return Skills.ToArray();
		}

		/// <summary>
		/// 보유하고 캐릭터 스킬의 정보를 모두 반환한다.
		/// </summary>
		public VSkill[] GetMyCharacterSkills(CharacterNames characterName) {
			// Keeps only the owned skills whose SkillData lists the given character; skills from
			// other characters stay in Skills but are filtered out here.
			List<VSkill> skills = new List<VSkill>();
			for (var x = 0; x < Skills.Count; x++) {
				SkillData skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
				if (skillData.ContainsCharacter(characterName)) {
					skills.Add(Skills[x]);
				}
			}

			return skills.ToArray();
		}

		/// <summary>
		/// 주어진 스킬의 보유 여부를 반환한다.
		/// </summary>
		public bool Contains(SkillNames skillName) {
			// None is excluded up front because it is a placeholder name and never matches a real
			// owned skill.
			if (skillName != SkillNames.None) {
				for (var x = 0; x < Skills.Count; x++) {
					if (Skills[x].Name == skillName) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 주어진 액션의 장착 여부를 반환한다.
		/// </summary>
		public bool Contains(ActionNames actioName) {
			// Unassigned skills carry ActionNames.None, so asking about None would match any
			// unassigned skill; it is rejected up front instead.
			if (actioName != ActionNames.None) {
				for (var x = 0; x < Skills.Count; x++) {
					if (Skills[x].ActionName == actioName) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 스킬을 배울 수 있는지 여부를 반환한다.
		/// </summary>
		public bool TryAdd() {
			// True as soon as any source bucket holds a positive count; zero or negative buckets
			// are skipped.
			if (RemainingPoint.IsValid()) {
				var remainingPointKeys = RemainingPoint.Keys.ToArray();
				for (var x = 0; x < remainingPointKeys.Length; x++) {
					if (RemainingPoint[remainingPointKeys[x]] > 0) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the first free slot in the fixed order Attack, SubAttack, Cast1 to Cast4. For
		/// example, if Attack and SubAttack are taken, Cast1 is returned. Skills whose Use is not
		/// Active or SelectActive, and any call made when all six slots are full, get None, which
		/// makes the Assign overloads return without doing anything.
		/// </summary>
		public ActionNames GetEmptyActionName(SkillData skillData) {
			if (skillData.IsValid()) {
				SkillUseTypes use = skillData.Use;
				if (use == SkillUseTypes.Active || use == SkillUseTypes.SelectActive) {
					if (!Contains(ActionNames.Attack)) {
						return ActionNames.Attack;
					}

					if (!Contains(ActionNames.SubAttack)) {
						return ActionNames.SubAttack;
					}

					if (!Contains(ActionNames.Cast1)) {
						return ActionNames.Cast1;
					}

					if (!Contains(ActionNames.Cast2)) {
						return ActionNames.Cast2;
					}

					if (!Contains(ActionNames.Cast3)) {
						return ActionNames.Cast3;
					}

					if (!Contains(ActionNames.Cast4)) {
						return ActionNames.Cast4;
					}
				}
			}

			return ActionNames.None;
		}

		/// <summary>
		/// Returns null when the skill has no valid data; Add ignores null, so a learn or purchase
		/// of such a skill leaves Skills unchanged. ResetAction makes the new entry start with no
		/// slot.
		/// </summary>
		private VSkill Create(SkillNames skillName, int level, int purchasedLevel) {
			SkillData skillData = JsonDataManager.FindSkillDataClone(skillName);
			if (skillData.IsValid()) {
				VSkill skillInfo = new VSkill(skillName) {
					Level = level,
					PurchasedLevel = purchasedLevel
				};
				skillInfo.ResetAction();
				return skillInfo;
			}

			return null;
		}

		/// <summary>
		/// With isDefaultSkill false the addition is logged and announced with the total level;
		/// none of the calls shown pass true.
		/// </summary>
		private void Add(VSkill skillInfo, bool isDefaultSkill = false) {
			if (skillInfo != null) {
				Skills.Add(skillInfo);
				if (isDefaultSkill == false) {
					Log.Info(LogTags.Skill, $"[GameData] {skillInfo.Name.ToLogString()}, 기술을 추가합니다.");
					Log.Info(LogTags.Skill,
						$"[GameData] {skillInfo.Name.ToLogString()}, 기술을 추가합니다. 레벨: {skillInfo.Level}, 구매 레벨: {skillInfo.PurchasedLevel}");

					var level = skillInfo.GetTotalLevel();
					GlobalEvent<SkillNames, int>.Send(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, skillInfo.Name, level);
				}
			}
		}

		/// <summary>
		/// 유물로 등록된 스킬을 제거한다.
		/// </summary>
		public void RemoveRelicSkill(RelicNames relicName) {
			// Each skill listed by the relic is removed by name; names the character does not own
			// are skipped because Find returns null.
			RelicData relicData = JsonDataManager.FindRelicDataClone(relicName);

			if (!relicData.IsValid() || !relicData.RegisterSkills.IsValidArray()) {
				return;
			}

			for (var x = 0; x < relicData.RegisterSkills.Length; x++) {
				Remove(relicData.RegisterSkills[x]);
			}
		}

		public void Remove(SkillNames skillName) {
			VSkill skillInfo = Find(skillName);
			Remove(skillInfo);
		}

		/// <summary>
		/// The skill is unassigned before removal, so listeners get the unassign event before the
		/// remove event.
		/// </summary>
		private void Remove(VSkill skillInfo) {
			if (skillInfo != null) {
				Unassign(skillInfo);

				Skills.Remove(skillInfo);
				Log.Info(LogTags.Skill, $"[GameData] {skillInfo.Name.ToLogString()}, 기술을 삭제합니다.");
				GlobalEvent<SkillNames>.Send(GlobalEventType.GAME_DATA_REMOVE_CHARACTER_SKILL, skillInfo.Name);
			}
		}

		/// <summary>
		/// Walks backwards because LevelDown can remove the current entry when its total reaches
		/// zero; a forward walk would skip the next skill. Skills with no Index, the "P" default
		/// passives and skills with a LinkedItemName are kept.
		/// </summary>
		public void RemoveCharacterSkills() {
			if (Skills.IsValid()) {
				Log.Info(LogTags.Skill, $"[GameData] 습득한 기술 중 기본 패시브를 제외한 모든 캐릭터 기술을 제거합니다.");

				for (var x = Skills.Count - 1; x >= 0; x--) {
					SkillData skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
					if (skillData.IsValid() && !string.IsNullOrEmpty(skillData.Index) &&
					    skillData.Index != "P" && string.IsNullOrEmpty(skillData.LinkedItemName)) {
						// Bought levels are dropped first, so that LevelDown takes the learned ones
						// to a total of zero.
						Skills[x].PurchasedLevel = 0;
						LevelDown(Skills[x], Skills[x].Level);
					}
				}
			}
		}

		/// <summary>
		/// Only Level grows, and it is clamped to MaxLevel. For example, Level 4 with value 3 and
		/// MaxLevel 5 becomes 5. A skill already at the cap, or one not owned, is left untouched
		/// and no event is sent.
		/// </summary>
		public void LevelUp(SkillData skillData, int value = 1) {
			if (!skillData.IsValid()) {
				return;
			}

			VSkill skillInfo = Find(skillData.Name);
			if (skillInfo == null) {
				return;
			}

			if (skillInfo.Level >= skillData.MaxLevel) {
				return;
			}

			skillInfo.Level = Mathf.Min(skillInfo.Level + value, skillData.MaxLevel);
			Log.Info(LogTags.Skill,
				$"[GameData] {skillData.Name.ToLogString()}, 기술 레벨을 올립니다. 레벨: {skillInfo.Level}, 구매 레벨: {skillInfo.PurchasedLevel}");

			var level = skillInfo.GetTotalLevel();
			GlobalEvent<SkillNames, int>.Send(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, skillData.Name, level);
		}

		/// <summary>
		/// A drop larger than the current Level is refused outright rather than clamped; only Level
		/// is reduced, and PurchasedLevel is left unchanged.
		/// </summary>
		private void LevelDown(VSkill skillInfo, int value = 1) {
			if (skillInfo == null || skillInfo.Level < value) {
				return;
			}

			skillInfo.Level -= value;
			Log.Info(LogTags.Skill,
				$"[GameData] {skillInfo.Name.ToLogString()}, 기술 레벨을 {value.ToErrorString()}만큼 내립니다. 레벨: {skillInfo.Level}, 구매 레벨: {skillInfo.PurchasedLevel}");

			var level = skillInfo.GetTotalLevel();
			if (level == 0) {
				// 레벨 0을 기술을 배우지 않은 상태이다. 제거한다.
				Remove(skillInfo);
				return;
			}

			GlobalEvent<SkillNames, int>.Send(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, skillInfo.Name, level);
		}

		/// <summary>
		/// UnassignAll runs first so that AssignDefault finds every slot free and refills them from
		/// Attack onwards. The save runs last, so it captures the refunded points and the reduced
		/// skill list.
		/// </summary>
		public void ResetAllSkill(CharacterNames characterName) {
			UnassignAll();

			ConvertAwardedByLevelUpToRemaining();
			RemoveCharacterSkills();
			AssignDefault(characterName);

			GlobalEvent.Send(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET);

			IsResetSkill = true;
			GameApp.Instance.SaveGameData();
		}

		/// <summary>
		/// Free skills (PricePoint 0) always report false; priced ones need the summed awarded
		/// points to reach RequiredPoint.
		/// </summary>
		public bool CheckRequireLevel(SkillData skillData) {
			if (skillData.PricePoint == 0) {
				return false;
			}

			if (skillData.RequiredPoint > GetAwardedPoint()) {
				return false;
			}

			return true;
		}

		public bool CheckLearnConditions(SkillNames[] conditions, int[] conditionsLevel) {
			// A None entry ends the list, so later entries are ignored. ConditionsLevel may be
			// shorter than Conditions; entries without a level only require ownership. Find cannot
			// return null here because Contains has already passed, and only the learned Level is
			// compared, not the purchased levels.
			for (var x = 0; x < conditions.Length; x++) {
				if (conditions[x] == SkillNames.None) {
					break;
				}

				if (!Contains(conditions[x])) {
					return false;
				}

				if (conditionsLevel.Length > x && Find(conditions[x]).Level < conditionsLevel[x]) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true (no conflict) when no listed skill is owned, and false as soon as one is. A
		/// None entry ends the scan early with true.
		/// </summary>
		public bool CheckIncompatibles(SkillNames[] conditions) {
			for (var x = 0; x < conditions.Length; x++) {
				// 배열 중간에 SkillNames.None은 비교를 할 필요가 없다.
				if (conditions[x] == SkillNames.None) {
					return true;
				}

				if (Contains(conditions[x])) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Each check logs a warning and returns false on the first failure, in this order: awarded
		/// points, prerequisite skills, incompatible skills. No points are spent here.
		/// </summary>
		public bool TryLearn(SkillData skillData) {
			int awardedPoint = GetAwardedPoint();
			if (awardedPoint < skillData.RequiredPoint) {
				Log.Warning(LogTags.Skill,
					$"[GameData] {skillData.Name.ToLogString()}, 기술의 수여포인트가 부족합니다. 수여포인트: {awardedPoint}/{skillData.RequiredPoint}");
				return false;
			}

			if (!CheckLearnConditions(skillData.Conditions, skillData.ConditionsLevel)) {
				Log.Warning(LogTags.Skill,
					$"[GameData] {skillData.Name.ToLogString()}, 잠금해제 기술을 얻지 못했습니다. 잠금해제 기술: {StringEx.GetString(skillData.Conditions)}");
				return false;
			}

			if (skillData.Incompatibles.Length > 0 && skillData.Incompatibles[0] != SkillNames.None) {
				Log.Warning(LogTags.Skill,
					$"[GameData] {skillData.Name.ToLogString()}, 호환불가 기술을 가지고 있습니다. 호환불가 기술: {StringEx.GetString(skillData.Incompatibles)}");
				return false;
			}

			return true;
		}

		/// <summary>
		/// An owned skill gains one Level. A new skill starts at Level 1 with PurchasedLevel 0, and
		/// then either takes over the slot of the skill it replaces or takes the first free slot.
		/// </summary>
		public void Learn(SkillData skillData) {
			Log.Info(LogTags.Skill, $"[GameData] {skillData.Name.ToLogString()}, 기술 포인트를 사용하여 기술을 습득합니다.");

			if (Contains(skillData.Name)) {
				LevelUp(skillData);
			} else {
				VSkill skillInfo = Create(skillData.Name, 1, 0);
				Add(skillInfo);

				bool isReplaced = TryReplaceAssign(skillData.AlternateSkill, skillData.Name);

				// 액션을 할당
				if (!isReplaced) {
					ActionNames actionName = GetEmptyActionName(skillData);
					Assign(skillData.Name, actionName);
				}
			}
		}

		public void Purchase(SkillData skillData) {
			Purchase(skillData, 1);
		}

		/// <summary>
		/// A new skill starts at Level 0 with PurchasedLevel 1, so its whole total comes from the
		/// purchase. On an owned skill, addLevel is added to PurchasedLevel and the new total is
		/// broadcast.
		/// </summary>
		public void Purchase(SkillData skillData, int addLevel) {
			Log.Info(LogTags.Skill, $"[GameData] {skillData.Name.ToLogString()}, 구매하여 기술을 습득합니다.");

			if (Contains(skillData.Name)) {
				// 이미 습득된 정보이다. 레벨을 올려준다.
				VSkill skillInfo = Find(skillData.Name);
				skillInfo.PurchasedLevel += addLevel;

				Log.Info(LogTags.Skill,
					$"[GameData] {skillData.Name.ToLogString()}, 기술 레벨을 올립니다. 레벨: {skillInfo.Level}, 구매 레벨: {skillInfo.PurchasedLevel}");

				var level = skillInfo.GetTotalLevel();
				GlobalEvent<SkillNames, int>.Send(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, skillData.Name, level);
			} else {
				/// 습득한 스킬 데이터 목록에 정보를 "추가"한다.
				VSkill skillInfo = Create(skillData.Name, 0, 1);
				Add(skillInfo);

				bool isReplaced = TryReplaceAssign(skillData.AlternateSkill, skillData.Name);

				/// 액션을 할당
				if (!isReplaced) {
					ActionNames actionName = GetEmptyActionName(skillData);
					Assign(skillData.Name, actionName);
				}
			}
		}

		/// <summary>
		/// Does nothing for a skill that is not owned.
		/// </summary>
		public void Unlearn(SkillData skillData) {
			Log.Info(LogTags.Skill, $"[GameData] {skillData.Name.ToLogString()}, 기술을 습득한 기술을 초기화합니다.");

			if (Contains(skillData.Name)) {
				VSkill skillSlot = Find(skillData.Name);
				// 스킬을 장착 해제한다.
				Unassign(skillSlot);
				// 습득 기술에서 삭제한다
				Remove(skillSlot);
			}
		}

		/// <summary>
		/// Only skills with PricePoint of zero or less are handled. Owned ones just get a slot if
		/// they lack one; unowned ones need a non-blank Index and must pass TryLearn before Learn
		/// adds them. No remaining points are spent along the way.
		/// </summary>
		public void LearnFreeSkillOfCharacter(CharacterNames characterName) {
			List<SkillNames> skillNames = JsonDataManager.GetSkillNames(characterName);

			Log.Info(LogTags.Skill, $"[GameData] 캐릭터의 무료 기술을 모두 배웁니다. 캐릭터 이름: {characterName.ToLogString()}");

			for (var x = 0; x < skillNames.Count; x++) {
				SkillData skillData = JsonDataManager.FindSkillDataClone(skillNames[x]);
				if (!skillData.IsValid()) {
					Log.Warning(LogTags.Skill, $"[GameData] 유효하지 않은 기술은 배우지 않습니다. 기술 이름: {skillData.Name.ToLogString()}");
					continue;
				}

				if (skillData.PricePoint <= 0) {
					/// 이미 보유한 기술이라면 ActionName을 할당만 해준다.
					/// 가격이 0인 기술(무료 기술)이라면 RequiredPoint가 높은 기술이라도 배울 수 있다.
					if (Contains(skillData.Name)) {
						if (!CheckAssigned(skillData.Name)) {
							var actionName = GetEmptyActionName(skillData);
							Assign(skillData.Name, actionName);
							Log.Info(LogTags.Skill,
								$"[GameData] 이미 배운 기술을 할당합니다. 기술 이름: {skillData.Name.ToLogString()}, 명령: {actionName}");
						}
					} else if (skillData.Index.IsNullOrWhitespace()) {
						Log.Warning(LogTags.Skill,
							$"[GameData] 인덱스가 설정되지 않은 기술을 배울 수 없습니다. 기술 이름: {skillData.Name.ToLogString()}, 인덱스: {skillData.Index}");
					} else if (TryLearn(skillData)) {
						Log.Info(LogTags.Skill, $"[GameData] 캐릭터의 무료 기술을 배웁니다. {skillData.Name.ToLogString()}");
						Learn(skillData);
					}
				}
			}
		}

		/// <summary>
		/// False both for a skill that is not owned and for an owned skill without a slot.
		/// </summary>
		public bool CheckAssigned(SkillNames skillName) {
			var skillInfo = Find(skillName);
			if (skillInfo == null) {
				return false;
			}

			if (skillInfo.ActionName == ActionNames.None) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// 할당된 기술들이 가진 서로 다른 속성(물리, 마법 제외)의 수를 반환한다.
		/// </summary>
		public int GetDifferentElemetalAssginedSkillCount() {
			// Counts distinct elements over slotted skills only, ignoring Physical and Magical and
			// stopping at a None entry. For example, two slotted skills listing {Physical, E1} and
			// {E1, E2, None} give 2 (E1 and E2).
			List<GameElements> elements = new List<GameElements>();
			for (var x = 0; x < Skills.Count; x++) {
				if (Skills[x].ActionName == ActionNames.None) {
					continue;
				}

				SkillData skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
				if (!skillData.IsValid()) {
					continue;
				}

				for (var y = 0; y < skillData.Elements.Length; y++) {
					GameElements element = skillData.Elements[y];
					if (element == GameElements.None) {
						break;
					}

					if (element == GameElements.Physical || element == GameElements.Magical) {
						continue;
					}

					if (!elements.Contains(element)) {
						elements.Add(element);
					}
				}
			}

			return elements.Count;
		}

		/// <summary>
		/// 대체 대상 스킬이 액션에 할당되어 있다면 할당을 해제하고,
		/// 그 액션에 새로운 스킬을 할당한다.
		/// </summary>
		public bool TryReplaceAssign(SkillNames alternatedSkill, SkillNames newSkill) {
			// Returns false unless the replaced skill is owned and holds a slot. On success the
			// replaced skill stays owned but loses its slot to newSkill, and callers then skip
			// their own free-slot assignment.
			if (SkillNames.None == alternatedSkill) {
				return false;
			}

			VSkill skillInfo = Find(alternatedSkill);
			if (skillInfo == null) {
				return false;
			}

			if (ActionNames.None == skillInfo.ActionName) {
				return false;
			}

			// 할당된 스킬을 제거한다.
			ActionNames action = skillInfo.ActionName;
			Unassign(action);

			// 제거한 위치에 새로운 기술로 할당한다.
			Assign(newSkill, action);
			return true;
		}

		/// <summary>
		/// If the action is occupied by a different skill, the two skills swap slots. For example,
		/// when A holds Cast1 and B is unassigned, B takes Cast1 and A ends with no slot, because
		/// Assign ignores None. If the action is empty, newSkill moves there. Nothing happens when
		/// newSkill is not owned.
		/// </summary>
		public void SwapAssign(SkillNames newSkillName, ActionNames actionName) {
			VSkill targetSkill = Find(actionName);
			VSkill newSkill = Find(newSkillName);

			if (targetSkill != null && newSkill != null) {
				if (targetSkill.Name == newSkill.Name) {
					return;
				}

				ActionNames targetAction = targetSkill.ActionName;
				ActionNames newAction = newSkill.ActionName;

				Unassign(targetSkill.Name);
				Unassign(newSkill.Name);

				Assign(targetSkill.Name, newAction);
				Assign(newSkill.Name, targetAction);
			} else if (newSkill != null) {
				Unassign(newSkill.Name);
				Assign(newSkill.Name, actionName);
			}
		}

		/// <summary>
		/// Only skills of this character with Index "P" are considered, and GetEmptyActionName
		/// gives them a slot only if their Use is Active or SelectActive.
		/// </summary>
		public void AssignDefault(CharacterNames characterName) {
			for (var x = 0; x < Skills.Count; x++) {
				SkillData skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
				if (!skillData.IsValid()) {
					continue;
				}

				if (!skillData.ContainsCharacter(characterName)) {
					// 다른 캐릭터의 스킬은 액션에 등록하지 않는다.
					continue;
				}

				if (skillData.Index != "P") {
					// 기본 패시브 타입 스킬만 액션에 등록한다.
					continue;
				}

				var actionName = GetEmptyActionName(skillData);
				Assign(skillData.Name, actionName);
			}
		}

		/// <summary>
		/// Quietly does nothing when no slot is free or the skill is not owned.
		/// </summary>
		public void Assign(SkillData skillData) {
			/// 장착 슬룻에 할당
			ActionNames actionName = GetEmptyActionName(skillData);
			if (actionName == ActionNames.None) {
				return;
			}

			VSkill skillInfo = Find(skillData.Name);
			Assign(skillInfo, actionName);
		}

		public void Assign(SkillNames skillName, ActionNames actionName) {
			if (actionName == ActionNames.None) {
				return;
			}

			VSkill skillInfo = Find(skillName);
			Assign(skillInfo, actionName);
		}

		public void Assign(VSkill newSkill, ActionNames actionName) {
			if (newSkill == null) {
				return;
			}

			// SetAction does not clear a skill that already holds this action; callers shown
			// unassign the previous holder first, as TryReplaceAssign and SwapAssign do.
			newSkill.SetAction(actionName);
			Log.Info(LogTags.Skill, $"[GameData] {newSkill.Name.ToLogString()}, 기술을 할당합니다. Action: {actionName}");

			GlobalEvent<ActionNames, SkillNames>.Send(GlobalEventType.GAME_DATA_ASSIGN_CHARACTER_SKILL, actionName, newSkill.Name);
		}

		public void UnassignAll() {
			// Every real slot is cleared; None is left out because Find(None) would match the
			// first unassigned skill.
			ActionNames[] actions = new ActionNames[] {
				ActionNames.Attack, ActionNames.SubAttack, ActionNames.Cast1, ActionNames.Cast2,
				ActionNames.Cast3, ActionNames.Cast4
			};

			for (var x = 0; x < actions.Length; x++) {
				Unassign(actions[x]);
			}
		}

		public void Unassign(ActionNames actionName) {
			VSkill skillInfo = Find(actionName);
			if (skillInfo != null) {
				Unassign(skillInfo);
			}
		}

		public void Unassign(SkillNames skillName) {
			VSkill skillInfo = Find(skillName);
			if (skillInfo != null) {
				Unassign(skillInfo);
			}
		}

		private void Unassign(VSkill assignedSkill) {
			 if (assignedSkill == null) {
			 	return;
			 }

			// Skills without a slot produce no log and no event, so repeated unassigns are
			// harmless.
			if (assignedSkill.ActionName != ActionNames.None) {
				Log.Info(LogTags.Skill, $"[GameData] {assignedSkill.Name.ToLogString()}, 기술을 할당 해제합니다. Action: {assignedSkill.ActionName}");

				assignedSkill.ResetAction();
				GlobalEvent<SkillNames>.Send(GlobalEventType.GAME_DATA_UNASSIGN_CHARACTER_SKILL, assignedSkill.Name);
			}
		}

		public VSkill Find(SkillNames skillName) {
			for (var x = 0; x < Skills.Count; x++) {
				if (Skills[x].Name == skillName) {
					return Skills[x];
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first skill holding the action in list order; passing None returns the first
		/// unassigned skill.
		/// </summary>
		public VSkill Find(ActionNames actionName) {
			for (var x = 0; x < Skills.Count; x++) {
				if (Skills[x].ActionName == actionName) {
					return Skills[x];
				}
			}

			return null;
		}

		public SkillNames FindName(ActionNames actionName) {
			for (var x = 0; x < Skills.Count; x++) {
				if (Skills[x].ActionName == actionName) {
					return Skills[x].Name;
				}
			}

			return SkillNames.None;
		}

		/// <summary>
		/// Returns 0 for a skill that is not owned, the same value as a skill whose total is zero.
		/// </summary>
		public int FindTotalLevel(SkillNames skillName) {
			for (var x = 0; x < Skills.Count; x++) {
				if (Skills[x].Name == skillName) {
					return Skills[x].GetTotalLevel();
				}
			}

			return 0;
		}

		/// <summary>
		/// 지정된 스킬의 스킬 상태를 반환한다.
		/// </summary>
		public UISkillState GetSkillState(SkillData skillData) {
			// Checks run in the same order as TryLearn, and any failure gives Unlearnable. An
			// owned skill is Learnable below MaxLevel and AllLearned at or above it, comparing
			// Level only; an unowned skill that passes every check is Unlearned.
			if (skillData.IsValid()) {
				if (GetAwardedPoint() < skillData.RequiredPoint) {
					return UISkillState.Unlearnable;
				}

				if (!CheckLearnConditions(skillData.Conditions, skillData.ConditionsLevel)) {
					return UISkillState.Unlearnable;
				}

				if (!CheckIncompatibles(skillData.Incompatibles)) {
					return UISkillState.Unlearnable;
				}

				var skill = Find(skillData.Name);
				if (skill != null) {
					if (skill.Level < skillData.MaxLevel) {
						return UISkillState.Learnable;
					}

					return UISkillState.AllLearned;
				} else {
					return UISkillState.Unlearned;
				}
			}

			return UISkillState.Unlearnable;
		}

		/// <summary>
		/// 액션으로 등록할 수 있는 배운 스킬 목록.
		/// </summary>
		public List<SkillNames> GetActiveSkills() {
			SkillData skillData;
			List<SkillNames> talentSkillNames = new List<SkillNames>();
			List<SkillNames> listActiveSkillNames = new List<SkillNames>();

			// 기반 스킬로 변경된 스킬은 리스트에 추가하지 못하게 검사를 한다.
			for (var x = 0; x < Skills.Count; x++) {
				skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
				if (skillData.AlternateSkill != SkillNames.None) {
					talentSkillNames.Add(skillData.AlternateSkill);
				}
			}

			// Keeps owned Active or SelectActive skills that have a non-blank Index and have not
			// been replaced by another owned skill; each rejected skill is logged.
			for (var x = 0; x < Skills.Count; x++) {
				skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
				if (skillData.Use != SkillUseTypes.Active && skillData.Use != SkillUseTypes.SelectActive) {
					Log.Warning(LogTags.Skill,
						$"[GameData] 액티브 외 기술은 슬롯을 지정할 수 없습니다. {Skills[x].Name} ({Skills[x].Name.ToLogString()})");
					continue;
				}

				if (skillData.Index.IsNullOrWhitespace()) {
					Log.Warning(LogTags.Skill,
						$"[GameData] 인덱스가 없는 액티브 기술은 슬롯을 지정할 수 없습니다. {Skills[x].Name} ({Skills[x].Name.ToLogString()})");
					continue;
				}

				if (talentSkillNames.Contains(skillData.Name)) {
					Log.Warning(LogTags.Skill,
						$"[GameData] 대체된 액티브 기술은 슬롯을 지정할 수 없습니다. {Skills[x].Name} ({Skills[x].Name.ToLogString()})");
					continue;
				}

				listActiveSkillNames.Add(Skills[x].Name);
			}

			return listActiveSkillNames;
		}

		/// <summary>
		/// 잠금된 스킬인지 여부를 반환한다.
		/// </summary>
		public bool CheckLockSkill(SkillData skillData) {
			// Locked when a skill reached through the prerequisite chain, or the skill itself, has
			// an owned incompatible skill.
			if (CheckConnectSkill(skillData)) {
				return true;
			}

			if (CheckIncompatible(skillData)) {
				return true;
			}

			return false;
		}

		private bool CheckConnectSkill(SkillData skillData) {
			// Follows Conditions[0] from skill to skill. The walk stops with false at a divisible
			// skill, at a skill that lists itself, or at the end of the chain, and stops with true
			// at the first skill that has an owned incompatible skill.
			var connectSkill = GetConnectSkill(skillData);
			while (connectSkill != SkillNames.None) {
				skillData = JsonDataManager.FindSkillDataClone(connectSkill);
				if (skillData.DivisibleSkill) {
					// 분리 가능한 기술로 설정된 스킬은 레벨 패널티를 적용하지 않는다.
					return false;
				}

				if (CheckIncompatible(skillData)) {
					return true;
				}

				var nextConnectSkill = GetConnectSkill(skillData);
				if (connectSkill == nextConnectSkill) {
					// 자체를 포함하는 경우이다. (Conditions[0]에 자신이 포함)
					// 검색을 중단한다.
					return false;
				}

				if (nextConnectSkill == SkillNames.None) {
					// 더 이상 비교할 스킬이 없다.
					// DB에 실수로 None 스킬 이름을 엑셀에 입력한 경우 문제가 발생할 수 있다.
					// 그러나 이러한 경우(DB를 수정하지 않음)에는 게임 중 바로 수정이 가능한 편리함이 있다.
					// 스킬 이름을 제외한 모든 Skill 타입을 포함하는 열에 잘못된 경우가 있는지 확인해야 한다.
					return false;
				}

				connectSkill = nextConnectSkill;
			}

			return false;
		}

		/// <summary>
		/// Only the first prerequisite forms the chain; the other entries of Conditions are ignored
		/// here.
		/// </summary>
		private SkillNames GetConnectSkill(SkillData skillData) {
			if (skillData.IsValid()) {
				return skillData.Conditions[0];
			}

			return SkillNames.None;
		}

		private bool CheckIncompatible(SkillData skillData) {
			/// 호환불가 기술
			if (skillData.Incompatibles[0] != SkillNames.None) {
				for (var x = 0; x < skillData.Incompatibles.Length; x++) {
					if (Contains(skillData.Incompatibles[x])) {
						return true;
					}
				}
			}

			return false;
		}

		public bool CheckLearnableSkill(SkillCategories category) {
			var skillCategory = JsonDataManager.FindSkillCategoryDataClone(category);
			// Compares the summed awarded points against the category's RequiredPoint; an invalid
			// category gives false.
			if (skillCategory.IsValid() && GetAwardedPoint() >= skillCategory.RequiredPoint) {
				return true;
			}

			return false;
		}

		public bool CheckLearnedSkill(SkillCategories category) {
			for (var x = 0; x < Skills.Count; x++) {
				SkillData skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
				if (skillData.Category == category) {
					return true;
				}
			}

			return false;
		}

		#region Skill Point

		/// <summary>
		/// Each source is capped by its own total of awarded plus remaining points: 60 for LevelUp
		/// and 30 for Item, while other types have no cap. The check happens before adding, so a
		/// LevelUp total of 59 plus 5 becomes 64. The first add for a type creates its key.
		/// </summary>
		public void AddRemainingPoint(UISkillPointTypes type, int value = 1) {
			/// 획득 타입에 따른 포인트의 최대치가 제한된다.
			if (type == UISkillPointTypes.LevelUp) {
				int point = GetPoint(UISkillPointTypes.LevelUp);
				if (point >= 60) {
					return;
				}
			} else if (type == UISkillPointTypes.Item) {
				int point = GetPoint(UISkillPointTypes.Item);
				if (point >= 30) {
					// 아이템 획득은 30개가 최대치이다.
					return;
				}
			}

			int current = GetTotalRemainingPoint();
			Log.Info(LogTags.Skill, string.Format("[GameData] 기술 잔여 포인트를 추가합니다. 잔여 포인트: {0}+{1}, 획득처 {2}",
				current, value, type));
			if (RemainingPoint.ContainsKey(type)) {
				RemainingPoint[type] += value;
			} else {
				RemainingPoint.Add(type, value);
			}
		}

		/// <summary>
		/// Sums awarded and remaining points for one source; a missing key counts as 0.
		/// </summary>
		int GetPoint(UISkillPointTypes type) {
			int result = 0;
			if (AwardedPoints.IsValid() && AwardedPoints.ContainsKey(type)) {
				result += AwardedPoints[type];
			}

			if (RemainingPoint.IsValid() && RemainingPoint.ContainsKey(type)) {
				result += RemainingPoint[type];
			}

			return result;
		}

		/// <summary>
		/// 스킬 포인트를 차감한다.
		/// </summary>
		public void UseRemainingPoint() {
			// Spends one point from the first positive bucket in the dictionary's key order and
			// records it as awarded for the same source. For example, Remaining {LevelUp: 2}
			// becomes 1 and AwardedPoints[LevelUp] grows by 1. With no positive bucket, nothing is
			// spent and no event is sent.
			if (RemainingPoint.IsValid()) {
				var remainingPointKeys = RemainingPoint.Keys.ToArray();
				for (var x = 0; x < remainingPointKeys.Length; x++) {
					if (RemainingPoint[remainingPointKeys[x]] > 0) {
						RemainingPoint[remainingPointKeys[x]] -= 1;
						AddAwardedPoint(remainingPointKeys[x]);

						Log.Info(LogTags.Skill, $"[GameData] 기술 잔여 포인트를 사용합니다. 잔여 포인트: {GetTotalRemainingPoint()}");
						GlobalEvent.Send(GlobalEventType.GAME_DATA_PLAYER_USE_SKILL_REMAININGPOINT);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Only positive buckets count toward the total.
		/// </summary>
		public int GetTotalRemainingPoint() {
			int points = 0;
			if (RemainingPoint.IsValid()) {
				var remainingPointKeys = RemainingPoint.Keys.ToArray();
				for (var x = 0; x < remainingPointKeys.Length; x++) {
					if (RemainingPoint[remainingPointKeys[x]] > 0) {
						points += RemainingPoint[remainingPointKeys[x]];
					}
				}
			}

			return points;
		}

		public void AddAwardedPoint(UISkillPointTypes type) {
			if (AwardedPoints.ContainsKey(type)) {
				AwardedPoints[type] += 1;
			} else {
				AwardedPoints.Add(type, 1);
			}

			Log.Info(LogTags.Skill,
				$"[GameData] {GameApp.GetSelectedProfile().GetCurrentCharacterClass()}, 캐릭터의 기술 수여 포인트를 더합니다. 수여 포인트: {GetAwardedPoint()}");
		}

		/// <summary>
		/// (합산된) 포인트를 반환한다.
		/// </summary>
		public int GetAwardedPoint() {
			return GetTotalAwardedPoint();
		}

		/// <summary>
		/// Sums the positive awarded buckets across all sources; this total is what gates learning
		/// through RequiredPoint.
		/// </summary>
		private int GetTotalAwardedPoint() {
			int points = 0;
			if (AwardedPoints.IsValid()) {
				var awardedPointKeys = AwardedPoints.Keys.ToArray();
				for (var x = 0; x < awardedPointKeys.Length; x++) {
					if (AwardedPoints[awardedPointKeys[x]] > 0) {
						points += AwardedPoints[awardedPointKeys[x]];
					}
				}
			}

			return points;
		}

		/// <summary>
		/// 레벨업으로 획득한 기술 포인트를 잔여 기술 포인트로 전환시킨다.
		/// </summary>
		private void ConvertAwardedByLevelUpToRemaining() {
			// All awarded points are cleared, but only the LevelUp share goes back into
			// RemainingPoint, and the Item share is dropped. Because the awarded side is already
			// empty, the LevelUp cap in AddRemainingPoint then counts only the remaining LevelUp
			// points.
			if (AwardedPoints.IsValid()) {
				// 현재 레벨업으로 받은 기술 포인트
				int awarded_byLevelUp = 0;
				int awarded_byItem = 0;
				if (AwardedPoints.ContainsKey(UISkillPointTypes.LevelUp)) {
					awarded_byLevelUp = AwardedPoints[UISkillPointTypes.LevelUp];
				}

				if (AwardedPoints.ContainsKey(UISkillPointTypes.Item)) {
					awarded_byItem = AwardedPoints[UISkillPointTypes.Item];
				}

				Log.Info(LogTags.Skill, $"[GameData] 수여한 모든 기술 포인트(LevelUp:{awarded_byLevelUp} + Item:{awarded_byItem})를 초기화합니다.");
				AwardedPoints.Clear();

				// 레벨업으로 받았던 기술 포인트를 돌려준다.
				Log.Info(LogTags.Skill, $"[GameData] 기술 포인트를 사용하여 습득한 기술의 기술 포인트({awarded_byLevelUp})를 돌려받습니다.");

				AddRemainingPoint(UISkillPointTypes.LevelUp, awarded_byLevelUp);
			}
		}

		/// <summary>
		/// Sums Price times PurchasedLevel over purchased skills that have an Index other than "P";
		/// nothing is changed. For example, Price 100 with PurchasedLevel 3 adds 300.
		/// </summary>
		public int ExchangePaidSkills() {
			if (!Skills.IsValid()) {
				return 0;
			}

			int returnAmmount = 0;
			for (var x = Skills.Count - 1; x >= 0; x--) {
				SkillData skillData = JsonDataManager.FindSkillDataClone(Skills[x].Name);
				if (skillData.IsValid() && !string.IsNullOrEmpty(skillData.Index) &&
				    skillData.Index != "P" && Skills[x].PurchasedLevel > 0) {
					returnAmmount += skillData.Price * Skills[x].PurchasedLevel;
				}
			}

			return returnAmmount;
		}

		#endregion

		/// <summary>
		/// 인게임 스킬 정보 초기화
		/// </summary>
		public void RemoveIngameData(CharacterNames characterName) {
			// The lists are cleared without unassign or remove events, and no save is made, unlike
			// ResetAllSkill; the free skills are then learned again from an empty state.
			Skills.Clear();
			AwardedPoints.Clear();
			RemainingPoint.Clear();

			IsResetSkill = false;

			LearnFreeSkillOfCharacter(characterName);
			Log.Info(LogTags.Skill, $"[GameData] 인게임 기술 정보를 초기화합니다.");
		}

		/// <summary>
		/// 기본 보유 기술을 담은 스킬 데이터를 생성한다.
		/// </summary>
		public static VCharacterSkill CreateDefault(CharacterNames characterName) {
			// Collections are assigned explicitly before the free skills are learned into the new
			// instance.
			var skillData = new VCharacterSkill() {
				Skills = new List<VSkill>(),
				AwardedPoints = new Dictionary<UISkillPointTypes, int>(),
				RemainingPoint = new Dictionary<UISkillPointTypes, int>()
			};

			skillData.LearnFreeSkillOfCharacter(characterName);

			return skillData;
		}
	}
} // ObmeRix.Data
