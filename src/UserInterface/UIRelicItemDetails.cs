/*
 * Details panel for one relic. Setup loads a cloned relic record by name and, when it is valid,
 * fills the grade background, icon, name, grade/category line, sub-description, base stats,
 * registered skills and synergy icons. It can also show a state-effect panel for a skill with the
 * same name as the relic. Update toggles a synergy panel from the comparison button while the
 * shortcut is in comparison mode. Size and on-screen position are corrected on the frame after
 * Setup, from the inner Rect's height.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace ObmeRix.UserInterface
{
    public class UIRelicItemDetails : UIDetails
    {
        /// <summary>
        /// Extra margin added to Rect's height when RefreshInCanvasPosition computes the highest
        /// allowed y.
        /// </summary>
        private float _canvasInOffset = 20.0f;

        [Title("Assign")]
        public XCanvasGroup XCanvasGroup;
        public Image GradeBackground;
        public Image ItemIcon;
        public UILocalizedText NameText;
        public UILocalizedText GradeCategoryText;
        public UILocalizedText SubDescriptionText;
        public UICharacterRelicBaseStat[] BaseStats;
        public UICharacterRelicBaseSkill[] BaseSkills;
        public UIRelicItemDetailsSynergy[] Synergies;
        public Transform ShortcutTransform;
        public UIShortcutElement ShortcutElement;
        public UIStateEffectDetailsLayout StateEffectDetailsLayout;
        public UISynergyDetailsLayout SynergyDetailsLayout;

        /// <summary>
        /// The last record loaded by Setup. Every fill helper and the synergy and state-effect
        /// calls read it.
        /// </summary>
        private RelicData _relicData;

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponentInChildren<XCanvasGroup>();
            GradeBackground = this.FindComponent<Image>("Rect");
            ItemIcon = this.FindComponent<Image>("Rect/Item Image/Image");
            NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
            GradeCategoryText = this.FindComponent<UILocalizedText>("Rect/Grade and SubCategorie Text");
            SubDescriptionText = this.FindComponent<UILocalizedText>("Rect/SubDescription Text");
            BaseStats = GetComponentsInChildren<UICharacterRelicBaseStat>();
            BaseSkills = GetComponentsInChildren<UICharacterRelicBaseSkill>();
            Synergies = GetComponentsInChildren<UIRelicItemDetailsSynergy>();
            ShortcutTransform = this.FindComponent<Transform>("Rect/#Shortcuts");
            ShortcutElement = GetComponentInChildren<UIShortcutElement>();
            StateEffectDetailsLayout = GetComponentInChildren<UIStateEffectDetailsLayout>();
            SynergyDetailsLayout = GetComponentInChildren<UISynergyDetailsLayout>();
        }

        public void Update()
        {
            // Polled every frame. It acts only when the shortcut is in comparison mode, set by
            // SetPreview, and the comparison button goes down this frame; it then toggles the
            // synergy panel.
            if (ShortcutElement.Name == ActionNames.Comparison && Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown))
            {
                // Any open popup blocks the toggle, leaving the synergy panel as it is.
                if (UIManager.Instance.PopupManager.IsOpenPopup)
                {
                    return;
                }

                if (SynergyDetailsLayout.Showable)
                {
                    DespawnSynergyDetails();
                }
                else
                {
                    SpawnSynergyDetails();
                }
            }
        }

        /// <summary>
        /// 유물 이름으로 유물을 찾아서 갱신
        /// </summary>
        public void Setup(RelicNames relicName, bool lockStateDetails = false)
        {
            // Both anchors at zero pin the panel to its parent's bottom-left corner, so its
            // anchored y grows upward from there. RefreshInCanvasPosition compares that y with a
            // limit based on Screen.height.
            if (rectTransform != null)
            {
                rectTransform.anchorMin = Vector2.zero;
                rectTransform.anchorMax = Vector2.zero;
            }

            // Setup hides the shortcut row, so SetPreview or SetChangeShortcut must be called
            // after Setup for the row to show.
            ShortcutTransform.gameObject.SetActive(false);

            XCanvasGroup.FadeInDelay(0.3f, 0.1f);

            SetExcelData(relicName);

            // When the record is invalid, nothing below runs: the panel fades in with the previous
            // relic's contents, and no size or position correction is scheduled.
            if (TryValidData())
            {
                SetGradeBackground();
                SetItemIcon();
                SetNameText();
                SetGradeCategoryText();
                SetDescriptionText();
                SetBaseStats();
                SetSynergy();

                // The state-effect panel is set up only when the caller does not lock it; the
                // synergy panel is never opened from here.
                if (!lockStateDetails)
                {
                    ShowStateEffectDetails();
                }

                // Deferred one frame so that RefreshParentSize reads Rect's height after the texts
                // and rows set above have been applied.
                CoroutineNextFrame(RefreshPoint);
            }
        }

        private void SetExcelData(RelicNames relicName)
        {
            _relicData = JsonDataManager.FindRelicDataClone(relicName);
        }

        private bool TryValidData()
        {
            if (_relicData.IsValid())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Comparison is the only action Update reacts to, so this call enables the synergy toggle.
        /// </summary>
        public void SetPreview()
        {
            ShortcutTransform.gameObject.SetActive(true);
            ShortcutElement.TextString = "ViewSynergy";
            ShortcutElement.Refresh(ActionNames.Comparison);
        }

        /// <summary>
        /// Equip mode turns off the Update toggle, because Update checks for
        /// ActionNames.Comparison.
        /// </summary>
        public void SetChangeShortcut()
        {
            ShortcutTransform.gameObject.SetActive(true);
            ShortcutElement.TextString = "Change";
            ShortcutElement.Refresh(ActionNames.Equip);
        }

        private void SetGradeBackground()
        {
            GradeBackground.SetSprite(_relicData.Grade.GetRelicItemSlotGradeName(), false);
        }

        private void SetItemIcon()
        {
            ItemIcon.SetSprite(_relicData.Name.GetSpriteName(), true);
        }

        private void SetNameText()
        {
            string colorGradeString = _relicData.Grade.ToColorGradeString(_relicData.Name.GetString());
            NameText.SetText(colorGradeString);
        }

        private void SetGradeCategoryText()
        {
            // Builds the grade text and the "Artifact" string joined by one space, then applies
            // the same grade formatting used for the name.
            string name = _relicData.Grade.GetString() + " " + JsonDataManager.FindStringClone("Artifact");
            string gradeCategory = _relicData.Grade.ToColorGradeString(name);
            GradeCategoryText.SetText(gradeCategory);
        }

        private void SetDescriptionText()
        {
            string subDescription = string.Empty;

            // FruitOfGrowth shows its sub-description only if the selected character has at least
            // one of the relic's registered skills; otherwise the text stays empty. RootOfAvarice
            // and all other relics always show theirs.
            switch (_relicData.Name)
            {
                case RelicNames.FruitOfGrowth:
                    VCharacter characterInfo = GameApp.GetSelectedCharacter();
                    if (characterInfo != null)
                    {
                        // The loop keeps running after a match; a later match just assigns the
                        // same string again.
                        for (int i = 0; i < _relicData.RegisterSkills.Length; i++)
                        {
                            SkillNames registerSkillName = _relicData.RegisterSkills[i];

                            if (registerSkillName != SkillNames.None
                                    && characterInfo.Skill.Find(registerSkillName) != null)
                            {
                                subDescription = _relicData.Name.GetSubDescString();
                            }
                        }
                    }
                    break;

                case RelicNames.RootOfAvarice:
                    // Converts the relic name to the essence with the same name and calls
                    // GetRemainingKill for it before taking the sub-description.
                    EssenceNames essenceName = _relicData.Name.ToString().ConvertTo<EssenceNames>();
                    EssenceHandler.GetRemainingKill(essenceName);
                    subDescription = _relicData.Name.GetSubDescString();
                    break;

                default:
                    subDescription = _relicData.Name.GetSubDescString();
                    break;
            }

            // An empty string clears the text when no case assigned one.
            SubDescriptionText.SetText(subDescription);
        }

        private void SetBaseStats()
        {
            // All stat and skill rows are hidden first, so a record without stats or skills does
            // not leave rows from the previous relic visible.
            Clear();

            if (!_relicData.IsValid())
            {
                return;
            }

            if (_relicData.BaseStats.IsValidArray())
            {
                for (int i = 0; i < BaseStats.Length; i++)
                {
                    // Row i shows stat i with the value at the same index in BaseStatValues. E.g.
                    // with 3 stats and 5 rows, rows 0-2 are shown and rows 3-4 are hidden.
                    if (_relicData.BaseStats.Length > i)
                    {
                        BaseStats[i].SetActive(true);
                        BaseStats[i].Refresh(_relicData.BaseStats[i], _relicData.BaseStatValues[i]);
                    }
                    else
                    {
                        BaseStats[i].SetActive(false);
                    }
                }
            }

            if (_relicData.RegisterSkills.IsValidArray())
            {
                for (int i = 0; i < BaseSkills.Length; i++)
                {
                    // Skill rows follow the same rule: row i shows registered skill i, and rows
                    // past the skill count are hidden.
                    if (_relicData.RegisterSkills.Length > i)
                    {
                        BaseSkills[i].SetActive(true);
                        BaseSkills[i].Refresh(_relicData.RegisterSkills[i]);
                    }
                    else
                    {
                        BaseSkills[i].SetActive(false);
                    }
                }
            }
        }

        private void SetSynergy()
        {
            // Loops over the icon slots; slots beyond the relic's synergy count or holding None
            // are hidden, and synergies beyond the slot count are not shown.
            for (int i = 0; i < Synergies.Length; i++)
            {
                if (_relicData.Synergies.Length > i && _relicData.Synergies[i] != RelicSynergyNames.None)
                {
                    Synergies[i].gameObject.SetActive(true);
                    Synergies[i].Refresh(_relicData.Synergies[i]);
                }
                else
                {
                    Synergies[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides only the stat and skill rows; synergy icons are handled separately by SetSynergy.
        /// </summary>
        private void Clear()
        {
            for (int i = 0; i < BaseStats.Length; i++)
            {
                BaseStats[i].SetActive(false);
            }

            for (int i = 0; i < BaseSkills.Length; i++)
            {
                BaseSkills[i].SetActive(false);
            }
        }

        private void SpawnSynergyDetails()
        {
            SynergyDetailsLayout.Setup(_relicData.Name);
        }

        public void DespawnSynergyDetails()
        {
            SynergyDetailsLayout.Despawn();
        }

        public void ShowStateEffectDetails()
        {
            // Converts the relic name to the skill with the same name. A result of None means no
            // state-effect panel is set up.
            SkillNames skillName = _relicData.Name.ToString().ConvertTo<SkillNames>();
            if (skillName != SkillNames.None)
            {
                StateEffectDetailsLayout.Setup(skillName);
            }
        }

        /// <summary>
        /// Both side panels are despawned before the base close runs.
        /// </summary>
        public override void CloseWithFailure()
        {
            HideStateEffectDetails();
            DespawnSynergyDetails();
            base.CloseWithFailure();
        }

        public void HideStateEffectDetails()
        {
            StateEffectDetailsLayout.Despawn();
        }

        private void RefreshPoint()
        {
            RefreshParentSize();
            RefreshInCanvasPosition();
        }

        private void RefreshParentSize()
        {
            if (Rect != null)
            {
                // Keeps this panel's width and copies only the inner Rect's height, e.g. a 300x120
                // panel with a 400-high Rect becomes 300x400.
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, Rect.sizeDelta.y);
            }
        }

        private void RefreshInCanvasPosition()
        {
            // maxY is derived from the screen height and Rect's height plus _canvasInOffset. Only
            // a y above maxY is clamped down to it; x and z are kept, and lower positions pass
            // unchanged.
            float maxY = TSValueEx.GetDifference(Screen.height, Rect.sizeDelta.y + _canvasInOffset);
            Vector3 position = anchoredPosition3D;
            if (position.y > maxY)
            {
                position = position.ApplyY(maxY);
            }
            anchoredPosition3D = position;
        }
    }
}
