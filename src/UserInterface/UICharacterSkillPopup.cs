/*
 * Skill tree popup for the selected character. Open fills the remaining-points, awarded-points and
 * gold texts, then spawns the contents under Panel if needed and sets them up for the profile's
 * current class. At start, Panel is shifted down according to the highest skill category that can
 * still be learned. One skill details panel is held at a time, and the remaining points decide
 * which Setup overload it gets. Skill and level events refresh the texts, a reset refreshes the
 * slots, and closing closes the contents and the details panel.
 */
using TMPro;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 플레이어 캐릭터 스킬을 선택한다.
    /// </summary>
    public class UICharacterSkillPopup : UIPopup
	{
		public UIPopupPanelScroll       Panel;
        public UISkillTreeShortcutGroup ShortcutGroup;
        public UISkillTreePadCursor     PadCursor;

		public TextMeshProUGUI SkillPointText;
        public TextMeshProUGUI AwardedPointText;
        public TextMeshProUGUI GoldText;

        /// <summary>
        /// The single details panel currently shown. SpawnDetails closes the previous one before
        /// assigning, and both despawn methods set it back to null.
        /// </summary>
        private UISkillDetails _details = null;
        // Property

        public VProfile ProfileInfo
        {
            get
            {
                // These properties read the current selection on every access, so nothing goes
                // stale when the selection changes.
                return GameApp.GetSelectedProfile();
            }
        }

        public VCharacter CharacterInfo
        {
            get
            {
                return GameApp.GetSelectedCharacter();
            }
        }

        public CharacterClasses ClassName
        {
            get
            {
                // The class comes from the profile's current character class, not from
                // CharacterInfo.
                return ProfileInfo.GetCurrentCharacterClass();
            }
        }

        /// <summary>
        /// Created by SetupContents on first use and kept after closing, so later opens reuse the
        /// same object and only call Setup again.
        /// </summary>
        public UIClassSkillPopupContents PopupContents { get; set; }
        public bool IsFirstOpen { get; set; }

        // Core Method - XBehaviour

		/// <summary>
		/// XBehaviour의 모든 패널을 찾아 초기화를 합니다.
		/// </summary>
		public override void AutoGetComponents()
		{
			Panel				= this.FindComponent<UIPopupPanelScroll>("Rect/Mask/Panel");
			SkillPointText		= this.FindComponent<TextMeshProUGUI>("Rect/Skill Point/Skill Point Text");
			AwardedPointText    = this.FindComponent<TextMeshProUGUI>("Rect/Skill Point/Awarded Point Text");
			GoldText            = this.FindComponent<TextMeshProUGUI>("Rect/#RightDown/Gold Text");

			ShortcutGroup		= GetComponentInChildren<UISkillTreeShortcutGroup>();			
			PadCursor			= GetComponentInChildren<UISkillTreePadCursor>();
		}

		protected override void OnStart()
        {
			base.OnStart();

			// The panel position is set here at start, not in Open.
			RefreshPanelPosition();
		}

		public override void LogicUpdate()
        {
			base.LogicUpdate();

			// The panel and the shortcut group get their per-frame updates from the popup's own
			// LogicUpdate.
			Panel.LogicUpdate();
			ShortcutGroup.LogicUpdate();
		}

		/// <summary>
		/// 기술 트리를 엽니다.
		/// </summary>
		public override void Open()
        {
			base.Open();

			Log.Info(LogTags.UI_Skill, "기술 트리 팝업을 엽니다.");

			// The texts are filled before the contents are set up.
			SetSkillPoint();
			SetGoldText();
			SetAwardedPointText();
			SetupContents();

			// The shortcut group may be missing, so the call is guarded.
			ShortcutGroup?.OnOpen();
		}

		public override void OnClose(bool result)
		{
			// Teardown happens only when contents exist. The contents are closed but the reference
			// is kept for reuse, while the details panel is despawned and forgotten.
			if (PopupContents != null)
            {
				PopupContents.Close();
				DespawnDetials();
			}

			base.OnClose(result);
		}

		public void SetupContents()
        {
			// With no class set, it returns before spawning anything, so no slots are set up.
			if (ClassName == CharacterClasses.None)
			{
				Log.Warning(LogTags.UI_Skill, "기술 트리의 캐릭터 직업이 설정되지 않았습니다. 슬롯을 갱신하지 못합니다.");
				return;
			}

			if (PopupContents == null)
            {
				Log.Info(LogTags.UI_Skill, "기술 트리의 슬롯이 내용 오브젝트를 생성합니다.");
				// The contents are spawned as a child of Panel, so they move with Panel's anchored
				// position.
				PopupContents = ResourcesManager.SpawnSkillPopupContents(Panel.transform);
			}

			// Checked again because spawning can yield null.
			if (PopupContents != null)
			{
				Log.Info(LogTags.UI_Skill, "기술 트리의 슬롯을 설정합니다.");

				PopupContents.Setup(ClassName, this);
			}
		}

        private void SetSkillPoint()
        {
			if (CharacterInfo != null)
			{
				int remainingPoint = CharacterInfo.Skill.GetTotalRemainingPoint();

				SkillPointText.SetText(remainingPoint.ToString());				

				Log.Info(LogTags.UI_Skill, $"남은 기술 포인트({remainingPoint.ToSelectString()})를 설정합니다.");
			}
		}

		private void SetAwardedPointText()
		{
			if (CharacterInfo != null)
			{
				// The localized label goes on the first line and the awarded count over 70 on the
				// second.
				string content = JsonDataManager.FindStringClone("AwardedPoints");
				int awardedPoints = CharacterInfo.Skill.GetAwardedPoint();
				string arward;
				// A positive count is tinted with the Increase color and zero or less is plain,
				// e.g. 5 gives the label, a newline, a colored 5 and then /70.
				if (CharacterInfo.Skill.GetAwardedPoint() > 0)
				{
					arward = StringColorTypes.Increase.ToColorValueString(awardedPoints.ToString());

				}
				else
				{
					arward = awardedPoints.ToString();
				}

				string valueString = string.Format("{0}\n{1}/{2}", content, arward, 70);

				AwardedPointText.SetText(valueString);

				Log.Info(LogTags.UI_Skill, $"수여한 기술 포인트({awardedPoints.ToSelectString()})를 설정합니다.");
			}
		}

		private void SetGoldText()
        {
			int gold = ProfileInfo.Currency.Find(CurrencyNames.Gold);

			GoldText.SetText(gold.ToString());
		}

        private void RefreshPanelPosition()
        {
			if (Panel != null)
            {
				// Categories are checked from Ultimate down to Core, and the first learnable one
				// wins. The y offset is -68 times a factor: Ultimate -3332, Power -2448, Assistant
				// -1768, Core -884, none 0.
				if (CharacterInfo.Skill.CheckLearnableSkill(SkillCategories.Ultimate))
                {
					Panel.anchoredPosition3D = Vector3.up * -68f * 49;

				}
				else
				if (CharacterInfo.Skill.CheckLearnableSkill(SkillCategories.Power))
				{
					Panel.anchoredPosition3D = Vector3.up * -68f * 36;

				}
				else
				if (CharacterInfo.Skill.CheckLearnableSkill(SkillCategories.Assistant))
				{
					Panel.anchoredPosition3D = Vector3.up * -68f * 26;

				}
				else
				if (CharacterInfo.Skill.CheckLearnableSkill(SkillCategories.Core))
				{
					Panel.anchoredPosition3D = Vector3.up * -68f * 13;

				}
				else
				{
					Panel.anchoredPosition3D = Vector3.zero;
				}
			}
        }

		public UISkillDetails SpawnDetails(SkillNames skillName, Transform parent)
        {
			// Closes the previous panel so that only one exists at a time.
			DespawnDetails();

			var details = UIManager.Instance.DetailsManager.SpawnDetails(UIDetailsNames.CharacterSkill, parent);
			if (details != null)
            {
				_details = details as UISkillDetails;

				// With points left, the extended Setup(skillName, true, 1, 0) is used; otherwise
				// the single-argument overload. SetupDetails applies the same rule.
				if (CharacterInfo.Skill.GetTotalRemainingPoint() > 0)
				{
					_details.Setup(skillName, true, 1, 0);
				}
				else
				{
					_details.Setup(skillName);
				}
			}

			// Returns null when spawning fails, because DespawnDetails has already cleared the
			// field.
			return _details;
		}

		private void DespawnDetails()
        {
			if (_details != null)
            {
				_details.CloseWithFailure();
				_details = null;
			}
		}

		/// <summary>
		/// Reconfigures the existing panel in place for another skill without respawning it. Does
		/// nothing when no panel is shown.
		/// </summary>
		public void SetupDetails(SkillNames skillName)
		{
			if (_details != null)
			{
				if (CharacterInfo.Skill.GetTotalRemainingPoint() > 0)
				{
					_details.Setup(skillName, true, 1, 0);
				}
				else
				{
					_details.Setup(skillName);
				}
			}
		}

        /// <summary>
        /// Same steps as DespawnDetails but public; OnClose uses this one.
        /// </summary>
        public void DespawnDetials()
        {
			if (_details != null)
			{
				_details.CloseWithFailure();
				_details = null;
			}
		}

		// Event

		/// <summary>
		/// 스킬 레벨이 변경되었습니다.
		/// </summary>
		private void OnChangePlayerCharacterSkillLevel(SkillNames skillName, int index)
		{
			// The skill and level arguments are ignored; any skill add or level refresh redraws
			// all three texts.
			SetSkillPoint();
			SetAwardedPointText();
			SetGoldText();
		}

		/// <summary>
		/// 캐릭터의 레벨이 변경되었습니다.
		/// </summary>
		private void OnChangePlayerCharacterLevel()
		{
			// A character level change only redraws the remaining skill points.
			SetSkillPoint();
		}

		/// <summary>
		/// 캐릭터의 스킬을 초기화합니다.
		/// </summary>
		private void OnResetPlayerCharacterSkills()
		{
			// A reset refreshes only the slot elements; the point texts are left as they are.
			PopupContents?.RefreshSlotElements();
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();

			// Both the add event and the level-refresh event go to the same handler.
			GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnChangePlayerCharacterSkillLevel);
			GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnChangePlayerCharacterSkillLevel);
			GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnChangePlayerCharacterLevel);

			GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, OnResetPlayerCharacterSkills);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();

			GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnChangePlayerCharacterSkillLevel);
			GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnChangePlayerCharacterSkillLevel);
			GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnChangePlayerCharacterLevel);

			GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, OnResetPlayerCharacterSkills);
		}
	}
}
