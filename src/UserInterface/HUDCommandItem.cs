/*
 * A HUD slot for one of six skill actions. It looks up which skill the selected character has
 * bound to its ActionName, then keeps the slot's icon, cooldown overlay, unallowed overlay, charge
 * count and next-cast fill bar in step with the player. Level, vital resource, crowd-control buff
 * and cast events feed RefreshAllowState, which flips the slot between allowed and unallowed and
 * plays the activation effect each time it becomes allowed. The handlers skip slots whose
 * SkillName is still None, so they only act after Initialize has loaded a skill. Hovering shows a
 * details panel, and a left click opens the skill registration popup.
 */
using System.Collections;
using ObmeRix.Setting;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class HUDCommandItem : TSUIPointerEvent
    {
        /// <summary>
        /// Stays None until LoadSkillInfo finds a skill for ActionName. Most handlers treat None as
        /// an empty slot and do nothing.
        /// </summary>
        public SkillNames SkillName { get; private set; } = SkillNames.None;
        public ActionNames ActionName = ActionNames.None;
        public string NameString;
        public Image IconImage = null;
        public Image UnallowedImage = null;
        public Image RaycastImage = null;
        public Image NextCastTimeFillamount = null;
        public Image HighlightImage = null;
        public Image HighlightGlowImage = null;
        public TSUIAnimationImage InputAnimation = null;
        public HUDCommandCooldown Cooldown = null;
        /// <summary>
        /// Set from the skill entity in RefreshCooldown and by the cooldown setters. It decides the
        /// gray icon tint and whether the cooldown overlay shows.
        /// </summary>
        public bool IsCooldowning { get; private set; } = false;
        public int SkillCount { get; private set; } = 0;
        public int SkillMaxCount { get; private set; } = 0;
        public TMPro.TextMeshProUGUI CountText = null;
        public UIShortcut Shortcut = null;
        /// <summary>
        /// Alpha lost per second by the highlight fade. At 2, the fade from 1 to 0 takes about half
        /// a second. It must be positive for the fade to end.
        /// </summary>
        public float HighlightSpeed;
        public Vector3 DetailsOffset;
        public Vector3 RegisterOffset;

        public Vector3 EffectOffset;

        private int _skillLevel = 0;
        private SkillData _skillData = null;
        private VCharacterSkill _characterSkill = null;
        private SkillEntity _skillEntity = null;
        private UISkillDetails _details = null;
        private bool _isPointerEnter = false;
        /// <summary>
        /// Set by CheckResourceCost when the current vital value is nonzero but below the cost. The
        /// vital and level handlers clear it once the value reaches the cost again.
        /// </summary>
        private bool _isLackResource = false;
        /// <summary>
        /// Remembers the last allow state, so the activation effect and highlight play only on the
        /// change from unallowed to allowed, not on every refresh.
        /// </summary>
        private bool _isAllow = false;
        /// <summary>
        /// Holds the running next-cast countdown, so a new cast or Deactivate can stop it before
        /// anything else writes the fill bar.
        /// </summary>
        private Coroutine _castTimeCoroutine;

        /// <summary>
        /// Caches the selected character's skill data on the first read that finds a character.
        /// While no character is selected it returns null and tries again on the next read.
        /// OnPlayerCharacterChanged replaces the cache.
        /// </summary>
        private VCharacterSkill CharacterSkill
        {
            get
            {
                if (_characterSkill == null)
                {
                    VCharacter characterInfo = GameApp.GetSelectedCharacter();

                    if (characterInfo != null)
                    {
                        _characterSkill = characterInfo.Skill;
                    }
                }

                return _characterSkill;
            }
        }

        private PlayerCharacter PlayerCharacter => CharacterManager.Instance.Player;

        /// <summary>
        /// Image and count-text references are resolved by path under "#Rect". The cooldown,
        /// animation, selectable, clickable and shortcut are taken as the first child component of
        /// each type.
        /// </summary>
        public override void AutoGetComponents()
        {
            IconImage = this.FindComponent<Image>("#Rect/Icon Image");

            Cooldown = GetComponentInChildren<HUDCommandCooldown>();
            CountText = this.FindComponent<TMPro.TextMeshProUGUI>("#Rect/Count Text");
            UnallowedImage = this.FindComponent<Image>("#Rect/Unallowed Image");
            RaycastImage = this.FindComponent<Image>("#Rect/Raycast Image");
            InputAnimation = GetComponentInChildren<TSUIAnimationImage>();
            HighlightImage = this.FindComponent<Image>("#Rect/Highlight Image");
            HighlightGlowImage = this.FindComponent<Image>("#Rect/Highlight Glow Image");
            NextCastTimeFillamount = this.FindComponent<Image>("#Rect/Next Cast Time Fillamount");

            Selectable = GetComponentInChildren<UISelectable>();
            Clickable = GetComponentInChildren<UIClickable>();
            Shortcut = GetComponentInChildren<UIShortcut>();
        }

        /// <summary>
        /// Keeps the shortcut's action in step with this slot's ActionName.
        /// </summary>
        public override void AutoSetting()
        {
            RefreshNameString();

            if (Shortcut != null)
            {
                Shortcut.ActionName = ActionName;
            }
        }

        /// <summary>
        /// NameString follows ActionName, so Skill3 gives "Skill3". For None it clears only the
        /// literal "None", which keeps a hand-set name.
        /// </summary>
        private void RefreshNameString()
        {
            if (ActionName != ActionNames.None)
            {
                NameString = ActionName.ToString();
            }
            else
            {
                if ("None" == NameString)
                {
                    NameString = null;
                }
            }
        }

        public override void AutoNaming()
        {
        }

        protected override void Awake()
        {
            base.Awake();

        }


        /// <summary>
        /// All three pointer handlers return early while the popup manager's
        /// CheckForMainOpenPopups(false) is true, so hover and click do nothing then.
        /// </summary>
        public override void OnPointerClickLeft()
        {
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.CheckForMainOpenPopups(false))
                return;

            base.OnPointerClickLeft();

            // Hides the hover details before opening the registration popup, so the two are not
            // shown together.
            DespawnDetials();

            SpawnRegisterPopup();
        }

        public override void OnPointerEnter()
        {
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.CheckForMainOpenPopups(false))
                return;

            base.OnPointerEnter();

            _isPointerEnter = true;

            // Empty slots show no details panel.
            if (SkillName != SkillNames.None)
            {
                SpawnDetails();
            }
        }

        public override void OnPointerExit()
        {
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.CheckForMainOpenPopups(false))
                return;

            base.OnPointerExit();

            _isPointerEnter = false;
            DespawnDetials();
        }

        /// <summary>
        /// The registrations here and the removals in UnregisterGlobalEvent must stay matched pair
        /// for pair, with the same event type and handler.
        /// </summary>
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent.Register(GlobalEventType.GAME_DATA_REGISTER_ALLOWED_SKILL, OnUpdateAllowedSkill);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_UNREGISTER_ALLOWED_SKILL, OnUpdateAllowedSkill);
            GlobalEvent<CharacterNames>.Register(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, OnPlayerCharacterChanged);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnChangedPlayerLevel);
            GlobalEvent<int, int>.Register(GlobalEventType.PLAYER_CHARACTER_CHANGE_VITAL_RESOURCE, OnChangedVitalResource);
            GlobalEvent<BuffNames, int>.Register(GlobalEventType.PLAYER_CHARACTER_ADD_BUFF, OnPlayerCharacterBuffAdded);
            GlobalEvent<BuffNames>.Register(GlobalEventType.PLAYER_CHARACTER_REMOVE_BUFF, OnPlayerCharacterBuffRemoved);
            GlobalEvent<SkillNames>.Register(GlobalEventType.PLAYER_CHARACTER_CAST_SKILL, OnCastSkill);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_REGISTER_ALLOWED_SKILL, OnUpdateAllowedSkill);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_UNREGISTER_ALLOWED_SKILL, OnUpdateAllowedSkill);
            GlobalEvent<CharacterNames>.Unregister(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, OnPlayerCharacterChanged);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnChangedPlayerLevel);
            GlobalEvent<int, int>.Unregister(GlobalEventType.PLAYER_CHARACTER_CHANGE_VITAL_RESOURCE, OnChangedVitalResource);
            GlobalEvent<BuffNames, int>.Unregister(GlobalEventType.PLAYER_CHARACTER_ADD_BUFF, OnPlayerCharacterBuffAdded);
            GlobalEvent<BuffNames>.Unregister(GlobalEventType.PLAYER_CHARACTER_REMOVE_BUFF, OnPlayerCharacterBuffRemoved);
            GlobalEvent<SkillNames>.Unregister(GlobalEventType.PLAYER_CHARACTER_CAST_SKILL, OnCastSkill);
        }

        /// <summary>
        /// Registering and unregistering an allowed skill both land here. They only redraw the
        /// cooldown overlay and the icon; the allow state is not rechecked.
        /// </summary>
        private void OnUpdateAllowedSkill()
        {
            // 스킬 아이템이 아니면 무시
            if (!CheckActionValid())
                return;

            // 빈 습득형 스킬슬롯이면 무시
            if (SkillName == SkillNames.None)
                return;

            SetCooldownImage();
            RefreshIconSprite();
        }

        /// <summary>
        /// Replaces the cached skill data so that CharacterSkill reads the new character. The bound
        /// skill itself is reloaded only by the next Initialize.
        /// </summary>
        private void OnPlayerCharacterChanged(CharacterNames characterName)
        {
            VCharacter characterInfo = GameApp.GetSelectedCharacter();

            if (characterInfo != null)
            {
                _characterSkill = characterInfo.Skill;
            }
        }

        /// <summary>
        /// The current and max arguments go unused. The handler reads the current value of the
        /// skill's own vital type instead.
        /// </summary>
        private void OnChangedVitalResource(int current, int max)
        {
            // 스킬 아이템이 아니면 무시
            if (!CheckActionValid())
                return;

            // 빈 습득형 스킬슬롯이면 무시
            if (SkillName == SkillNames.None)
                return;

            // Clears the shortage flag once the vital value covers the cost at the loaded level;
            // with a cost of 30, a current value of 30 clears it. RefreshAllowState then decides
            // the overlay.
            if (_isLackResource)
            {
                float costVitalResource = PlayerCharacter.MyVital.GetCurrent(_skillData.VitalConsumeType);

                if (costVitalResource >= GetVitalResourceCost())
                {
                    _isLackResource = false;
                }
            }

            RefreshAllowState();
        }

        /// <summary>
        /// Same shortage check as OnChangedVitalResource, rerun when the character level changes.
        /// </summary>
        private void OnChangedPlayerLevel()
        {
            // 스킬 아이템이 아니면 무시
            if (!CheckActionValid())
                return;

            // 빈 습득형 스킬슬롯이면 무시
            if (SkillName == SkillNames.None)
                return;

            if (_isLackResource)
            {
                float costVitalResource = PlayerCharacter.MyVital.GetCurrent(_skillData.VitalConsumeType);

                if (costVitalResource >= GetVitalResourceCost())
                {
                    _isLackResource = false;
                }
            }

            RefreshAllowState();
        }

        /// <summary>
        /// Only buffs whose state effect counts as crowd control trigger a recheck; other buffs
        /// leave the slot as it is.
        /// </summary>
        private void OnPlayerCharacterBuffAdded(BuffNames buffName, int buffLevel)
        {
            // 스킬 아이템이 아니면 무시
            if (!CheckActionValid())
                return;

            // 빈 습득형 스킬슬롯이면 무시
            if (SkillName == SkillNames.None)
                return;

            BuffAsset buff = ScriptableDataManager.FindBuff(buffName);

            if (DataValidator.IsValid(buff))
            {
                // 군중제어 상태이상이면 갱신
                if (StateEffectChecker.IsCrowdControl(buff.Data.StateEffect))
                {
                    RefreshAllowState();
                }
            }
        }

        /// <summary>
        /// Mirror of OnPlayerCharacterBuffAdded for removal, so lifting a crowd-control effect can
        /// make the skill allowed again.
        /// </summary>
        private void OnPlayerCharacterBuffRemoved(BuffNames buffName)
        {
            // 스킬 아이템이 아니면 무시
            if (!CheckActionValid())
                return;

            // 빈 습득형 스킬슬롯이면 무시
            if (SkillName == SkillNames.None)
                return;

            BuffAsset buff = ScriptableDataManager.FindBuff(buffName);

            if (DataValidator.IsValid(buff))
            {
                // 군중제어 상태이상이면 갱신
                if (StateEffectChecker.IsCrowdControl(buff.Data.StateEffect))
                {
                    RefreshAllowState();
                }
            }
        }

        /// <summary>
        /// Only the slot showing the cast skill reacts. It rechecks the allow state and restarts
        /// the next-cast countdown, stopping any earlier run so that two never write the fill bar.
        /// </summary>
        private void OnCastSkill(SkillNames skillName)
        {
            if (SkillName != skillName)
                return;

            RefreshAllowState();

            StopXCoroutine(ref _castTimeCoroutine);
            _castTimeCoroutine = StartXCoroutine(ProcessNextCasting());
        }

        /// <summary>
        /// Checks run in order: the player exists, the skill entity is loaded, its level is above
        /// zero, it is not cooling down, and the entity's own resource check passes. The first
        /// failure shows the unallowed overlay and stops; only when all pass is the slot allowed.
        /// </summary>
        public void RefreshAllowState()
        {
            if (PlayerCharacter == null)
            {
                Unallow();
                return;
            }

            if (_skillEntity == null)
            {
                Unallow();
                return;
            }


            if (_skillEntity.Level == 0)
            {
                Unallow();
                return;
            }

            if (_skillEntity.IsCooldown)
            {
                Unallow();
                return;
            }

            // This is the entity's CheckResourceCost, not this class's, so _isLackResource is not
            // set on this path.
            if (!_skillEntity.CheckResourceCost())
            {
                Unallow();
                return;
            }

            Allow();
        }

        /// <summary>
        /// The overlay is hidden on every call, but the effect and the highlight fade start only
        /// when the slot switches from unallowed.
        /// </summary>
        private void Allow()
        {
            UnallowedImage?.SetActive(false);

            if (!_isAllow)
            {
                SpawnActivateEffect();
                StartXCoroutine(ProcessHighlight());
                _isAllow = true;
            }

            Log.Info(LogTags.Skill, "(HUD) 기술({0})의 시전을 허용합니다.", SkillName);
        }

        /// <summary>
        /// Clearing _isAllow arms the effect for the next Allow.
        /// </summary>
        private void Unallow()
        {
            UnallowedImage?.SetActive(true);

            if (_isAllow)
            {
                _isAllow = false;
            }

            Log.Info(LogTags.Skill, "(HUD) 기술({0})의 시전을 허용하지 않습니다.", SkillName);
        }

        /// <summary>
        /// Hides the input animation, then loads the skill bound to ActionName. If a skill is
        /// found, it redraws cooldown, icon and allow state and empties the next-cast bar. A
        /// non-skill action or an empty binding falls through to Deactivate. LoadSkillInfo reads
        /// CharacterSkill and PlayerCharacter without null checks, so both must exist when a skill
        /// action is initialized.
        /// </summary>
        public void Initialize()
        {
            HideInputAnimation();

            if (CheckActionValid())
            {
                // 스킬 데이터를 초기화
                LoadSkillInfo();

                if (SkillName != SkillNames.None)
                {
                    RefreshCooldown();
                    RefreshIconSprite();
                    RefreshIconSprite();
                    RefreshAllowState();
                    NextCastTimeFillamount.SetFillAmount(0f);
                    return;
                }
            }

            Deactivate();
        }

        /// <summary>
        /// Copies the entity's cooldown flag. While cooling down, it calls the entity's
        /// SetCooldownOfHUD and shows the overlay; otherwise it hides the overlay. Nothing happens
        /// if the data or the entity was not loaded.
        /// </summary>
        private void RefreshCooldown()
        {
            if (_skillData != null && _skillEntity != null)
            {
                IsCooldowning = _skillEntity.IsCooldown;
                if (IsCooldowning)
                {
                    _skillEntity.SetCooldownOfHUD();
                    SetCooldownImage();
                }
                else
                {
                    Cooldown.Deactivate();
                }
            }
        }

        /// <summary>
        /// Returns the slot to its empty state. The skill, cooldown overlay and count are cleared,
        /// the icon and unallowed overlay are hidden, the countdown stops and the fill bar drops to
        /// zero.
        /// </summary>
        public void Deactivate()
        {
            SkillName = SkillNames.None;

            ResetCooldownText();
            ResetSkillCount();
            DeactiveImages();

            StopXCoroutine(ref _castTimeCoroutine);
            NextCastTimeFillamount.SetFillAmount(0f);
        }

        /// <summary>
        /// Only Skill1 to Skill6 count as skill slots. Any other action makes the skill handlers
        /// return early and makes Initialize deactivate the slot.
        /// </summary>
        private bool CheckActionValid()
        {
            switch (ActionName)
            {
                case ActionNames.Skill1:
                case ActionNames.Skill2:
                case ActionNames.Skill3:
                case ActionNames.Skill4:
                case ActionNames.Skill5:
                case ActionNames.Skill6:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Binds by ActionName. It takes SkillName and the total level from the character's skill,
        /// the skill data from JsonDataManager.FindSkillDataClone, and the entity from the player.
        /// With no binding, all four are reset.
        /// </summary>
        private void LoadSkillInfo()
        {
            VSkill findSkill = CharacterSkill.Find(ActionName);

            if (findSkill != null)
            {
                SkillName = findSkill.Name;
                _skillLevel = findSkill.GetTotalLevel();
                _skillData = JsonDataManager.FindSkillDataClone(SkillName);
                _skillEntity = PlayerCharacter.Skill.Find(SkillName);
            }
            else
            {
                SkillName = SkillNames.None;
                _skillLevel = 0;
                _skillData = null;
                _skillEntity = null;
            }
        }

        public void SetCooldownImage()
        {
            Cooldown.Activate(IsCooldowning);
        }

        /// <summary>
        /// Hidden for an empty slot. Otherwise it shows the sprite, tinted gray while cooling down,
        /// or white with the hit effect following pointer hover.
        /// </summary>
        public void RefreshIconSprite()
        {
            if (IconImage == null)
                return;

            if (SkillName == SkillNames.None)
            {
                IconImage.gameObject.SetActive(false);
                return;
            }

            IconImage.gameObject.SetActive(true);
            IconImage.SetSprite(GetIconSprite(), true);

            if (IsCooldowning)
            {
                IconImage.SetColor(Color.gray);
            }
            else
            {
                IconImage.SetColor(Color.white);
                IconImage.SetHitEffect(_isPointerEnter);
            }
        }

        /// <summary>
        /// Falls back to the generic active-skill sprite when the skill has no sprite of its own.
        /// </summary>
        private Sprite GetIconSprite()
        {
            Sprite spr = ResourcesManager.LoadSprite(SkillName.GetSpriteName());
            if (spr == null)
            {
                spr = ResourcesManager.LoadSprite(SkillUseTypes.Active.GetSpriteName());
            }
            return spr;
        }

        /// <summary>
        /// Also clears SkillName, so a slot cleared here counts as empty to every handler.
        /// </summary>
        private void DeactiveImages()
        {
            SkillName = SkillNames.None;

            if (IconImage != null)
            {
                IconImage.gameObject.SetActive(false);
            }

            Cooldown.Deactivate();

            if (UnallowedImage != null)
            {
                UnallowedImage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns true without reading the vital value when the resource cheat is on, the skill
        /// uses no vital, or it has a minimum cost. Otherwise it compares the current vital to the
        /// cost at _skillLevel. A current value of 20 against a cost of 30 returns false and sets
        /// _isLackResource; a current value of 0 returns false without setting it. _skillData must
        /// be loaded.
        /// </summary>
        public bool CheckResourceCost()
        {
            if (GameSetting.Instance.Cheat.NotCostResoure)
                return true;

            if (_skillData.VitalConsumeType == CommonVital.None)
                return true;

            // 최소 비용이 있으면 자원 비용을 체크하지 않은 상태
            if (_skillData.MinResourceCost > 0)
                return true;

            float costVitalResource = PlayerCharacter.MyVital.GetCurrent(_skillData.VitalConsumeType);

            if (costVitalResource >= GetVitalResourceCost())
                return true;

            if (costVitalResource != 0)
            {
                _isLackResource = true;
            }
            return false;
        }

        /// <summary>
        /// Returns the cost at the loaded total level, or 0 when the skill data fails validation.
        /// </summary>
        private float GetVitalResourceCost()
        {
            if (DataValidator.IsValid(_skillData))
            {
                return _skillData.GetResourceCost(_skillLevel);
            }

            return 0;
        }

        /// <summary>
        /// Drains the next-cast bar from full to empty over the entity's drop-order wait time. With
        /// a wait of 2 s, after 0.5 s t is 0.25 and the fill is 0.75. If the player, the entity or
        /// the cast-order check is missing, it stops early; a failed order check also zeroes the
        /// bar.
        /// </summary>
        private IEnumerator ProcessNextCasting()
        {
            PlayerCharacter player = CharacterManager.Instance.Player;

            if (player == null)
            {
                Log.Warning(LogTags.UI_Skill, "기술을 시전하는 플레이어 캐릭터를 찾을 수 없습니다.");
                yield break;
            }

            // The entity is looked up by the loaded skill data's name, so _skillData must be set.
            SkillEntity skill = player.Skill.Find(_skillData.Name);
            if (skill == null)
            {
                Log.Warning(LogTags.UI_Skill, "기술 독립체를 를 찾을 수 없습니다.");
                yield break;
            }

            if (!skill.CheckCastingSkillOrder())
            {
                NextCastTimeFillamount.SetFillAmount(0);
                yield break;
            }

            float waitTime = skill.GetDropOrderWaitTime();

            float timeElapsed = 0f;
            float startFillAmount = 1;

            while (timeElapsed < waitTime)
            {
                timeElapsed += Time.deltaTime;
                float t = Mathf.Clamp01(timeElapsed / waitTime);
                float fillAmount = Mathf.Lerp(startFillAmount, 0, t);

                NextCastTimeFillamount.SetFillAmount(fillAmount);
                yield return null;
            }

            // With a wait of zero or less, the loop never runs and never divides by the wait, so
            // the bar is zeroed here instead.
            if (waitTime <= 0f)
            {
                NextCastTimeFillamount.SetFillAmount(0);
            }
        }

        /// <summary>
        /// Sets the flag and redraws the overlay and icon at once.
        /// </summary>
        public void SetCooldowning(bool isCooldowning)
        {
            IsCooldowning = isCooldowning;
            SetCooldownImage();
            RefreshIconSprite();
        }

        /// <summary>
        /// A rate above zero while not cooling down first switches the slot to the cooling look.
        /// The overlay fill is 1 minus the rate, clamped: 0.3 gives 0.7, and 1.2 gives 0.
        /// </summary>
        public void SetCooldownFillAmount(float cooldownRate)
        {
            if (!IsCooldowning && cooldownRate > 0)
            {
                IsCooldowning = true;
                SetCooldownImage();
                RefreshIconSprite();
            }
            Cooldown.Fillamount(Mathf.Clamp01(1f - cooldownRate));
        }

        public void SetCooldownText(float lastTime)
        {
            Cooldown.RefreshCooldownText(lastTime);
        }

        /// <summary>
        /// Hides the whole cooldown overlay, not only its text.
        /// </summary>
        public void ResetCooldownText()
        {
            Cooldown.Deactivate();
        }

        /// <summary>
        /// Also redraws the icon, so its tint follows IsCooldowning.
        /// </summary>
        public void SetSkillCount(int skillCount, int skillMaxCount)
        {
            SkillCount = skillCount;
            SkillMaxCount = skillMaxCount;

            RefreshIconSprite();
            RefreshSkillCountText();
        }

        private void ResetSkillCount()
        {
            SkillCount = 0;
            RefreshSkillCountText();
        }

        /// <summary>
        /// The number shows only when there is at least one charge and the skill can hold more than
        /// one. 2 of 3 shows "2"; 1 of 1 and 0 of 3 show nothing.
        /// </summary>
        private void RefreshSkillCountText()
        {
            if (CountText != null)
            {
                if (SkillCount > 0 && SkillMaxCount > 1)
                {
                    CountText.text = SkillCount.ToString();
                }
                else
                {
                    CountText.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Does nothing while the animation's single-run coroutine is still playing, so repeated
        /// input does not restart it.
        /// </summary>
        public void ShowInputAnimation()
        {
            if (InputAnimation != null)
            {
                if (InputAnimation.IsPlayOnlyOneCorutine)
                    return;

                InputAnimation.SetActive(true);
                InputAnimation.PlayOnlyOneCoroutine(InputAnimation.Sprites);
            }
        }

        public void HideInputAnimation()
        {
            if (InputAnimation != null)
            {
                InputAnimation.SetActive(false);
            }
        }

        /// <summary>
        /// No effect is spawned during a scene change.
        /// </summary>
        private void SpawnActivateEffect()
        {
            if (XScene.IsChangeScene)
                return;

            ResourcesManager.SpawnUIEffect(UIAnimationEffectNames.ActivateCommend, transform, EffectOffset);
        }

        /// <summary>
        /// Starts both highlight images fully opaque and lowers their alpha by HighlightSpeed per
        /// second each frame. The final writes pin both at exactly 0, since the last step can go
        /// below zero.
        /// </summary>
        private IEnumerator ProcessHighlight()
        {
            HighlightImage.SetAlpha(1);
            HighlightGlowImage.SetAlpha(1);

            float alpha = 1;
            while (alpha > 0)
            {
                alpha -= HighlightSpeed * Time.deltaTime;
                HighlightImage.SetAlpha(alpha);
                HighlightGlowImage.SetAlpha(alpha);
                yield return null;
            }
            HighlightImage.SetAlpha(0);
            HighlightGlowImage.SetAlpha(0);
        }

        /// <summary>
        /// Closes any panel from this slot first, then spawns a character-skill details panel at
        /// the slot's anchored position plus DetailsOffset.
        /// </summary>
        public void SpawnDetails()
        {
            DespawnDetials();

            if (_details == null)
            {
                UIDetails uiDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.CharacterSkill);

                if (uiDetails != null)
                {
                    _details = uiDetails as UISkillDetails;
                    _details.Setup(SkillName);
                    _details.anchoredPosition3D = rectTransform.anchoredPosition3D + DetailsOffset;
                }
            }
        }

        /// <summary>
        /// The reference is dropped after closing, so the next SpawnDetails makes a fresh panel.
        /// </summary>
        public void DespawnDetials()
        {
            if (_details != null)
            {
                _details.CloseWithFailure();
                _details = null;
            }
        }

        /// <summary>
        /// Only one mini popup is open at a time. An open one is closed before the registration
        /// popup for this action is spawned at the slot position plus RegisterOffset.
        /// </summary>
        public void SpawnRegisterPopup()
        {
            // 이전에 아이템 등록 팝업창이 열려 있으면 닫는다
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.MiniPopup != null)
            {
                XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnMiniPopup();
            }

            UISkillRegisterPopup popup = XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnMiniPopup<UISkillRegisterPopup>(UIPopupNames.SkillRegister);
            if (popup != null)
            {
                popup.anchoredPosition3D = rectTransform.anchoredPosition3D + RegisterOffset;
                popup.Setup(ActionName, 0);
            }
        }

    }
}
