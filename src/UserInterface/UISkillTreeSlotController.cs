/*
 * Lays out the skill tree grid and fills it with elements for a given skill list. AutoSetting
 * labels every child slot in column-major order. Setup then indexes slots by label and type,
 * updates the category lines with the character's awarded points, resets slots, and despawns old
 * skill elements. It then starts a coroutine that spawns one element per skill and one per
 * category, spread over several frames. At the end the coroutine turns off the grid layout, sets
 * slot visibility, and flags the popup contents as finished. Category elements persist across
 * Setup calls, keyed by category, while skill elements are rebuilt each time.
 */
using ObmeRix.Data;
using ObmeRix.Resource;
using System;
using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;
using Log = BeldeRen.Log;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeSlotController : XBehaviour
    {
        /// <summary>
        /// Used as the number of slots in each column, since a slot's column is its index divided
        /// by this value.
        /// </summary>
        public int RowCount;

        /// <summary>
        /// Filled by RegisterSlots and never cleared. FindSlot reads it.
        /// </summary>
        private Dictionary<string, UISkillTreeSlot> _skillSlotDictionary = new Dictionary<string, UISkillTreeSlot>();
        private List<UISkillTreeSlot> _categorySlots = new List<UISkillTreeSlot>();
        private List<UISkillTreeSlot> _subCategorySlots = new List<UISkillTreeSlot>();

        public UISkillTreeSlot[] SkillSlots;
        public UIClassSkillPopupContents PopupContents;
        public UISkillTreeCategoryLine[] CategoryLines;
        public GridLayoutGroup Grid;
        public UISkillSlotHandler Handler = new UISkillSlotHandler();

        private readonly Dictionary<SkillNames, UISkillTreeElement> _skillElement =
            new Dictionary<SkillNames, UISkillTreeElement>();

        private readonly Dictionary<SkillCategories, UISkillTreeCategoryElement> _categoryElement =
            new Dictionary<SkillCategories, UISkillTreeCategoryElement>();

        private VCharacter _characterInfo;
        /// <summary>
        /// Resolved lazily from the selected character and cached until Setup clears it.
        /// </summary>
        private VCharacter CharacterInfo => _characterInfo ??= GameApp.GetSelectedCharacter();

        #region Components

        public override void AutoGetComponents()
        {
            SkillSlots = GetComponentsInChildren<UISkillTreeSlot>();
            PopupContents = GetComponentInParent<UIClassSkillPopupContents>();
            CategoryLines = GetComponentsInChildren<UISkillTreeCategoryLine>();
            Grid = GetComponentInChildren<GridLayoutGroup>();
        }

        #endregion Components

        #region Setting

        public override void AutoSetting()
        {
            SetupSkillSlots();
        }

        private void SetupSkillSlots()
        {
            // The integer division happens before the halving. With 30 slots and RowCount 6 there
            // are 5 columns, and 5 × 0.5 = 2.5 rounds to even, giving 2. With 7 columns, 3.5 gives
            // 4.
            int centerColumn = Mathf.RoundToInt(SkillSlots.Length / RowCount * 0.5f);
            for (int i = 0; i < SkillSlots.Length; i++)
            {
                // Column-major layout: for i = 13 with RowCount 6, column = 2 and row = 13 − 12 =
                // 1.
                int column = i / RowCount;
                int row = i - (RowCount * column);
                string index = string.Format(Handler.HorizontalIndex[column] + row.ToString());

                SkillSlots[i].Index = index;
                SkillSlots[i].Column = column;
                SkillSlots[i].Row = row;
                SkillSlots[i].CenterLine = column == centerColumn;
            }
        }

        #endregion Setting

        public void Setup(List<SkillData> skillList)
        {
            // A pooled controller resolves the currently selected character again.
            _characterInfo = null;
            // Registration reads each slot's current type, so only scene-set Category and
            // SubCategory slots land in the category lists.
            RegisterSlots();
            SetupCategoryLines();

            ResetSlots();

            // Empties the skill element dictionary before spawning, so each Setup creates fresh
            // skill elements.
            DespawnAllElements();
            if (skillList.IsValid())
            {
                // Spawning finishes on later frames. PopupContents.IsSpawnSuccessSlot is set when
                // it is done.
                StartXCoroutine(ProcessSpawnElements(skillList));
            }
        }

        /// <summary>
        /// Only skills that already have an element are refreshed; names with no element are
        /// ignored.
        /// </summary>
        public void Refresh(List<SkillData> skillList)
        {
            for (int i = 0; i < skillList.Count; i++)
            {
                if (_skillElement.ContainsKey(skillList[i].Name))
                {
                    _skillElement[skillList[i].Name].Refresh();
                }
            }
        }

        #region Region

        private void RegisterSlots()
        {
            for (int i = 0; i < SkillSlots.Length; i++)
            {
                if (string.IsNullOrEmpty(SkillSlots[i].Index))
                {
                    Log.Error("기술 슬롯에 인덱스가 설정되지 않았습니다. {0}", SkillSlots[i].GetHierarchyPath());
                    continue;
                }

                // If two slots share an index, the first one registered keeps the key.
                if (!_skillSlotDictionary.ContainsKey(SkillSlots[i].Index))
                {
                    _skillSlotDictionary.Add(SkillSlots[i].Index, SkillSlots[i]);
                }

                if (SkillSlots[i].Type == UISkillTreeSlot.SlotTypes.Category)
                {
                    // The containment checks keep repeated Setup calls from adding the same slot
                    // twice.
                    if (_categorySlots.Contains(SkillSlots[i]) == false)
                    {
                        _categorySlots.Add(SkillSlots[i]);
                    }
                }
                else if (SkillSlots[i].Type == UISkillTreeSlot.SlotTypes.SubCategory)
                {
                    if (_subCategorySlots.Contains(SkillSlots[i]) == false)
                    {
                        _subCategorySlots.Add(SkillSlots[i]);
                    }
                }
            }
        }

        private void SetupCategoryLines()
        {
            // Every category line receives the same awarded-point total.
            int totalPoint = CharacterInfo.Skill.GetAwardedPoint();
            for (int i = 0; i < CategoryLines.Length; i++)
            {
                CategoryLines[i].Setup(totalPoint);
            }
        }

        private void ResetSlots()
        {
            for (int i = 0; i < SkillSlots.Length; i++)
            {
                SkillSlots[i].ResetSlot();
            }
        }

        private IEnumerator ProcessSpawnElements(List<SkillData> skillDataList)
        {
            Log.Info(LogTags.UI_Skill, $"기술 슬롯 요소를 설정합니다.");

            int spawnCount = 0;
            // The check below uses ">", so up to 21 spawns happen between yields.
            int spawnMaxCountOnFrame = 20;
            yield return new WaitForEndOfFrame();

            for (int i = 0; i < skillDataList.Count; i++)
            {
                // A skill whose Index matches no registered slot gets no element.
                UISkillTreeSlot skillSlot = FindSlot(skillDataList[i].Index);
                if (skillSlot == null)
                {
                    continue;
                }

                SkillData skillData = skillDataList[i];
                // Because DespawnAllElements emptied the dictionary, this branch only runs for a
                // second list entry with the same Name. That entry re-sets the existing element
                // onto its own slot.
                if (_skillElement.ContainsKey(skillDataList[i].Name) == false)
                {
                    UISkillTreeElement skillElement = SpawnSkillElement(skillSlot, skillData);
                    if (skillElement != null)
                    {
                        _skillElement.Add(skillDataList[i].Name, skillElement);
                        spawnCount++;
                    }
                }
                else
                {
                    _skillElement[skillDataList[i].Name].Setup(skillDataList[i], skillSlot);
                }

                if (spawnCount > spawnMaxCountOnFrame)
                {
                    spawnCount = 0;
                    yield return new WaitForEndOfFrame();
                }
            }

            // 대분류 카테고리 슬롯인 경우
            int totalPoint = CharacterInfo.Skill.GetAwardedPoint();
            for (int i = 0; i < _categorySlots.Count; i++)
            {
                // TryAddCategoryElements returns true only for a newly spawned element; the
                // counter here advances on false results.
                bool isSpawned = TryAddCategoryElements(_categorySlots[i], totalPoint);
                if (isSpawned == false)
                {
                    spawnCount++;
                }

                if (spawnCount > spawnMaxCountOnFrame)
                {
                    spawnCount = 0;
                    yield return new WaitForEndOfFrame();
                }
            }

            // 레이아웃 비활성화
            yield return new WaitForEndOfFrame();
            // Waiting for the end of a frame first lets the GridLayoutGroup place the slots, and
            // disabling it then keeps those positions fixed.
            Grid.enabled = false;
            for (int i = 0; i < SkillSlots.Length; i++)
            {
                SkillSlots[i].SetActiveByType();
            }

            PopupContents.IsSpawnSuccessSlot = true;
        }

        private bool TryAddCategoryElements(UISkillTreeSlot skillSlot, int totalPoint)
        {
            // One element exists per category. Later slots with the same category, or later Setup
            // calls, only re-run Setup on it.
            if (_categoryElement.ContainsKey(skillSlot.Category) == false)
            {
                UISkillTreeCategoryElement categoryElement = ResourcesManager.SpawnCategoryElement(skillSlot.transform);
                if (categoryElement != null)
                {
                    categoryElement.Category = skillSlot.Category;
                    categoryElement.Setup(totalPoint);
                    _categoryElement.Add(skillSlot.Category, categoryElement);
                    return true;
                }
            }
            else
            {
                _categoryElement[skillSlot.Category].Setup(totalPoint);
            }

            return false;
        }

        private UISkillTreeElement SpawnSkillElement(UISkillTreeSlot skillSlot, SkillData skillData)
        {
            UISkillTreeElement skillElement = ResourcesManager.SpawnSkillTreeElement(skillSlot.transform);
            if (skillElement == null)
            {
                return null;
            }

            // Registered with the popup contents before it is set up.
            PopupContents.AddSkillSlot(skillElement);

            if (PopupContents.SkillPopup != null)
            {
                skillElement.SkillPopup = PopupContents.SkillPopup;
            }

            // The slot is set up first, so the element receives a slot already typed as Skill.
            skillSlot.Setup(skillData);
            skillElement.Setup(skillData, skillSlot);
            return skillElement;
        }

        private void DespawnAllElements()
        {
            foreach (KeyValuePair<SkillNames, UISkillTreeElement> pair in _skillElement)
            {
                // Every element is despawned before the dictionary is cleared.
                pair.Value.Despawn();
            }

            _skillElement.Clear();
        }

        #endregion Region

        #region Interface

        public void Refresh()
        {
            for (int i = 0; i < SkillSlots.Length; i++)
            {
                SkillSlots[i].Refresh();
            }
        }

        /// <summary>
        /// Returns null for an empty index, an empty or invalid dictionary, or a label with no
        /// slot.
        /// </summary>
        public UISkillTreeSlot FindSlot(string index)
        {
            if (string.IsNullOrEmpty(index))
            {
                return null;
            }

            if (!_skillSlotDictionary.IsValid())
            {
                return null;
            }

            if (!_skillSlotDictionary.ContainsKey(index))
            {
                return null;
            }

            return _skillSlotDictionary[index];
        }

        public UISkillTreeSlot FindSlot(SkillNames skillName)
        {
            // Resolves the name to its skill data and then looks up the slot by that data's Index.
            SkillData skillData = JsonDataManager.FindSkillDataClone(skillName);
            if (skillData.IsValid())
            {
                return FindSlot(skillData.Index);
            }

            return null;
        }

        /// <summary>
        /// Linear search that returns the first sub-category slot matching both category and use
        /// type.
        /// </summary>
        public UISkillTreeSlot FindSubCategorySlot(SkillCategories category, SkillUseTypes use)
        {
            for (int i = 0; i < _subCategorySlots.Count; i++)
            {
                if (_subCategorySlots[i].Category == category && _subCategorySlots[i].Use == use)
                {
                    return _subCategorySlots[i];
                }
            }

            return null;
        }

        #endregion Interface
    }
}
