/*
 * Draws and fills the connecting lines of a class skill tree. Setup stores the character's skill
 * info, spawns one line per prerequisite link between slots, and then refreshes the category
 * lines, the sub-category lines and the fill of each skill line. A skill line is drawn from its
 * prerequisite slot, or from its sub-category slot when it has no prerequisites. A line fills only
 * when its skill is learned and its category is learnable. DespawnSkillLines returns every tracked
 * line to the pool, so it is the counterpart of SetupSkillLines.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UISkillLineController : XBehaviour
    {
        /// <summary>
        /// Keyed by the skill at the end of a line; this map drives the fill refresh.
        /// </summary>
        private Dictionary<SkillNames, UISkillTreeLine> _skillLines = new Dictionary<SkillNames, UISkillTreeLine>();
        private List<UISkillTreeLine> _extraSkillLines = new List<UISkillTreeLine>();
        /// <summary>
        /// Set by Setup; every refresh method reads it, so Setup must run before RefreshLines.
        /// </summary>
        private VCharacterSkill _characterSkillInfo;


        [Title("기술 연결선 설정")]
        public UIClassSkillPopupContents Contents;

        public UISkillTreeCategoryLine[] CategoryLines;
        public UISkillTreeSubCategoryLine[] SubCategoryLines;
        public Transform SkillLineParent;

        public override void AutoGetComponents()
        {
            Contents = TSComponentEx.FindFirstParentComponent<UIClassSkillPopupContents>(this);
            CategoryLines = GetComponentsInChildren<UISkillTreeCategoryLine>();
            SubCategoryLines = GetComponentsInChildren<UISkillTreeSubCategoryLine>();
        }

        public void Setup(VCharacterSkill characterSkillInfo)
        {
            Log.Info(LogTags.UI_Skill, "기술 연결선을 설정합니다.");
            _characterSkillInfo = characterSkillInfo;

            // Lines must exist before the fill refresh, which looks them up by skill name.
            SetupSkillLines();
            RefreshCategoryLines();
            RefreshSubCategoryLines();
            RefreshFillAmountOfSkillLines();
        }

        public void DespawnSkillLines()
        {
            foreach (KeyValuePair<SkillNames, UISkillTreeLine> pair in _skillLines)
            {
                // Both collections are emptied so a later Setup can spawn a fresh set without
                // duplicate keys.
                pair.Value.Despawn();
            }
            _skillLines.Clear();
            for (int i = 0; i < _extraSkillLines.Count; i++)
            {
                _extraSkillLines[i].Despawn();
            }
            _extraSkillLines.Clear();
            Log.Info(LogTags.UI_Skill, "모든 기술 선을 등록 해제합니다.");
        }

        private void SetupSkillLines()
        {
            SkillData skillData;
            // A skill already in the map is skipped, so running this again without despawning adds
            // no second set of lines.
            for (int i = 0; i < Contents.DataList.Count; i++)
            {
                if (!_skillLines.ContainsKey(Contents.DataList[i].Name))
                {
                    // SkillData
                    skillData = Contents.DataList[i];

                    // 이 선이 연결한 슬롯
                    UISkillTreeSlot skillSlot = Contents.SlotController.FindSlot(skillData.Name);

                    // 조건이 있는 경우 (어떤 조건 스킬을 배워야 배울 수 있는 스킬)
                    if (skillData.Conditions.IsValidArray())
                    {
                        // Each condition gets its own line. Register keeps only the first one for
                        // this skill in the map, so the lines that follow are spawned and shown but
                        // are not filled; they are kept in a separate list for despawning.
                        for (int j = 0; j < skillData.Conditions.Length; j++)
                        {
                            // 이 선이 연결하고 이어주는 조건(매개채)의 슬롯
                            SkillNames conditionName = skillData.Conditions[j];
                            UISkillTreeSlot conditionSlot = Contents.SlotController.FindSlot(conditionName);

                            // A link is drawn only when both ends have slots in this tree.
                            if (skillSlot != null && conditionSlot != null)
                            {
                                // 생성하려는 스킬 슬롯 선 
                                UISkillTreeLine skillLine = SpawnSkillLine(conditionSlot, skillSlot);
                                // SpawnSkillLine returns null when both slots share a row and
                                // column.
                                if (skillLine != null)
                                {
                                    skillLine.SetSlot(skillSlot);
                                    Register(skillLine);
                                }
                            }
                        }
                    }
                    else
                    {
                        // 조건이 없는 경우 (해당 분류 카테고리에서 하위 스킬의 표식 스킬을 배우거나 표식 스킬이 아닌 경우 등)

                        // 이 선이 연결하고 이어주는 조건(매개채)의 슬롯
                        UISkillTreeSlot conditionSlot = Contents.SlotController.FindSubCategorySlot(skillData.Category, skillData.Use);

                        // With no prerequisites, the line starts from the slot for the skill's
                        // category and use.
                        if (skillSlot != null && conditionSlot != null)
                        {
                            // 생성하려는 스킬 슬롯 선
                            UISkillTreeLine skillLine = SpawnSkillLine(conditionSlot, skillSlot);
                            if (skillLine != null)
                            {
                                skillLine.SetSlot(skillSlot);
                                Register(skillLine);
                            }
                        }
                    }
                }
            }
        }

        public void RefreshLines()
        {
            // Unlike Setup, this does not spawn lines; it only updates the ones already
            // registered.
            RefreshFillAmountOfSkillLines();
            RefreshCategoryLines();
            RefreshSubCategoryLines();
        }

        private void RefreshCategoryLines()
        {
            if (CategoryLines != null)
            {
                for (int i = 0; i < CategoryLines.Length; i++)
                {
                    // Every category line gets the same awarded point total and decides its own
                    // state from it.
                    CategoryLines[i].Setup(_characterSkillInfo.GetAwardedPoint());
                }
            }
        }

        private void RefreshSubCategoryLines()
        {
            if (SubCategoryLines != null)
            {
                for (int i = 0; i < SubCategoryLines.Length; i++)
                {
                    // Each sub-category line is on only while its category passes
                    // DetermineLearnableCategory.
                    if (DetermineLearnableCategory(SubCategoryLines[i].Category))
                    {
                        SubCategoryLines[i].Setup(true);
                    }
                    else
                    {
                        SubCategoryLines[i].Setup(false);
                    }
                }
            }
        }

        private void RefreshFillAmountOfSkillLines()
        {
            SkillNames skillName;
            SkillData skillData;
            VSkill skill;
            UISkillTreeLine skillLine;

            for (int i = 0; i < Contents.DataList.Count; i++)
            {
                skillName = Contents.DataList[i].Name;
                skillData = Contents.DataList[i];

                // 선 UI 오브잭트가 생성되고
                if (_skillLines.ContainsKey(skillName) && DetermineLearnableCategory(skillData.Category))
                {
                    // UI 오브잭트 찾기
                    skillLine = _skillLines[skillName];

                    // 해당 스킬을 배웠나요?
                    skill = _characterSkillInfo.Find(skillName);

                    // 배운 경우 - 선을 채웁니다.
                    if (skill != null && skill.Level > 0)
                    {
                        // Lines that are already filling or full are left alone by
                        // SetLineFillAmount, so repeated refreshes do not restart them.
                        skillLine.SetLineFillAmount(true);
                    }
                    else
                    {
                        // A line whose category is no longer learnable is not visited at all, so
                        // it keeps its last state.
                        skillLine.SetLineFillAmount(false);
                    }
                }
            }
        }

        /// <summary>
        /// 카테고리 배우기 조건을 만족하는지 확인합니다.
        /// </summary>
        private bool DetermineLearnableCategory(SkillCategories category)
        {
            // 해당 기술 계열의 스킬을 한번이라도 배웠나요?
            if (_characterSkillInfo.CheckLearnedSkill(category) == true)
            {
                // 해당 기술 계열의 배우기 조건을 만족하는 지 확인합니다.
                CharacterSkillCategoryData categoryData = JsonDataManager.FindSkillCategoryDataClone(category);
                // Both checks must pass, e.g. RequiredPoint 5 with 4 awarded points gives false
                // even if a skill of that category is learned.
                if (categoryData.IsValid() && _characterSkillInfo.GetAwardedPoint() >= categoryData.RequiredPoint)
                {
                    return true;
                }
            }
            return false;
        }

        private UISkillTreeLine SpawnSkillLine(UISkillTreeSlot conditionSlot, UISkillTreeSlot skillSlot)
        {
            // 무엇의 부모에 ? 조건 스킬 (꼬리)
            UISkillTreeLine skillLine;

            // ---->| 무엇 (열)
            if (conditionSlot.Column > skillSlot.Column)
            {
                // The line is parented to the slot with the lower column and drawn from it; when
                // that slot is the skill, isFlipX is true so the fill is mirrored to run from the
                // prerequisite.
                skillLine = ResourcesManager.SpawnSkillLine(skillSlot.transform);
                skillLine.Setup(skillSlot, conditionSlot, true);
            }
            else if (conditionSlot.Column < skillSlot.Column) // |---->
            {
                skillLine = ResourcesManager.SpawnSkillLine(conditionSlot.transform);
                skillLine.Setup(conditionSlot, skillSlot, false);
            }
            else // ||
            {
                // 무엇 아래 (행)
                if (conditionSlot.Row > skillSlot.Row)
                {
                    // In the same column the slot with the lower row is the parent, with the same
                    // flip rule.
                    skillLine = ResourcesManager.SpawnSkillLine(skillSlot.transform);
                    skillLine.Setup(skillSlot, conditionSlot, true);
                }
                else if (conditionSlot.Row < skillSlot.Row)
                {
                    skillLine = ResourcesManager.SpawnSkillLine(conditionSlot.transform);
                    skillLine.Setup(conditionSlot, skillSlot, false);
                }
                else
                {
                    // Slots at the same row and column have no direction, so no line is spawned.
                    return null;
                }
            }
            return skillLine;
        }

        private void Register(UISkillTreeLine line)
        {
            // Lines whose slot has no skill name are added to neither collection.
            if (line.MySlot.SkillName != SkillNames.None)
            {
                if (!_skillLines.ContainsKey(line.MySlot.SkillName))
                {
                    _skillLines.Add(line.MySlot.SkillName, line);
                    Log.Info(LogTags.UI_Skill, "기술 선을 등록합니다. {0}, {1}", line.MySlot.SkillName, line.GetHierarchyName());
                }
                else
                {
                    _extraSkillLines.Add(line);
                }
            }
        }
    }
}
