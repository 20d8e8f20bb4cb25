/*
 * Base behaviour for a pooled 2D object the player can select and operate, built on XBehaviour and
 * Lean.Pool.IPoolable. It keeps a small state machine of flags (spawned, initialized, active,
 * appearing, locked, operated). Initialization sets the starting active and lock state, and the
 * OnSpawn and OnDespawn pool callbacks drive it. A detector selects the object, which spawns its
 * interaction UI, then TryOperate gates Operate, which plays animation and feedback and runs the
 * OnOperate bookkeeping. Lock, Unlock, Activate and Deactivate each pair a flag change with an
 * Animator bool and optional player interact animation, price UI or feedback.
 */
using System.Collections;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Feedbacks;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    public class InteractionObject : XBehaviour, Lean.Pool.IPoolable
    {
        /// <summary>
        /// Appear, Disappear and the physics helpers toggle this body's simulated flag; every use
        /// checks it for null.
        /// </summary>
        public Rigidbody2D Rigidbody;
        public Collider2D Collider;

        public Animator Animator;
        public SpriteRenderer Renderer;

        /// <summary>
        /// UI anchor transforms, filled by AutoGetComponents from children under "#Point"; any may
        /// be left null.
        /// </summary>
        public Transform UICameraPoint;
        public Transform UIFloatyPoint;
        public Transform UINamePoint;
        public Transform UIQuestPoint;
        public Transform UIInteractionPoint;                // 상호작용 시 표시되는 UI
        public Transform UIOrderInteractionPoint;           // 특수 상호작용 시 나타나는 UI
        public Transform UIPricePoint;                      // UI 비용 표기
        /// <summary>
        /// When null, SpawnMinimapIcon anchors the icon to this object's own transform instead.
        /// </summary>
        public Transform UIMinimapPoint;                    // UI 미니맵 표시

        /// <summary>
        /// The coroutine started at the end of Initialization applies it after the start-lock
        /// decisions, so a positive value wins over them: with InitUnlockTimer = 2 and
        /// AlwaysLockOnStart set, the object is locked at init and Unlock runs 2 seconds later.
        /// </summary>
        public float InitUnlockTimer;                       // 초기화시 잠금해제까지 시간 (설정되어 있으면 시간 동안 잠금)
        public Vector3 UIInteractionPointOffset;
        public Vector2 UIQuestPointOffset;
        public Vector3 UIWorldOffset;

        public UnityEvent OnOperateEvent;

        /// <summary>
        /// Kept paired with CommandNameString: AutoSetting copies the enum into the string unless
        /// it is None, and OnValidate parses the string back into the enum.
        /// </summary>
        public ActionNames CommandName = ActionNames.Interact;
        public string CommandNameString = ActionNames.Interact.ToString();

        public bool UseInteractionUI = true;
        public bool UseLockOnStart;               // 초기화 시 잠금 조건 설정 여부
        public bool AlwaysLockOnStart;            // 초기화 시 항상 잠금 여부
        public bool UseLockOnOpearte;             // 가동되면 잠금 조건 설정 여부
        public bool UseOperateOnUnlock;           // 잠금해제시 자동으로 작동
        public bool UseOperateOnSelect;           // Select 시 자동으로 작동
        /// <summary>
        /// When set, OnOperate and OnOrderOperate skip marking IsOperated, so TryOperate and
        /// TrySelect keep passing after each operation.
        /// </summary>
        public bool InfinityOperation;            // 작동 불가능 상태가 되지 않음
        /// <summary>
        /// Takes precedence over DisableColliderOnOperate; only one of the two branches runs in
        /// OnOperate.
        /// </summary>
        public bool DeactiveOnOperate;            // 작동 시 비활성화
        public bool DisableColliderOnOperate;     // 작동 시 콜라이더 비활성화
        public bool CanOnlyActivateIfGrounded;    // 지면이 있을 때만 활성화
        /// <summary>
        /// Lets an inactive object pass TryOperate and TrySelect; the first Operate then only
        /// activates it and returns.
        /// </summary>
        public bool ActivatedByInteraction;       // 상호작용으로 활성화
        public bool UseOutlineEffect;             // 아웃라인 효과 사용 여부
        public bool UseInteractionPopupUI;        // 상호작용 팝업 UI 사용 여부
        public bool UseOrderInteractionUI;        // 특수 상호작용 UI를 사용하는 지 여부
        public bool UsePriceUI;                   // 비용 UI 표시 여부

        public TSFeedbacks ActivateFeedback;
        public TSFeedbacks DeactivateFeedback;
        public TSFeedbacks OperateFeedback;
        public bool UseCharacterInteractAnimationOnActivate;
        public bool UseCharacterInteractAnimationOnUnlock;
        public bool UseCharacterInteractAnimationOnOperate;
        public float CharacterInteractDurationOnActivate;
        public float CharacterInteractDurationOnUnlock;
        public float CharacterInteractDurationOnOperate;

        private const string ANIMATOR_IS_SPAWNED_PARAMETER_NAME = "IsSpawned"; // 스폰되었음을 설명하는 명
        private const string ANIMATOR_IS_ACTIVE_PARAMETER_NAME = "IsActive";   // 활성화되었음을 설명하는 명
        private const string ANIMATOR_IS_LOCKED_PARAMETER_NAME = "IsLocked";   // 잠금되었음을 설명하는 명
        private const string ANIMATOR_SPAWN_PARAMETER_NAME = "Spawn";       // 스폰 애니메이션 재생 요청명
        private const string ANIMATOR_DESPAWN_PARAMETER_NAME = "Despawn";    // 디스폰 애니메이션 재생 요청명
        private const string ANIMATOR_OPERATE_PARAMETER_NAME = "Operate";    // 상호 작용 애니메이션 재생 요청 명

        /// <summary> 계약 화폐 종류 </summary>
        public CurrencyNames CurrencyName { get; protected set; }
        /// <summary> 비용 </summary>
        public int Price { get; protected set; }

        /// <summary>
        /// Feedback indices passed to PlayFeedbacks together with the position; nothing in this
        /// class assigns them, so they hold 0 by default.
        /// </summary>
        protected int _activateFeedback;
        protected int _deactivateFeedback;
        protected int _operateFeedbackIndex;
        protected UIInteraction _interactionUI;
        protected UIInteraction _orderInteractionUI;
        protected UIPrice _priceUI;     // UI 비용 표기

        /// <summary>
        /// Both properties query GameApp on every read; nothing is cached.
        /// </summary>
        protected VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }
        public VCharacter CharacterInfo { get { return GameApp.GetSelectedCharacter(); } }
        /// <summary>
        /// Has no setter or body, so it returns the default enum value unless a subclass overrides
        /// it.
        /// </summary>
        public virtual InteractionObjectTypes Type { get; }

        /// <summary> true :  Spawned </summary>
        private bool IsSpawned { get; set; }
        /// <summary> true : Initialized </summary>
        public bool IsInitialized { get; protected set; }
        /// <summary> true : Activated </summary>
        public bool IsActive { get; protected set; }
        /// <summary> true : Visible </summary>
        public bool IsAppear { get; protected set; }
        /// <summary> true : Locked </summary>
        public bool IsLocked { get; protected set; }
        /// <summary> true : Operated </summary>
        public bool IsOperated { get; protected set; }

        /// <summary>
        /// Set from outside; AutoOperate needs it to contain this object, and OnOperate unregisters
        /// from it.
        /// </summary>
        public TSInteractDetector Detector { get; set; }

        /// <summary>
        /// Without an assigned name point the object's own transform is used, so UINamePoint is not
        /// null after Awake.
        /// </summary>
        protected virtual void Awake()
        {
            if (UINamePoint == null)
            {
                UINamePoint = this.transform;
            }

            // With the effect on, the outline stays enabled at alpha 0 so ShowOutline can reveal
            // it; with it off, the outline is switched off entirely.
            if (UseOutlineEffect)
            {
                HideOutline();
            }
            else
            {
                DeactivateOutline();
            }
        }

        /// <summary>
        /// Reached from OnSpawn only while IsInitialized is false, so a pooled object runs it again
        /// after OnDespawn clears the flags. A fresh object has IsActive false, so
        /// DetermineActivate passes and Activate runs, and then lock rules apply. AlwaysLockOnStart
        /// beats UseLockOnStart; with neither set, the lock state is left untouched.
        /// </summary>
        public virtual void Initialization()
        {
            IsInitialized = true;
            LogInfo("상호작용 오브젝트를 초기화합니다.");

            if (DetermineActivate())
            {
                // Lock and Unlock are only reached on this branch, so an object that is not
                // activated here keeps whatever lock flag it had.
                Activate();

                if (AlwaysLockOnStart)
                {
                    Lock();
                }
                else if (UseLockOnStart)
                {
                    if (DetermineLock())
                    {
                        Lock();
                    }
                    else
                    {
                        Unlock();
                    }
                }
            }
            else
            {
                Deactivate();
            }

            // Runs after the lock decisions above, so a positive InitUnlockTimer overrides them
            // (see the field).
            StartXCoroutine(UnlockTimer());
        }

        /// <summary>
        /// Does nothing when InitUnlockTimer is zero or negative. Otherwise it locks, waits the
        /// given seconds of scaled time and unlocks, and that Unlock can auto-operate through
        /// OnUnlock.
        /// </summary>
        IEnumerator UnlockTimer()
        {
            if (InitUnlockTimer > 0)
            {
                Lock();
                yield return new WaitForSeconds(InitUnlockTimer);
                Unlock();
            }
        }

        /// <summary>
        /// Freezes the player's horizontal movement under this object as the key;
        /// StopCharacterInteractAnimation releases the same key. Then it flips the player to face
        /// the object: with player x = 3 and object x = 5 the player is on the left, so a player
        /// facing left is flipped to face right.
        /// </summary>
        private void LookAtObject()
        {
            PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
            if (player != null)
            {
                player.HorizontalMovement?.LockMovement(this);

                if (player.position.x < position.x)
                {
                    if (!player.IsFacingRight)
                    {
                        player.Flip();
                    }
                }
                else if (player.IsFacingRight)
                {
                    player.Flip();
                }
            }
        }

        /// <summary>
        /// True only while inactive, so calling Activate through it is never repeated on an already
        /// active object.
        /// </summary>
        public virtual bool DetermineActivate()
        {
            if (IsActive == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 상호작용 오브젝트를 작동 가능한 상태로 활성화한다.
        /// </summary>
        public virtual void Activate()
        {
            LogInfo("상호작용 오브젝트를 활성화합니다.");
            IsActive = true;
            PlayActivateAnimation();
            StartCharacterInteractAnimationOnActivate();
            TriggerActivateFeedback();
        }

        /// <summary>
        /// 상호작용 오브젝트를 작동 불가능한 상태로 비활성화한다.
        /// </summary>
        public virtual void Deactivate()
        {
            LogInfo("상호작용 오브젝트를 비활성화합니다.");
            IsActive = false;
            PlayDeactivateAnimation();
            TriggerDeactivateFeedback();
        }

        /// <summary>
        /// Each Play*Animation helper returns false when there is no Animator; otherwise it returns
        /// what the IfExists extension reports for the named parameter.
        /// </summary>
        public virtual bool PlaySpawnAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorBoolIfExists(ANIMATOR_IS_SPAWNED_PARAMETER_NAME, true);
            }
            return false;
        }

        public virtual bool PlayActivateAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorBoolIfExists(ANIMATOR_IS_ACTIVE_PARAMETER_NAME, true);
            }
            return false;
        }

        public virtual bool PlayDeactivateAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorBoolIfExists(ANIMATOR_IS_ACTIVE_PARAMETER_NAME, false);
            }
            return false;
        }

        /// <summary>
        /// 오브젝트의 잠금을 해제시 재생하는 애니메이션
        /// </summary>
        public virtual void PlayActiveAnimation()
        {
            // Plays a state named "Active" directly rather than going through a parameter; a null
            // Animator makes this a no-op.
            Animator?.Play("Active");
        }

        /// <summary>
        /// 잠금 애니메이션 재생
        /// </summary>
        public virtual bool PlayLockAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorBoolIfExists(ANIMATOR_IS_LOCKED_PARAMETER_NAME, true);
            }
            return false;
        }

        /// <summary>
        /// 잠금해제 애니메이션 재생
        /// </summary>
        public virtual bool PlayUnlockAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorBoolIfExists(ANIMATOR_IS_LOCKED_PARAMETER_NAME, false);
            }
            return false;
        }

        /// <summary>
        /// 상호작용 재생에 대한 애니메이션 재생
        /// </summary>
        public virtual bool PlayOperateAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorTriggerIfExists(ANIMATOR_OPERATE_PARAMETER_NAME);
            }

            return false;
        }

        // 오브젝트의 Spawn 애니메이션 재생 요청
        public virtual bool PlaySpawnTriggerAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorTriggerIfExists(ANIMATOR_SPAWN_PARAMETER_NAME);
            }

            return false;
        }

        // 오브젝트의 Despawn 애니메이션 재생 요청
        public virtual bool PlayDespawnTriggerAnimation()
        {
            if (Animator != null)
            {
                return Animator.UpdateAnimatorTriggerIfExists(ANIMATOR_DESPAWN_PARAMETER_NAME);
            }
            return false;
        }

        /// <summary>
        /// The three wrappers run the shared routine only when their flag is set and the duration
        /// is positive; a duration of 0 skips it.
        /// </summary>
        protected void StartCharacterInteractAnimationOnActivate()
        {
            if (UseCharacterInteractAnimationOnActivate && CharacterInteractDurationOnActivate > 0f)
            {
                StartCharacterInteractAnimation(CharacterInteractDurationOnActivate);
            }
        }

        protected void StartCharacterInteractAnimationOnUnlock()
        {
            if (UseCharacterInteractAnimationOnUnlock && CharacterInteractDurationOnUnlock > 0f)
            {
                StartCharacterInteractAnimation(CharacterInteractDurationOnUnlock);
            }
        }

        protected void StartCharacterInteractAnimationOnOperate()
        {
            if (UseCharacterInteractAnimationOnOperate && CharacterInteractDurationOnOperate > 0f)
            {
                StartCharacterInteractAnimation(CharacterInteractDurationOnOperate);
            }
        }

        /// <summary>
        /// Blocks character input, turns the player toward this object and starts the interact
        /// animation. It then schedules StopCharacterInteractAnimation after the given duration,
        /// which undoes the input block and movement lock. Nothing happens when there is no player.
        /// </summary>
        protected void StartCharacterInteractAnimation(float duration)
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                Singleton<GameSetting>.Instance.Input.BlockCharacterInput();

                LookAtObject();

                LogInfo("플레이어 캐릭터의 상호작용 애니메이션을 재생합니다.");
                Singleton<CharacterManager>.Instance.Player.CharacterAnimator.PlayInteractAnimation();

                CoroutineNextTimer(duration, StopCharacterInteractAnimation);
            }
        }

        /// <summary>
        /// Releases the movement lock held under this object's key, unblocks input and stops the
        /// animation; it does nothing when the player is gone by the time the timer fires.
        /// </summary>
        protected void StopCharacterInteractAnimation()
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                Singleton<CharacterManager>.Instance.Player.HorizontalMovement?.UnlockMovement(this);
                Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();

                Singleton<CharacterManager>.Instance.Player.CharacterAnimator.StopInteractAnimation();
            }
        }

        /// <summary>
        /// 상호작용 오브젝트를 플레이어에게 보이게 한다.
        /// </summary>
        public virtual void Appear()
        {
            LogInfo("상호작용 오브젝트를 가시화합니다.");
            ActivatePhysics();
            ActivateRenderer();

            IsAppear = true;
        }

        /// <summary>
        /// 상호작용 오브젝트를 플레이어에게 보이지 않게 한다.
        /// </summary>
        public virtual void Disappear()
        {
            LogInfo("상호작용 오브젝트를 비가시화합니다.");
            DeactivatePhysics();
            DeactivateRenderer();

            IsAppear = false;
        }

        #region Editor

        /// <summary>
        /// Editor helper that fills the references from the hierarchy: physics on this object, the
        /// Animator and sprite from a child named "Renderer", anchor points under "#Point" and
        /// feedbacks under "#Feedbacks".
        /// </summary>
        public override void AutoGetComponents()
        {
            Rigidbody = GetComponent<Rigidbody2D>();
            Collider = GetComponent<Collider2D>();

            Animator = FindComponent<Animator>("Renderer");
            Renderer = FindComponent<SpriteRenderer>("Renderer");

            UICameraPoint = FindComponent<Transform>("#Point/UICameraPoint");
            UINamePoint = FindComponent<Transform>("#Point/UINamePoint");
            UIQuestPoint = FindComponent<Transform>("#Point/UIQuestPoint");
            UIFloatyPoint = FindComponent<Transform>("#Point/UIFloatyPoint");
            UIInteractionPoint = FindComponent<Transform>("#Point/UIInteractionPoint");
            UIOrderInteractionPoint = FindComponent<Transform>("#Point/UIOrderInteractionPoint");
            UIPricePoint = FindComponent<Transform>("#Point/UIPricePoint");
            UIMinimapPoint = FindComponent<Transform>("#Point/UIMinimapPoint");

            ActivateFeedback = FindComponent<TSFeedbacks>("#Feedbacks/Activate");
            DeactivateFeedback = FindComponent<TSFeedbacks>("#Feedbacks/Deactivate");
            OperateFeedback = FindComponent<TSFeedbacks>("#Feedbacks/Operate");
        }

        /// <summary>
        /// Sets the Interaction tag and refreshes CommandNameString from the enum; a None command
        /// keeps the existing string.
        /// </summary>
        public override void AutoSetting()
        {
            tag = GameTags.Interaction.ToString();

            if (CommandName != ActionNames.None)
            {
                CommandNameString = CommandName.ToString();
            }
        }

        /// <summary>
        /// Parses CommandNameString back into CommandName whenever values change in the editor, and
        /// logs the hierarchy path when the string does not convert.
        /// </summary>
        protected virtual void OnValidate()
        {
            if (TSEnumEx.ConvertTo(ref CommandName, CommandNameString, false) == false)
            {
                Log.Error("Failed to Convert " + CommandNameString + ", " + this.GetHierarchyPath());
            }
        }

        #endregion Editor

        /// <summary>
        /// Marks the interaction UI anchor with a 0.2-unit cross and a label while the object is
        /// selected in the editor.
        /// </summary>
        protected virtual void OnDrawGizmosSelected()
        {
            if (UIInteractionPoint != null)
            {
                TSGizmoEx.DrawGizmoCross(UIInteractionPoint.position, 0.2f);
                TSGizmoEx.DrawText("Interaction", UIInteractionPoint.position);
            }
        }

        /// <summary>
        /// Prefixes each message with this object's hierarchy name, joined by a comma, and logs it
        /// under the interaction tag; LogError uses no tag.
        /// </summary>
        protected virtual void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Interaciton, StringGetter.ConcatStringWithComma(new string[] { this.GetHierarchyName(), format }), args);
        }

        protected virtual void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Interaciton, StringGetter.ConcatStringWithComma(new string[] { this.GetHierarchyName(), format }), args);
        }

        protected virtual void LogError(string format, params object[] args)
        {
            Log.Error(StringGetter.ConcatStringWithComma(new string[] { this.GetHierarchyName(), format }), args);
        }

        /// <summary>
        /// These helpers use the null-conditional operator, so a missing feedback component is
        /// skipped silently.
        /// </summary>
        protected void TriggerActivateFeedback()
        {
            ActivateFeedback?.PlayFeedbacks(position, _activateFeedback);
        }

        protected void TriggerDeactivateFeedback()
        {
            DeactivateFeedback?.PlayFeedbacks(position, _deactivateFeedback);
        }

        protected void TriggerOperateFeedback()
        {
            OperateFeedback?.PlayFeedbacks(position, _operateFeedbackIndex);
        }

        /// <summary>
        /// 외부 이벤트로 인해 잠금을 해야할 때 true
        /// </summary>
        public virtual bool DetermineLock()
        {
            return false;
        }

        /// <summary>
        /// 상호작용 오브젝트를 잠금합니다.
        /// </summary>
        public virtual void Lock()
        {
            IsLocked = true;
            LogInfo("상호작용 오브젝트를 잠금합니다.");

            PlayLockAnimation();
            DespawnPriceUI();
        }

        /// <summary>
        /// 상호작용이 가능한 상호작용 오브젝트 잠금을 해제합니다.
        /// </summary>
        public virtual void Unlock()
        {
            IsLocked = false;
            LogInfo("상호작용 오브젝트를 잠금해제합니다.");
            OnUnlock();

            if (Collider != null)
            {
                Collider.enabled = false;
                Collider.enabled = true;
            }
        }

        /// <summary>
        /// When UseOperateOnUnlock is set, auto-operation still needs the detector to contain this
        /// object and TryOperate to pass.
        /// </summary>
        protected virtual void OnUnlock()
        {
            PlayUnlockAnimation();
            StartCharacterInteractAnimationOnUnlock();

            if (UseOperateOnUnlock)
            {
                LogInfo("잠금 해제시 자동으로 상호작용 오브젝트를 작동합니다.");
                AutoOperate();
            }
        }

        /// <summary>
        /// Holds the last icon returned by the HUD minimap; DespawnHUDMinimapIcon removes and
        /// clears it.
        /// </summary>
        protected UIMinimapIcon MinimapIcon { get; private set; }

        /// <summary>
        /// 미니맵에 아이콘 등록
        /// </summary>
        public void SpawnMinimapIcon(MinimapObjectNames name, string content)
        {
            if (UIManager.Instance == null)
            {
                Log.Error("UIManager를 찾을 수 없습니다.");
                return;
            }

            if (UIManager.Instance.HUDMinimap == null)
            {
                Log.Error("UIManager의 HUDMinimap을 찾을 수 없습니다.");
                return;
            }

            if (UIMinimapPoint != null)
            {
                MinimapIcon = UIManager.Instance.HUDMinimap.Add(name, content, UIMinimapPoint);
            }
            else
            {
                MinimapIcon = UIManager.Instance.HUDMinimap.Add(name, content, transform);
            }
        }

        /// <summary>
        /// 미니맵에 아이콘 등록
        /// </summary>
        public void SpawnMinimapIcon(MinimapObjectNames name, string content, Vector2 offset)
        {
            if (UIManager.Instance == null)
            {
                Log.Error("UIManager를 찾을 수 없습니다.");
                return;
            }

            if (UIManager.Instance.HUDMinimap == null)
            {
                Log.Error("UIManager의 HUDMinimap을 찾을 수 없습니다.");
                return;
            }

            if (UIMinimapPoint != null)
            {
                MinimapIcon = UIManager.Instance.HUDMinimap.Add(name, content, UIMinimapPoint, offset);
            }
            else
            {
                MinimapIcon = UIManager.Instance.HUDMinimap.Add(name, content, transform, offset);
            }
        }

        /// <summary>
        /// Removes the icon by name and content first, then removes the icon held in MinimapIcon
        /// separately and clears the reference.
        /// </summary>
        public void DespawnHUDMinimapIcon(MinimapObjectNames name, string content)
        {
            if (UIManager.Instance == null)
            {
                Log.Error("UIManager를 찾을 수 없습니다.");
                return;
            }

            if (UIManager.Instance.HUDMinimap == null)
            {
                Log.Error("UIManager의 HUDMinimap을 찾을 수 없습니다.");
                return;
            }

            UIManager.Instance.HUDMinimap.Remove(name, content);

            if (MinimapIcon != null)
            {
                UIManager.Instance.HUDMinimap.Remove(MinimapIcon);
                MinimapIcon = null;
            }
        }

        /// <summary>
        /// Operates only when a detector exists, currently contains this object and TryOperate
        /// passes; otherwise it is silently skipped.
        /// </summary>
        public virtual void AutoOperate()
        {
            if (Detector != null)
            {
                if (Detector.Contains(this))
                {
                    LogInfo("감지된 상호작용 오브젝트를 자동 작동합니다.");
                    if (TryOperate())
                    {
                        Operate();
                    }
                }
            }
        }

        /// <summary>
        /// Listeners only fire from OnOperate; OrderOperate does not invoke this event.
        /// </summary>
        public void RegisterOnOperateEvent(UnityAction action)
        {
            OnOperateEvent.AddListener(action);
        }

        public void UnregisterAllOnOperateEvent()
        {
            OnOperateEvent.RemoveAllListeners();
        }

        /// <summary>
        /// The base always answers false.
        /// </summary>
        public virtual bool DetermineOperate()
        {
            return false;
        }

        /// <summary>
        /// Checks run in order, so the first failing rule decides the warning: inactive (unless
        /// ActivatedByInteraction), then locked, then already operated.
        /// </summary>
        public virtual bool TryOperate(TSCharacter character = null)
        {
            if (IsActive == false && !ActivatedByInteraction)
            {
                LogWarning("비활성화된 오브젝트를 작동할 수 없습니다.");
                return false;
            }

            if (IsLocked)
            {
                LogWarning("잠금된 오브젝트를 작동할 수 없습니다.");
                return false;
            }

            if (IsOperated)
            {
                LogWarning("작동한 오브젝트를 작동할 수 없습니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// For an object with ActivatedByInteraction that is still inactive, this call only
        /// activates it and returns. The operate animation, feedback and OnOperate run on a later
        /// call.
        /// </summary>
        public virtual void Operate()
        {
            LogInfo("오브젝트를 작동합니다.");

            if (ActivatedByInteraction)
            {
                if (DetermineActivate())
                {
                    Activate();
                    return;
                }
            }

            StartCharacterInteractAnimationOnOperate();
            PlayOperateAnimation();

            TriggerOperateFeedback();

            OnOperate();
        }

        /// <summary>
        /// Same flow as Operate but ends in OnOrderOperate.
        /// </summary>
        public virtual void OrderOperate()
        {
            LogInfo("오브젝트를 (특수)작동합니다.");

            if (ActivatedByInteraction)
            {
                if (DetermineActivate())
                {
                    Activate();
                    return;
                }
            }

            StartCharacterInteractAnimationOnOperate();
            PlayOperateAnimation();

            TriggerOperateFeedback();
            OnOrderOperate();
        }

        /// <summary>
        /// For a one-shot object it marks it operated, drops it from the detector, removes its UI,
        /// then either deactivates it or turns off its physics. UseLockOnOpearte sets IsLocked
        /// directly, so no lock animation plays and the price UI stays. The event fires whether or
        /// not InfinityOperation is set.
        /// </summary>
        protected virtual void OnOperate()
        {
            if (InfinityOperation == false)
            {
                IsOperated = true;

                if (Detector != null)
                {
                    Detector.Unregister(this);
                }

                Deselect();

                if (DeactiveOnOperate)
                {
                    Deactivate();
                }
                else if (DisableColliderOnOperate)
                {
                    DeactivatePhysics();
                }

                if (UseLockOnOpearte)
                {
                    IsLocked = true;
                }
            }

            OnOperateEvent?.Invoke();
        }

        /// <summary>
        /// Mirrors OnOperate's bookkeeping but invokes no OnOperateEvent listeners.
        /// </summary>
        protected virtual void OnOrderOperate()
        {
            if (InfinityOperation == false)
            {
                IsOperated = true;

                if (Detector != null)
                {
                    Detector.Unregister(this);
                }

                Deselect();

                if (DeactiveOnOperate)
                {
                    Deactivate();
                }
                else if (DisableColliderOnOperate)
                {
                    DeactivatePhysics();
                }

                if (UseLockOnOpearte)
                {
                    IsLocked = true;
                }
            }
        }

        public void ActivatePhysics()
        {
            if (Rigidbody != null)
            {
                Rigidbody.simulated = true;
            }

            if (Collider != null)
            {
                Collider.enabled = true;
            }
        }

        public void DeactivatePhysics()
        {
            if (Rigidbody != null)
            {
                Rigidbody.simulated = false;
            }

            if (Collider != null)
            {
                Collider.enabled = false;
            }
        }

        #region Price

        /// <summary>
        /// Reuses an existing price UI instead of spawning a second one, and refreshes its currency
        /// and Price either way; it does nothing unless UsePriceUI is set.
        /// </summary>
        protected virtual void SpawnPriceUI()
        {
            if (UsePriceUI)
            {
                if (_priceUI == null)
                {
                    _priceUI = Resource.ResourcesManager.SpawnPrice(UIPricePoint);
                }
                RefreshPriceUIText();
            }
        }

        protected void RefreshPriceUIText()
        {
            if (_priceUI != null)
            {
                _priceUI.Setup(CurrencyName, Price);
            }
        }

        /// <summary>
        /// Clears the reference after despawning so the next SpawnPriceUI creates a fresh one.
        /// </summary>
        protected virtual void DespawnPriceUI()
        {
            if (UsePriceUI && _priceUI != null)
            {
                _priceUI.Despawn();
                _priceUI = null;
            }
        }

        #endregion Price

        #region Outline

        /// <summary>
        /// The outline helpers use Renderer without a null check.
        /// </summary>
        private void CreateCloneMaterial()
        {
            Renderer.CreateCloneMaterial();
        }

        public void ShowOutline()
        {
            Renderer.SetOutlineAlpha(1f);
        }

        public void DeactivateOutline()
        {
            Renderer.SetOutline(false);
        }

        public void HideOutline()
        {
            Renderer.SetOutlineAlpha(0f);
        }

        public void SetOutlineColor(GradeNames grade)
        {
            SetOutlineColor(grade.GetColor());
        }

        /// <summary>
        /// Ignored unless UseOutlineEffect is set.
        /// </summary>
        public void SetOutlineColor(Color color)
        {
            if (UseOutlineEffect)
            {
                Renderer.SetOutlineColor(color);
            }
        }
        #endregion Outline

        /// <summary>
        /// Both base checks return IsActive.
        /// </summary>
        public virtual bool DetermineAppear()
        {
            return IsActive;
        }

        public virtual bool DetermineDisappear()
        {
            return IsActive;
        }

        public virtual void ActivateRenderer()
        {
            if (Renderer != null)
            {
                LogInfo("랜더러 오브젝트를 활성화합니다.");

                Renderer.gameObject.SetActive(true);
            }
        }

        public virtual void DeactivateRenderer()
        {
            if (Renderer != null)
            {
                LogInfo("랜더러 오브젝트를 비활성화합니다.");
                Renderer.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 상호작용 오브젝트 UI 표시용 문자열- 이름
        /// </summary>
        public string InteractionNameStringKey { get; private set; }
        /// <summary>
        /// 상호작용 오브젝트 UI 표시용 문자열- 부가설명
        /// </summary>
        public string InteractionSubStringKey { get; private set; }

        /// <summary>
        /// Checks run in order and return on the first match, so an object matching more than one
        /// type gets the earliest value. A RewardBoxItem returns 4, a DropObject 3, a BaseBox 2 and
        /// any other object 1.
        /// </summary>
        public int GetSelectPriority()
        {
            if (this is RewardBoxItem)
            {
                return 4;
            }
            if (this is DropObject)
            {
                return 3;
            }
            if (this is BaseBox)
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// Same gating and order as TryOperate: inactive (unless ActivatedByInteraction), locked,
        /// then already operated.
        /// </summary>
        public virtual bool TrySelect()
        {
            if (IsActive == false && !ActivatedByInteraction)
            {
                LogWarning("비활성화된 오브젝트를 선택할 수 없습니다.");
                return false;
            }

            if (IsLocked)
            {
                LogWarning("잠금된 오브젝트를 선택할 수 없습니다.");
                return false;
            }

            if (IsOperated)
            {
                LogWarning("이미 작동한 오브젝트를 선택할 수 없습니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Spawns both UIs before any auto-operation. If operation then succeeds, OnOperate's
        /// Deselect removes them again at once for a one-shot object.
        /// </summary>
        public virtual void Select()
        {
            LogInfo("상호작용 오브젝트를 선택합니다.");

            SpawnInteractionUI();
            SpawnOrderInteractionUI();

            if (UseOperateOnSelect)
            {
                AutoOperate();
            }
        }

        public virtual void Deselect()
        {
            LogInfo("상호작용 오브젝트를 선택해제합니다.");

            DespawnInteractionUI();
            DespawnOrderInteractionUI();
        }

        protected void SetInteractionPopupString(string nameStringKey, string subStringKey)
        {
            InteractionNameStringKey = nameStringKey;
            InteractionSubStringKey = subStringKey;
        }

        protected void ResetInteractionPopupString()
        {
            InteractionNameStringKey = string.Empty;
            InteractionSubStringKey = string.Empty;
        }

        /// <summary>
        /// 상호작용 UI 소환 (InteractionUI.cs)
        /// </summary>
        protected virtual void SpawnInteractionUI()
        {
            if (UseInteractionUI || UseInteractionPopupUI)
            {
                if (_interactionUI == null)
                {
                    if (UseInteractionPopupUI)
                    {
                        _interactionUI = Resource.ResourcesManager.SpawnInteractionPopup(this);
                    }
                    else
                    {
                        _interactionUI = Resource.ResourcesManager.SpawnInteraction(this);
                    }

                    _interactionUI?.SetText(GetInteractionString());
                }
            }
        }

        /// <summary>
        /// 상호작용 UI 해제 (InteractionUI.cs)
        /// </summary>
        protected virtual void DespawnInteractionUI()
        {
            if (UseInteractionUI || UseInteractionPopupUI)
            {
                if (_interactionUI != null)
                {
                    _interactionUI.Despawn();
                    _interactionUI = null;
                }
            }
        }

        /// <summary>
        /// Plays the error animation on whichever of the interaction and price UIs are present.
        /// </summary>
        public virtual void OnFailedInteractionUI()
        {
            if (_interactionUI != null)
            {
                _interactionUI.PlayErrorAnimation();
            }

            if (_priceUI != null)
            {
                _priceUI.PlayErrorAnimation();
            }
        }

        public void SetInteractionText(string content)
        {
            if (UseInteractionUI || UseInteractionPopupUI)
            {
                _interactionUI?.SetText(content);
            }
        }

        protected void RefreshInteractionText()
        {
            if (UseInteractionUI || UseInteractionPopupUI)
            {
                _interactionUI?.SetText(GetInteractionString());
            }
        }

        /// <summary>
        /// 상호작용 오브젝트의 상호작용 문자열 반환
        /// </summary>
        public virtual string GetInteractionString()
        {
            return JsonDataManager.FindStringClone(ANIMATOR_OPERATE_PARAMETER_NAME);
        }

        /// <summary>
        /// 특수 상호작용 UI 소환 (OrderInteractionUI.cs)
        /// </summary>
        protected virtual void SpawnOrderInteractionUI()
        {
            if (UseOrderInteractionUI)
            {
                if (_orderInteractionUI == null)
                {
                    if (string.IsNullOrEmpty(InteractionSubStringKey))
                    {
                        _orderInteractionUI = Resource.ResourcesManager.SpawnOrderInteraction(this);
                    }

                    _orderInteractionUI?.SetText(GetOrderInteractionString());
                }
            }
        }

        /// <summary>
        /// 특수 상호작용 UI 해제 (OrderInteractionUI.cs)
        /// </summary>
        protected virtual void DespawnOrderInteractionUI()
        {
            if (UseOrderInteractionUI)
            {
                if (_orderInteractionUI != null)
                {
                    _orderInteractionUI.Despawn();
                    _orderInteractionUI = null;
                }
            }
        }

        public virtual void OnFailedOrderInteractionUI()
        {
            if (_orderInteractionUI != null)
            {
                _orderInteractionUI.PlayErrorAnimation();
            }
        }

        public void SetOrderInteractionText(string content)
        {
            if (UseOrderInteractionUI)
            {
                _orderInteractionUI?.SetText(content);
            }
        }

        protected void RefreshOrderInteractionText()
        {
            if (UseOrderInteractionUI)
            {
                _orderInteractionUI?.SetText(GetOrderInteractionString());
            }
        }

        /// <summary>
        /// 특수 상호작용 오브젝트의 상호작용 문자열 반환
        /// </summary>
        public virtual string GetOrderInteractionString()
        {
            return string.Empty;
        }

        /// <summary>
        /// Fills the "Item_Destroy" localized format with Price as its argument.
        /// </summary>
        public string GetDestroyString()
        {
            return string.Format(JsonDataManager.FindStringClone("Item_Destroy"), Price);
        }

        #region Spawn Despawn

        /// <summary>
        /// Pool callback: marks the object as pooled so Despawn returns it to the pool, and
        /// initializes it on first use or after OnDespawn reset the flags.
        /// </summary>
        public virtual void OnSpawn()
        {
            IsSpawned = true;

            if (!IsInitialized)
            {
                Initialization();
            }
        }

        /// <summary>
        /// Clearing IsInitialized here makes the next OnSpawn run Initialization again for the
        /// reused instance.
        /// </summary>
        public virtual void OnDespawn()
        {
            ResetToggles();
        }

        /// <summary>
        /// Removes the selection UI first, then returns the object to the pool when it came from
        /// one; an object placed without OnSpawn is destroyed instead.
        /// </summary>
        public virtual void Despawn()
        {
            Deselect();

            if (IsSpawned)
            {
                Resource.ResourcesManager.Despawn(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// IsAppear is not part of the reset.
        /// </summary>
        public void ResetToggles()
        {
            IsSpawned = false;
            IsInitialized = false;
            IsActive = false;
            IsLocked = false;
            IsOperated = false;
        }

        #endregion
    }
}
