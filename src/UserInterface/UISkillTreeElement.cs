/*
 * Runs one pooled skill icon in the skill tree. Setup binds a SkillData to a grid slot and reads
 * the selected character's entry, state and level for the skill. It then draws the level text,
 * background, icon, lock and frame. Pointer enter and exit open and close the details popup and
 * switch the icon's color and hit effect. A left click learns the skill when the character allows
 * it, and global skill events call Refresh so the icon follows changes made elsewhere.
 */
using System.Collections;
using System.Text;
using Lean.Pool;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeElement : TSUIPointerEvent, IPoolable
    {
        /// <summary>
        /// Set from outside; used to spawn, set up and despawn the details panel for this icon.
        /// </summary>
        public UICharacterSkillPopup SkillPopup { get; set; }
        public SkillData SkillData { get; set; }

        public Image BackgroundIcon;

        public Image IconImage;

        public Image FillImage;

        public Image LockIcon;

        public TextMeshProUGUI LevelText;

        /// <summary>
        /// Added to the details position after spawning: y is always added, x only for slots not on
        /// the right side.
        /// </summary>
        public Vector3 DetailsOffset;

        /// <summary>
        /// Passed to the icon's hit effect on every pointer enter and exit.
        /// </summary>
        public float HitEffectBlend = 0.05f;
        public bool IsInPointer { get; private set; }
        public Vector2 SlotPosition { get; set; }

        /// <summary>
        /// Total skill level including bonus levels; Refresh compares it with the newly found level
        /// so the text is rebuilt only when the level changes.
        /// </summary>
        private int _skillLevel;
        /// <summary>
        /// Null while the character has no entry for this skill; the level text and frame are
        /// hidden in that case.
        /// </summary>
        private VSkill _skillInfo;
        private UISkillState _skillState;
        /// <summary>
        /// Converts the slot's row and column to a panel position, and tells whether a column lies
        /// on the right side for placing details.
        /// </summary>
        private readonly UISkillSlotHandler _slotHandler = new UISkillSlotHandler();
        private UISkillTreeSlot _skillSlot;
        private VCharacter _characterInfo;

        /// <summary>
        /// Cached on first use. The cache is cleared in Setup so a pooled instance resolves the
        /// currently selected character again.
        /// </summary>
        private VCharacter CharacterInfo
        {
            get
            {
                _characterInfo ??= GameApp.GetSelectedCharacter();

                return _characterInfo;
            }
        }

        public override void AutoGetComponents()
        {
            BackgroundIcon = this.FindComponent<Image>("#Rect/Background");
            IconImage = this.FindComponent<Image>("#Rect/Icon Image");
            FillImage = this.FindComponent<Image>("#Rect/Fill Image");
            LockIcon = this.FindComponent<Image>("#Rect/Lock Icon");
            LevelText = this.FindComponent<TextMeshProUGUI>("#Rect/Level Text");
        }

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// IsInPointer is set before the refreshes because the hit effect refresh reads it.
        /// </summary>
        public override void OnPointerEnter()
        {
            IsInPointer = true;
            SpawnDetails();
            RefreshSkillIconColor();
            RefreshSkillIconHitEffect();
            RefreshFrame();
            Log.Progress(LogTags.UI_Skill, "{0} 기술 아이콘 영역에 포인터가 들어옵니다.", SkillData.Name.ToLogString());
        }

        public override void OnPointerExit()
        {
            IsInPointer = false;
            SkillPopup.DespawnDetials();
            RefreshSkillIconColor();
            RefreshSkillIconHitEffect();
            RefreshFrame();
            Log.Progress(LogTags.UI_Skill, "{0} 기술 아이콘 영역에서 포인터가 나갑니다.", SkillData.Name.ToLogString());
        }

        /// <summary>
        /// The 0.9 press scale is undone first. Unlearnable and AllLearned skills ignore the click.
        /// </summary>
        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();
            SetIconImageScale(Vector3.one);

            switch (_skillState)
            {
                case UISkillState.Unlearnable:
                case UISkillState.AllLearned:
                    return;
            }

            // Acts only once the left button is no longer held. A point is spent and the skill
            // learned only when TryAdd succeeds; the details and this icon are refreshed either
            // way.
            if (!Input.GetMouseButton(0))
            {
                if (CharacterInfo.Skill.TryAdd())
                {
                    CharacterInfo.Skill.UseRemainingPoint();
                    CharacterInfo.Skill.Learn(SkillData);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Open_Artifact_Slot);
                }

                SkillPopup.SetupDetails(SkillData.Name);
                Refresh();
            }
        }

        public override void OnPointerDownClickLeft()
        {
            base.OnPointerDownClickLeft();
            SetIconImageScale(Vector3.one * 0.9f);
        }

        /// <summary>
        /// Adding a skill and refreshing levels refresh every icon, whatever skill name arrives;
        /// unassigning refreshes only the icon of the named skill.
        /// </summary>
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnPlayerSkillLevelChanged);
            GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnPlayerSkillLevelChanged);
            GlobalEvent<SkillNames>.Register(GlobalEventType.GAME_DATA_UNASSIGN_CHARACTER_SKILL, OnUnregisterCharacterSkill);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<SkillNames>.Unregister(GlobalEventType.GAME_DATA_UNASSIGN_CHARACTER_SKILL, OnUnregisterCharacterSkill);
            GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnPlayerSkillLevelChanged);
            GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnPlayerSkillLevelChanged);
        }

        private void OnUnregisterCharacterSkill(SkillNames skillName)
        {
            if (SkillData.Name == skillName)
            {
                Refresh();
            }
        }

        private void OnPlayerSkillLevelChanged(SkillNames skillName, int skillLevel)
        {
            Refresh();
        }

        /// <summary>
        /// The icon gets its own material once, on wake, before any pointer handler changes its hit
        /// effect settings.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            if (IconImage != null)
            {
                IconImage.CreateCloneMaterial();
            }
        }

        public void OnSpawn()
        {
        }

        /// <summary>
        /// Closes any open details when the icon returns to the pool, but only when a popup was
        /// assigned.
        /// </summary>
        public void OnDespawn()
        {
            SkillPopup?.DespawnDetials();
        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        /// <summary>
        /// A skill with no entry gets level 0, which hides the level text. Icon color and hit
        /// effect are not set here; they change on pointer enter and exit.
        /// </summary>
        public void Setup(SkillData skillData, UISkillTreeSlot skillSlot)
        {
            Log.Info(LogTags.UI_Skill, "기술 슬롯 요소를 설정합니다. {0}", skillData.Name.ToLogString());
            SkillData = skillData;
            SlotPosition = _slotHandler.GetSlotConvertPannel(skillSlot.Row, skillSlot.Column);
            _skillSlot = skillSlot;
            _characterInfo = null;

            _skillInfo = CharacterInfo.Skill.Find(SkillData.Name);
            _skillState = CharacterInfo.Skill.GetSkillState(SkillData);
            _skillLevel = _skillInfo != null ? _skillInfo.GetTotalLevel() : 0;

            SetLevelText();
            SetBackground();
            SetSkillIconSprite();
            SetLockIconSprite();

            RefreshFrame();
        }

        /// <summary>
        /// The state is re-read, while the level comes from the CharacterManager player's
        /// FindLevel, and the text is rebuilt only when that level differs from the stored one.
        /// Background and icon sprites stay as Setup set them.
        /// </summary>
        public void Refresh()
        {
            Log.Info(LogTags.UI_Skill, "기술 슬롯 요소를 갱신합니다. {0}", SkillData.Name.ToLogString());

            _skillInfo = CharacterInfo.Skill.Find(SkillData.Name);

            if (_skillInfo == null)
            {
                _skillState = CharacterInfo.Skill.GetSkillState(SkillData);
            }
            else
            {
                _skillState = CharacterInfo.Skill.GetSkillState(SkillData);
            }

            int newLevel = Singleton<CharacterManager>.Instance.Player.Skill.FindLevel(SkillData.Name);
            if (_skillLevel != newLevel)
            {
                _skillLevel = newLevel;
                SetLevelText();
            }

            SetLockIconSprite();
            RefreshFrame();
        }

        /// <summary>
        /// AllLearned matches no case, so the icon keeps whatever color it had.
        /// </summary>
        public void RefreshSkillIconColor()
        {
            if (IconImage != null)
            {
                switch (_skillState)
                {
                    case UISkillState.Unlearnable:
                    case UISkillState.None:
                        {
                            IconImage.SetColor(TSColors.Disable);
                            break;
                        }
                    case UISkillState.Learnable:
                    case UISkillState.Learned:
                        {
                            IconImage.SetColor(TSColors.White);
                            break;
                        }
                }
            }
        }

        private void RefreshSkillIconHitEffect()
        {
            if (IconImage != null)
            {
                IconImage.SetHitEffect(IsInPointer);
                IconImage.SetHitEffectBlend(HitEffectBlend);
            }
        }

        /// <summary>
        /// The frame shows only when the character has this skill with a base level above 0; bonus
        /// levels alone leave it hidden.
        /// </summary>
        private void RefreshFrame()
        {
            if (_skillInfo == null)
            {
                HideFrame();
                return;
            }

            if (_skillInfo.Level == 0)
            {
                HideFrame();
                return;
            }

            ShowFrame();
        }

        private void SetBackground()
        {
            if (BackgroundIcon != null)
            {
                string bgPath = TSSpriteEx.GetSkillBackgroundSpriteName(SkillData.Use);
                BackgroundIcon.SetSprite(bgPath);
                BackgroundIcon.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Falls back to the generic sprite for the skill's use type when no sprite exists for the
        /// skill name.
        /// </summary>
        private void SetSkillIconSprite()
        {
            if (IconImage != null)
            {
                // SkillName
                string spriteName = TSSpriteEx.GetSpriteName(SkillData.Name);
                Sprite sprite = ResourcesManager.LoadSprite(spriteName);
                if (sprite == null)
                {
                    // SkillUse
                    spriteName = TSSpriteEx.GetSpriteName(SkillData.Use);
                    sprite = ResourcesManager.LoadSprite(spriteName);
                }
                IconImage.SetSprite(sprite);
            }
        }

        /// <summary>
        /// Hidden when the skill has no entry or a total of 0. The bonus is the total minus the
        /// base level: base 2 and total 5 show 5(+3)/max, while base 0 and total 2 show 2(+2)/max
        /// with the 2 in the bonus color. None and Learnable states color a total that has a base
        /// level with the Select color; other states leave it uncolored.
        /// </summary>
        private void SetLevelText()
        {
            // 레벨 텍스트 처리
            if (LevelText == null)
            {
                return;
            }

            if (_skillInfo == null)
            {
                LevelText.gameObject.SetActive(false);
                return;
            }

            if (_skillLevel == 0)
            {
                LevelText.gameObject.SetActive(false);
                return;
            }

            int originLevel = _skillInfo.Level;
            int additionalLevel = _skillLevel - _skillInfo.Level;
            var levelText = new StringBuilder();

            switch (_skillState)
            {
                case UISkillState.None:
                case UISkillState.Learnable:
                    if (additionalLevel > 0)
                    {
                        if (originLevel > 0)
                        {
                            levelText.Append(_skillLevel.ToColorString(TSColors.Select));
                        }
                        else
                        {
                            levelText.Append(_skillLevel.ToColorString(TSColors.AdditionalLevel));
                        }
                        // The color markup wraps the format string, so the bonus number filled in
                        // takes that color.
                        levelText.AppendFormat("(+{0})".ToColorString(TSColors.AdditionalLevel), additionalLevel);
                        levelText.AppendFormat("/{0}", SkillData.MaxLevel.ToString());
                    }
                    else
                    {
                        levelText.Append(_skillLevel.ToColorString(TSColors.Select));
                        levelText.AppendFormat("/{0}", SkillData.MaxLevel.ToString());
                    }
                    break;

                default:
                    if (additionalLevel > 0)
                    {
                        if (originLevel > 0)
                        {
                            levelText.Append(_skillLevel);
                        }
                        else
                        {
                            levelText.Append(_skillLevel.ToColorString(TSColors.AdditionalLevel));
                        }
                        levelText.AppendFormat("(+{0})".ToColorString(TSColors.AdditionalLevel), additionalLevel);
                        levelText.AppendFormat("/{0}", SkillData.MaxLevel.ToString());
                    }
                    else
                    {
                        levelText.Append(_skillLevel);
                        levelText.AppendFormat("/{0}", SkillData.MaxLevel.ToString());
                    }
                    break;
            }

            LevelText.SetText(levelText.ToString());
            LevelText.gameObject.SetActive(true);
        }

        private void SetLockIconSprite()
        {
            if (LockIcon != null)
            {
                // The character's skill data decides whether the skill is locked; the lock sprite
                // is chosen by use type.
                if (CharacterInfo.Skill.CheckLockSkill(SkillData))
                {
                    string spritePath = TSSpriteEx.GetSkillTileLockSpriteName(SkillData.Use);
                    LockIcon.SetSprite(spritePath);
                    LockIcon.gameObject.SetActive(true);
                }
                else
                {
                    LockIcon.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Set to 0.9 on left press and back to 1 on release.
        /// </summary>
        private void SetIconImageScale(Vector3 scale)
        {
            if (IconImage != null)
            {
                IconImage.transform.localScale = scale;
            }
        }

        private void ShowFrame()
        {
            if (FillImage != null)
            {
                string spritePath = TSSpriteEx.GetSkillFillSpriteName(SkillData.Use);
                FillImage.SetSprite(spritePath);
                FillImage.gameObject.SetActive(true);
            }
        }

        private void HideFrame()
        {
            if (FillImage != null)
            {
                FillImage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Nothing is positioned when the popup returns no details.
        /// </summary>
        private void SpawnDetails() // Spawn
        {
            UISkillDetails details = SkillPopup.SpawnDetails(SkillData.Name, transform);
            if (details != null)
            {
                StartXCoroutine(ProcessDetailsSetup(details));
            }
        }

        /// <summary>
        /// Waits until the end of the frame, then reads the details size. Right-side slots place
        /// the details half a width to the left with no x offset; other slots place them half a
        /// width to the right plus DetailsOffset.x. For a 300 by 200 panel and offset (20, 10), a
        /// right-side slot gives (-150, 210) and any other gives (170, 210). SetCanvasParent runs
        /// only after positioning.
        /// </summary>
        private IEnumerator ProcessDetailsSetup(UISkillDetails details)
        {
            yield return new WaitForEndOfFrame();

            if (_slotHandler.CheckRightSkillSlot(_skillSlot.Column))
            {
                // 가로 - 「옵션 창 크기 X」* 0.5f
                // 세로 - 「옵션 창 크기 Y」 + 위치_Y
                details.anchoredPosition3D = new Vector3(
                    -details.Rect.sizeDelta.x * 0.5f,
                    details.Rect.sizeDelta.y + DetailsOffset.y);
            }
            else
            {
                // 가로 - 「옵션 창 크기 X」* 0.5f + 위치_X
                // 세로 - 「옵션 창 크기 Y」 + 위치_Y
                details.anchoredPosition3D = new Vector3(
                    details.Rect.sizeDelta.x * 0.5f + DetailsOffset.x,
                    details.Rect.sizeDelta.y + DetailsOffset.y);
            }

            details.SetCanvasParent();
        }

        /// <summary>
        /// True only for Learnable and None, the same states whose level text gets the Select
        /// color.
        /// </summary>
        public bool TryTwinkle()
        {
            switch (_skillState)
            {
                case UISkillState.Learnable:
                case UISkillState.None:
                    return true;

                default:
                    return false;
            }
        }
    }
}
