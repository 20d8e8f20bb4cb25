/*
 * Fills a skill tooltip panel from a cloned skill data record, the selected character's skill
 * entry and the player's current level for that skill. Setup is the runtime entry point. It stores
 * the name, data, character entry, level and derived State, hides the panel's parts through Clear,
 * and then runs the Set steps, which re-enable only the parts that apply. Finally it fades the
 * group in and rebuilds the layout on the next frame. Every Set step reads the shared Data, Level,
 * SkillInfo and State, so these must be assigned before any of them runs. When the data lookup
 * fails, the panel shows an empty-slot look instead.
 */
namespace ObmeRix.UserInterface
{
    using Data;
    using Data.Game;
    using Resource;
    using TMPro;
    using BeldeRen;
    using UnityEngine;
    using UnityEngine.UI;

    public class UISkillDetails : UIDetails
    {
        /// <summary>
        /// Skill shown by the panel. AutoSetting reads its serialized value, and Setup overwrites
        /// it only when the data lookup succeeds.
        /// </summary>
        public SkillNames Name;
        /// <summary>
        /// Player's current level for Name. A value of 0 makes SetDescText use the level-1
        /// description; the level text, description and elements all read it.
        /// </summary>
        private int Level { get; set; }

        /// <summary> 체력소모가 추가되면서 보여줄 레벨 정보 </summary>
        public UISkillState State { get; private set; }

        /// <summary>
        /// Selected character's entry for the skill. When it is null, SetLevelText shows the level
        /// as 1/Max and SetKeyBinding shows nothing.
        /// </summary>
        private VSkill SkillInfo { get; set; }
        /// <summary>
        /// Cloned data record that every Set step dereferences, so it must be assigned before any
        /// of them is called.
        /// </summary>
        private SkillData Data { get; set; }

        public XCanvasGroup XCanvasGroup;

        public UISkillDetailsController Controller;
        public Image SynergyPanel;
        public Image SkillIcon;
        public Image[] AttributeBackgrounds;
        public UISkillDetailsAttribute Attribute1;
        public UISkillDetailsAttribute Attribute2;
        public UISkillDetailsElement[] Elements;
        public UILocalizedText NameText;
        public TextMeshProUGUI LevelText;
        public UILocalizedText CateogryText;
        public UISkillDetailsResource ResourceText;
        public UILocalizedText DescText;
        public UILocalizedText WarningText;
        public UIShortcutElement KeyBindingShortcut;
        public UIStateEffectDetailsLayout StateEffectDetailsLayout;
        public ContentSizeFitter SizeFitter;

        /// <summary>
        /// When true, SetWarning returns at once, so the warning keeps whatever visibility it
        /// already had.
        /// </summary>
        public bool IgnoreWarningText;

        /// <summary>
        /// Both properties are re-read from GameApp on each access, so they always follow the
        /// current selection instead of a cached one.
        /// </summary>
        private VProfile ProfileInfo => GameApp.GetSelectedProfile();
        private VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        /// <summary>
        /// Lookups use fixed child paths under "Rect", so renaming or moving a child in the prefab
        /// hierarchy breaks the matching reference.
        /// </summary>
        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponentInChildren<XCanvasGroup>();
            NameText = this.FindComponent<UILocalizedText>("Rect/#First Lines/Line_1/Name Text");
            SynergyPanel = this.FindComponent<Image>("Rect/#First Lines/Line_1/Synergy Panel");
            SkillIcon = this.FindComponent<Image>("Rect/#First Lines/Line_1/Skill Icon");
            LevelText = this.FindComponent<TextMeshProUGUI>("Rect/#First Lines/Line_1/Level Text");
            CateogryText = this.FindComponent<UILocalizedText>("Rect/#First Lines/Line_1/Skill Cateogry Text");
            ResourceText = GetComponentInChildren<UISkillDetailsResource>();
            DescText = this.FindComponent<UILocalizedText>("Rect/Desc Text");
            KeyBindingShortcut = this.FindComponent<UIShortcutElement>("Rect/#Box In Down/Key Binding Shortcut");
            WarningText = this.FindComponent<UILocalizedText>("Rect/#Box In Down/Warning Text");

            // Two fixed slots: index 0 pairs with Data.Elements[0] and index 1 with
            // Data.Elements[1] in SetElementGround.
            AttributeBackgrounds = new Image[2];
            AttributeBackgrounds[0] = this.FindComponent<Image>("Rect/Attribute1/Attribute Image");
            AttributeBackgrounds[1] = this.FindComponent<Image>("Rect/#Box In Down/Attribute Image");
            Attribute1 = this.FindComponent<UISkillDetailsAttribute>("Rect/#First Lines/Line_1/Attributes/Attribute1");
            Attribute2 = this.FindComponent<UISkillDetailsAttribute>("Rect/#First Lines/Line_1/Attributes/Attribute2");

            Controller = GetComponent<UISkillDetailsController>();
            Elements = GetComponentsInChildren<UISkillDetailsElement>();
            StateEffectDetailsLayout = GetComponentInChildren<UIStateEffectDetailsLayout>();
            SizeFitter = this.FindComponent<ContentSizeFitter>("Rect");
        }

        /// <summary>
        /// Runs for the serialized Name after LoadData. Unlike Setup, it skips Clear, the icon, the
        /// attributes and the state effects, and it leaves SkillInfo, Level and State as they are.
        /// </summary>
        public override void AutoSetting()
        {
            LoadData();
            Data = JsonDataManager.FindSkillDataClone(Name);
            SetNameText();
            SetCateogryText();
            // Zero award and purchase levels mean no "▶ target" preview is drawn.
            SetLevelText(0, 0);
            SetDescText(false);
            SetResourceDetails();
            SetWarning();
            SetKeyBinding();
            SetLine();
            RefreshElements();
        }

        protected override void OnStart()
        {
            base.OnStart();
            DescText?.SetTextColor(TSColors.Description);
        }

        /// <summary>
        /// Shortcut with no next-level description and no award or purchase preview.
        /// </summary>
        public void Setup(SkillNames skillName)
        {
            Setup(skillName, false, 0, 0);
        }

        /// <summary>
        /// awardLevel and purchaseLevel only matter when State is Learnable, and award wins when
        /// both are positive; isShowNextLevel is passed on to the description.
        /// </summary>
        public void Setup(SkillNames skillName, bool isShowNextLevel, int awardLevel, int purchaseLevel)
        {
            var data = JsonDataManager.FindSkillDataClone(skillName);
            if (data.IsValid())
            {
                Name = skillName;
                Data = data;

                SkillInfo = CharacterInfo?.Skill.Find(skillName);
                // Level comes from the player in CharacterManager, not from CharacterInfo, so it
                // can be set even when SkillInfo is null.
                Level = Singleton<CharacterManager>.Instance.Player.Skill.FindLevel(skillName);
                // Must follow the assignment of Data, because GetSkillState reads it.
                LoadSkillState();

                // The Set steps mostly only activate parts. Without Clear, parts from the previous
                // skill, such as a warning, key binding or synergy panel, would stay visible.
                Clear();
                SetNameText();
                SetCateogryText();
                SetLevelText(awardLevel, purchaseLevel);
                SetDescText(isShowNextLevel);
                SetSkillIcon();
                SetResourceDetails();
                SetupAttribute();
                SetWarning();
                SetKeyBinding();
                SetLine();
                ShowStateEffectDetails();
                RefreshElements();
                XCanvasGroup.FadeIn(0.3f, 0.1f);
                // Deferred so the forced layout rebuild runs after this frame's text and
                // activation changes.
                CoroutineNextFrame(RefreshRebuild);
            }
            else
            {
                Log.Warning(LogTags.Skill, $"기술({skillName.ToLogString()})의 데이터를 읽어오지 못합니다. 기술 상세 정보를 설정할 수 없습니다.");
                SetNullSlotDetails();
            }
        }

        /// <summary> 보유기술 상태 읽어옴 </summary>
        private void LoadSkillState()
        {
            if (CharacterInfo != null)
            {
                State = CharacterInfo.Skill.GetSkillState(Data);
            }
        }

        private void RefreshRebuild()
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(Rect);
        }

        /// <summary>
        /// DescText and SkillIcon are not hidden here because later steps always overwrite them;
        /// the state-effect layout is reset separately in ShowStateEffectDetails.
        /// </summary>
        private void Clear()
        {
            NameText?.SetActive(false);
            SynergyPanel?.SetActive(false);
            LevelText?.SetActive(false);
            CateogryText?.SetActive(false);
            for (int i = 0; i < AttributeBackgrounds.Length; i++)
            {
                AttributeBackgrounds[i]?.SetActive(false);
            }

            Attribute1?.SetActive(false);
            Attribute2?.SetActive(false);
            ResourceText?.SetActive(false);
            WarningText?.SetActive(false);
            KeyBindingShortcut?.SetActive(false);
            ClearElements();
        }

        private void SetNameText()
        {
            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(Data.Name));
                NameText.SetActive(true);
            }
        }

        /// <summary>
        /// If the chosen sprite does not load, it falls back to the sprite of the skill's use type.
        /// </summary>
        private void SetSkillIcon()
        {
            Sprite skillIcon = ResourcesManager.LoadSprite(GetSkillIconSpriteName());
            if (skillIcon == null)
            {
                skillIcon = ResourcesManager.LoadSprite(Data.Use.GetSpriteName());
            }

            SkillIcon.SetSprite(skillIcon);
        }

        /// <summary>
        /// Priority is relic, then synergy, then essence, then item, then the skill's own name.
        /// Only the synergy branch shows SynergyPanel, so a skill with both a relic and a synergy
        /// shows the relic icon and keeps the panel hidden.
        /// </summary>
        private string GetSkillIconSpriteName()
        {
            // 유물이 있는 스킬이라면 유물 아이콘 설정
            if (Data.RelicName != RelicNames.None)
            {
                return Data.RelicName.GetSpriteName();
            }
            // 시너지가 있는 스킬이라면 시너지 아이콘 설정
            else if (Data.SynergyName != SynergyNames.None)
            {
                SynergyPanel?.SetActive(true);
                return Data.SynergyName.GetSpriteName();
            }
            // 정수가 있는 스킬이라면 정수 아이콘 설정
            else if (Data.EssenceName != EssenceNames.None)
            {
                return Data.EssenceName.GetSpriteName();
            }
            // 아이템 스킬이라면 아이템 아이콘 설정
            else if (Data.ItemName != ItemNames.None)
            {
                return Data.ItemName.GetSpriteName();
            }

            return Data.Name.GetSpriteName();
        }

        /// <summary>
        /// Relic, synergy, essence and item skills hide the level entirely. For any State other
        /// than AllLearned or Learnable, when SkillInfo exists, the text is left as it was.
        /// </summary>
        private void SetLevelText(int awardLevel, int purchaseLevel)
        {
            if (LevelText == null)
            {
                return;
            }

            // 유물 스킬
            if (Data.RelicName != RelicNames.None)
            {
                LevelText.ResetText();
                LevelText.SetActive(false);
                return;
            }
            // 시너지 스킬
            if (Data.SynergyName != SynergyNames.None)
            {
                LevelText.ResetText();
                LevelText.SetActive(false);
                return;
            }
            // 정수 스킬
            if (Data.EssenceName != EssenceNames.None)
            {
                LevelText.ResetText();
                LevelText.SetActive(false);
                return;
            }
            // 아이템 스킬
            if (Data.ItemName != ItemNames.None)
            {
                LevelText.ResetText();
                LevelText.SetActive(false);
                return;
            }

            // With no character entry, the text is a highlighted 1 over the maximum, for example
            // "1/5".
            if (SkillInfo == null)
            {
                string str = $"{1.ToSelectString()}/{Data.MaxLevel}";
                LevelText.SetText(str, true);
                LevelText.SetActive(true);
                return;
            }

            // 모두 배움
            else if (State == UISkillState.AllLearned)
            {
                string str;
                // Extra levels are the player's Level minus the character's FindTotalLevel. For
                // example, Level 5, total 3 and Max 10 give "5(+2)/10"; at 0 or below the text is
                // just "5/10".
                int upgradeLevel = Level - CharacterInfo.Skill.FindTotalLevel(Name);

                // 상승 레벨이 있을 경우
                if (upgradeLevel > 0)
                {
                    str = $"{Level}" +
                        $"(+{ColorStringEx.ToColorString(upgradeLevel, TSColors.AdditionalLevel)})" +
                        $"/{Data.MaxLevel}";
                }
                // 상승 레벨이 없을 경우
                else
                {
                    str = $"{Level}/{Data.MaxLevel}";
                }

                LevelText.SetText(str, true);
                LevelText.SetActive(true);
                return;
            }
            // 배울 수 있음
            else if (State == UISkillState.Learnable)
            {
                // With award or purchase levels, the target is Level plus those levels, capped at
                // MaxLevel. For example, Level 3, award 4 and Max 5 give min(7, 5) = 5, shown as
                // "3 ▶ 5/5".
                int upgradeLevel = Level - CharacterInfo.Skill.FindTotalLevel(Name);

                if (upgradeLevel > 0)
                {
                    // 보상으로 레벨업 할 경우
                    if (awardLevel > 0)
                    {
                        int highlightLevel = Mathf.Min(Level + awardLevel, Data.MaxLevel);
                        string str = $"{Level}" +
                            $"(+{ColorStringEx.ToColorString(upgradeLevel, TSColors.AdditionalLevel)})" +
                            $" ▶ {ColorStringEx.ToColorString(highlightLevel, TSColors.Select)}" +
                            $"(+{ColorStringEx.ToColorString(upgradeLevel, TSColors.AdditionalLevel)})" +
                            $"/{Data.MaxLevel}";
                        LevelText.SetText(str, true);
                        LevelText.SetActive(true);
                    }
                    // 구매로 레벨업 할 경우
                    else if (purchaseLevel > 0)
                    {
                        int highlightLevel = Mathf.Min(Level + purchaseLevel, Data.MaxLevel);
                        string str = $"{Level}" +
                            $"(+{ColorStringEx.ToColorString(upgradeLevel, TSColors.AdditionalLevel)})" +
                            $" ▶ {ColorStringEx.ToColorString(highlightLevel, TSColors.Select)}" +
                            $"(+{ColorStringEx.ToColorString(upgradeLevel, TSColors.AdditionalLevel)})" +
                            $"/{Data.MaxLevel}";
                        LevelText.SetText(str, true);
                        LevelText.SetActive(true);
                    }
                    // 보상 아무것도 없을 경우
                    else
                    {
                        // With no award or purchase, the current level itself is highlighted
                        // instead of a "▶ target".
                        string str = $"{ColorStringEx.ToSelectString(Level)}" +
                            $"(+{ColorStringEx.ToColorString(upgradeLevel, TSColors.AdditionalLevel)})" +
                            $"/{Data.MaxLevel}";
                        LevelText.SetText(str, true);
                        LevelText.SetActive(true);
                    }
                }
                else
                {
                    // 보상으로 레벨업 할 경우
                    if (awardLevel > 0)
                    {
                        int highlightLevel = Mathf.Min(Level + awardLevel, Data.MaxLevel);
                        string str = $"{Level}" +
                            $" ▶ {ColorStringEx.ToColorString(highlightLevel, TSColors.Select)}" +
                            $"/{Data.MaxLevel}";
                        LevelText.SetText(str, true);
                        LevelText.SetActive(true);
                    }
                    // 구매로 레벨업 할 경우
                    else if (purchaseLevel > 0)
                    {
                        int highlightLevel = Mathf.Min(Level + purchaseLevel, Data.MaxLevel);
                        string str = $"{Level}" +
                            $" ▶ {ColorStringEx.ToColorString(highlightLevel, TSColors.Select)}" +
                            $"/{Data.MaxLevel}";
                        LevelText.SetText(str, true);
                        LevelText.SetActive(true);
                    }
                    else
                    {
                        string str = $"{ColorStringEx.ToSelectString(Level)}" +
                            $"/{Data.MaxLevel}";
                        LevelText.SetText(str, true);
                        LevelText.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Shown only when the Owners array is valid; otherwise the text keeps its previous
        /// visibility.
        /// </summary>
        private void SetCateogryText()
        {
            if (CateogryText != null)
            {
                // 캐릭터 전용 스킬일 경우
                if (Data.Owners.IsValidArray())
                {
                    CateogryText.SetActive(true);
                    CateogryText.SetText(StringGetter.GetString(Data.Category));
                }
            }
        }

        /// <summary>
        /// Only the first hitmark is read, and the resource text appears only when its restore
        /// value is above 0.
        /// </summary>
        private void SetResourceDetails()
        {
            if (Data.Hitmarks.IsValidArray())
            {
                HitmarkAsset hitmark = ScriptableDataManager.FindHitmark(Data.Hitmarks[0]);
                if (hitmark.IsValid())
                {
                    float resource = hitmark.Data.RestoreResourceValue;
                    if (resource > 0)
                    {
                        ResourceText.SetActive(true);
                        ResourceText.SetText(resource);
                    }
                }
            }
        }

        /// <summary>
        /// The default font is reapplied first because SetNullSlotDetails changes its size, style
        /// and alignment. An item skill shows the owned item's description when the inventory has
        /// that item. Otherwise Level 0 uses the level-1 text, MaxLevel uses the current level
        /// without the next-level flag, and any level in between passes isShowNextLevel through.
        /// </summary>
        public void SetDescText(bool isShowNextLevel)
        {
            if (DescText != null)
            {
                // 기본 디스크립션 폰트 설정
                SetDefaultDescriptionFontSetting();

                string desc;
                if (Data.ItemName != ItemNames.None)
                {
                    var item = ProfileInfo.Inventory.FindItem(Data.ItemName);
                    if (item != null)
                    {
                        desc = item.GetDescString();
                        DescText.SetText(desc);
                        return;
                    }
                }

                if (Level == 0)
                {
                    desc = StringGetter.GetDescString(Data.Name, 1);
                }
                else if (Level == Data.MaxLevel)
                {
                    desc = StringGetter.GetDescString(Data.Name, Level);
                }
                else
                {
                    desc = StringGetter.GetDescString(Data.Name, Level, isShowNextLevel);
                }

                DescText.SetText(desc);
            }
        }

        /// <summary>
        /// Both icons are hidden first, so a skill with no elements shows none, and one with a
        /// single element hides Attribute2.
        /// </summary>
        private void SetupAttribute()
        {
            DeactiveAttributeIcons();
            if (Data.Elements.IsValidArray())
            {
                SetAttributeBackGround();
                SetAttributeIcon();
            }
        }

        private void SetAttributeBackGround()
        {
            for (int i = 0; i < Data.Elements.Length; i++)
            {
                SetElementGround(i);
            }
        }

        /// <summary>
        /// Guarded so an element index beyond either array is skipped. Because the array holds two
        /// slots, at most two backgrounds are shown, and a background whose sprite fails to load is
        /// hidden.
        /// </summary>
        private void SetElementGround(int index)
        {
            if (AttributeBackgrounds != null && Data.Elements.Length > index && AttributeBackgrounds.Length > index)
            {
                Sprite elementGround = ResourcesManager.LoadSprite(Data.Elements[index].GetSpriteBackgroundName());
                if (elementGround != null)
                {
                    AttributeBackgrounds[index].SetSprite(elementGround, preserveAspect: false);
                    AttributeBackgrounds[index].SetActive(true);
                }
                else
                {
                    AttributeBackgrounds[index].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Elements after the second have no icon slot and are ignored.
        /// </summary>
        private void SetAttributeIcon()
        {
            for (int i = 0; i < Data.Elements.Length; i++)
            {
                if (i == 0)
                {
                    Attribute1.SetActive(true);
                    Attribute1.Refresh(Data.Elements[i]);
                }
                else if (i == 1)
                {
                    Attribute2.SetActive(true);
                    Attribute2.Refresh(Data.Elements[i]);
                }
            }
        }

        private void DeactiveAttributeIcons()
        {
            Attribute1.SetActive(false);
            Attribute2.SetActive(false);
        }

        /// <summary>
        /// Only Learnable and Unlearnable get a warning, with text chosen by State.
        /// </summary>
        private void SetWarning()
        {
            if (IgnoreWarningText)
            {
                return;
            }
            // 배우지 않았음 | 악조건
            if (State == UISkillState.Learnable || State == UISkillState.Unlearnable)
            {
                WarningText.SetText(StringGetter.GetWarningString(State));
                WarningText.SetActive(true);
            }
        }

        /// <summary>
        /// A shortcut needs a running GameApp, a character entry, an Active or SelectActive use
        /// type, and an assigned action. Otherwise it stays as Clear left it.
        /// </summary>
        private void SetKeyBinding()
        {
            if (GameApp.Instance == null)
            {
                return;
            }

            if (SkillInfo != null)
            {
                // 액티브 기술
                if (Data.Use == SkillUseTypes.Active || Data.Use == SkillUseTypes.SelectActive)
                {
                    if (SkillInfo.ActionName != ActionNames.None)
                    {
                        KeyBindingShortcut.Refresh(SkillInfo.ActionName);
                        KeyBindingShortcut.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Active and SelectActive skills get the large line layout from the controller; every
        /// other use type gets the default.
        /// </summary>
        private void SetLine()
        {
            if (Controller != null)
            {
                // 사용타입이 액티브일 경우 두번째 라인을 키움
                if (Data.Use == SkillUseTypes.Active || Data.Use == SkillUseTypes.SelectActive)
                {
                    Controller.LargeSizeFirstLine();
                    return;
                }

                Controller.DefaultSizeFirstLine();
            }
        }

        /// <summary>
        /// Shown when the skill data is invalid. Only the description style, the icon and the
        /// description text change here.
        /// </summary>
        private void SetNullSlotDetails()
        {
            // 빈 슬롯 디스크립션 폰트 설정
            SetNullDescriptionFontSetting();

            var loadSkillSlotNullIcon = ResourcesManager.LoadSprite("ui_skill_tree_active_icon_panel");
            SkillIcon.SetSprite(loadSkillSlotNullIcon, preserveAspect: false);
            var desciption = JsonDataManager.FindStringClone("Skill_Details_NullSlot");
            DescText.SetText(desciption);
        }

        private void SetNullDescriptionFontSetting()
        {
            // 폰트 사이즈
            DescText.SetFontSize(22);
            // 글자 스타일 - 굵게
            DescText.SetFontStyle(FontStyles.Bold);
            DescText.SetAlignment(TextAlignmentOptions.Bottom);
        }

        /// <summary>
        /// Restores size 19, top-left alignment and normal style, undoing the 22, bottom and bold
        /// set for the empty slot.
        /// </summary>
        private void SetDefaultDescriptionFontSetting()
        {
            // 폰트 사이즈
            DescText.SetFontSize(19);
            DescText.SetAlignment(TextAlignmentOptions.TopLeft);
            DescText.SetFontStyle(FontStyles.Normal);
        }

        /// <summary>
        /// Each element gets the data, level and state before Refresh, so Refresh draws from the
        /// current skill.
        /// </summary>
        private void RefreshElements()
        {
            if (Elements.IsValid())
            {
                for (int i = 0; i < Elements.Length; i++)
                {
                    Elements[i].SetSkillData(Data);
                    Elements[i].SetCurrentSkillLevel(Level);
                    Elements[i].SetSkillState(State);
                    Elements[i].Refresh();
                }
            }
        }

        private void ClearElements()
        {
            if (Elements.IsValid())
            {
                for (int i = 0; i < Elements.Length; i++)
                {
                    Elements[i].Clear();
                }
            }
        }

        /// <summary>
        /// The layout is despawned first so that Setup starts from an empty layout instead of
        /// stacking onto entries from the previous skill.
        /// </summary>
        public void ShowStateEffectDetails()
        {
            HideStateEffect();
            StateEffectDetailsLayout.Setup(Data.Name);
        }

        private void HideStateEffect()
        {
            StateEffectDetailsLayout.Despawn();
        }
    }
}
