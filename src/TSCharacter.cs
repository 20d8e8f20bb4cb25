/*
 * Gathers a character's parts (physics controller, animators, vital, stat, skill, buff and other
 * systems, plus every CharacterAbility below it) and runs them through LogicUpdate and
 * PhysicsUpdate. Initialization has to come first. It fills missing parts, applies character data,
 * resets both state machines, initializes parts and abilities, sets _isInitialized and calls
 * OnBattle. Both updates return early until then, and OnDespawn clears the flag again. A logic
 * frame runs input, ability processing, air-state changes, late ability processing and animator
 * updates in that order. Damage, kill and death arrive as events from the vital's Life, and
 * derived classes extend the virtual hooks.
 */
using System.Collections.Generic;
using ObmeRix.AI;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 캐릭터. 캐릭터를 이루는 부품(컨트롤러, 애니메이터, 생명력, 능력치, 능력 ...)을 모아 두고,
    /// CharacterManager가 매 프레임 부르는 LogicUpdate(입력, 능력, 애니메이터)와 PhysicsUpdate(이동)를 처리합니다.
    /// 부품은 Initialization에서 자신과 자식에서 찾으므로 없는 부품이 있어도 동작합니다.
    /// </summary>
    public class TSCharacter : XBehaviour
    {
        /// <summary>
        /// Face compares these against IsFacingRight. Right means true.
        /// </summary>
        public enum FacingDirections
        {
            Left,
            Right,
        }

        #region Fields

        [Header("Character")]
        public CharacterNames Name;
        public CharacterCamps Camp;
        public MonsterGrades Grade;
        public CharacterStyles Style;
        /// <summary>
        /// Only Left starts the character facing left. Every other Directions value starts it
        /// facing right, both in Awake and in the first Initialization.
        /// </summary>
        [Tooltip("모델이 처음 바라보는 방향")]
        public Directions DirectionOnStart = Directions.Right;
        /// <summary>
        /// SetupLevel raises it to at least 1.
        /// </summary>
        public int Level = 1;

        [Tooltip("앞이 낭떠러지면 멈추는 캐릭터인지")]
        public bool AvoidFalling;
        public bool BlockDropEXP;
        public bool BlockDropSpawn;
        [Tooltip("군중 제어(넉백, 기절 등)를 받지 않습니다.")]
        public bool IgnoreCrowdControl;
        /// <summary>
        /// When true, the TargetMask setter ignores writes. SetTargetCamp writes the field directly
        /// and is not affected.
        /// </summary>
        public bool FixedTargetCharacterCamp;
        /// <summary>
        /// Passed to every UpdateAnimatorBool call together with the parameter set built in
        /// InitializeAnimatorParameters.
        /// </summary>
        [Tooltip("파라미터 목록에 있는 애니메이터 파라미터만 갱신합니다.")]
        public bool PerformAnimatorSanityChecks = true;

        [Header("Parts")]
        public TSPhysicsController Controller;
        public Animator Animator;
        public CharacterAnimator CharacterAnimator;
        public CharacterRenderer CharacterRenderer;
        public Vital MyVital;
        public StatSystem Stat;
        public SkillSystem Skill;
        public BuffSystem Buff;
        public AttackSystem Attack;
        public BlinkSystem Blink;
        public SummonSystem Summon;
        public TSAIBrain Brain;
        public TSDropObjectSpawner DropObjectSpawner;
        public Collider2D ShieldCollider;

        [Tooltip("좌우 반전할 모델. 없으면 캐릭터 자체를 반전합니다.")]
        public Transform Model;
        [Tooltip("몸의 중심 (궤도 발사체 등의 기준점). 없으면 캐릭터 위치입니다.")]
        public Transform BodyPoint;
        [Tooltip("카메라가 따라가는 지점")]
        public Transform CameraTarget;

        /// <summary>
        /// Starts as an empty array, so the update loops do nothing before SetupComponents replaces
        /// it with every CharacterAbility found on this object and its children.
        /// </summary>
        private CharacterAbility[] _abilities = new CharacterAbility[0];
        /// <summary>
        /// Filled by InitializeAnimatorParameters with the hashes of the parameters the animator
        /// actually has.
        /// </summary>
        private readonly HashSet<int> _animatorParameters = new HashSet<int>();
        private TSStateMachine<MovementStates> _movementState;
        private TSStateMachine<CharacterConditions> _conditionState;
        private bool _isInitialized;
        /// <summary>
        /// Makes only the first Initialization set facing from DirectionOnStart. FlipModel leaves
        /// the model's scale sign flipped, so resetting IsFacingRight later without flipping back
        /// would make the flag and the model disagree.
        /// </summary>
        private bool _isFacingInitialized;
        /// <summary>
        /// Keeps repeated Initialization calls from adding the Life handlers twice, and lets
        /// UnregisterLifeEvents skip when none were added.
        /// </summary>
        private bool _isLifeEventRegistered;
        /// <summary>
        /// The camera target's local position, saved once, that SetCameraTargetOffset adds offsets
        /// to. Offsets therefore replace each other instead of piling up.
        /// </summary>
        private Vector3 _cameraTargetOrigin;
        private bool _isCameraTargetOriginSaved;
        private LayerMask _targetMask;
        private UIMinimapIcon _minimapIcon;

        private const string ANIMATOR_GROUNDED_PARAMETER_NAME = "Grounded";
        private const string ANIMATOR_FALLING_PARAMETER_NAME = "Falling";
        private const string ANIMATOR_IDLE_PARAMETER_NAME = "Idle";
        /// <summary>
        /// Hashes filled through the out arguments in InitializeAnimatorParameters and used by
        /// UpdateAnimators.
        /// </summary>
        private int _groundedAnimationParameter;
        private int _fallingAnimationParameter;
        private int _idleAnimationParameter;

        #endregion

        #region Properties

        /// <summary>
        /// Generated once in Awake, so it stays the same across repeated Initialization and despawn
        /// cycles of the same object.
        /// </summary>
        public SID SID { get; private set; }

        /// <summary>
        /// Created on first access, so abilities or callers reading it before Initialization still
        /// get a machine.
        /// </summary>
        public TSStateMachine<MovementStates> MovementState
        {
            get
            {
                if (_movementState == null)
                {
                    _movementState = new TSStateMachine<MovementStates>(false);
                }
                return _movementState;
            }
        }

        public TSStateMachine<CharacterConditions> ConditionState
        {
            get
            {
                if (_conditionState == null)
                {
                    _conditionState = new TSStateMachine<CharacterConditions>(false);
                }
                return _conditionState;
            }
        }

        /// <summary> 이 캐릭터의 애니메이터가 가진, 갱신해도 되는 파라미터 목록 </summary>
        public HashSet<int> AnimatorParameters
        {
            get { return _animatorParameters; }
        }

        public TSCharacterHorizontalMovement HorizontalMovement { get; private set; }

        public TSCharacterFly Fly { get; private set; }

        public bool IsInitialized
        {
            get { return _isInitialized; }
        }

        public bool IsFacingRight { get; private set; } = true;

        /// <summary> 거짓이면 Flip(이동이나 목표에 따른 방향 전환)이 무시됩니다. </summary>
        public bool CanFlip { get; set; } = true;

        /// <summary> 참이면 플레이어 입력을 받지 않습니다. </summary>
        public bool IsBlockInput { get; set; }

        /// <summary>
        /// False here. The player's subclass overrides it, and it decides whether HandleInput runs.
        /// </summary>
        public virtual bool IsPlayer
        {
            get { return false; }
        }

        /// <summary>
        /// A Dead condition wins over the vital. The backing field is read so this check does not
        /// create the machine. With no vital and no Dead condition, the character counts as alive.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                if (_conditionState != null && _conditionState.CurrentState == CharacterConditions.Dead)
                {
                    return false;
                }

                return MyVital == null || MyVital.IsAlive;
            }
        }

        /// <summary> 기절, 빙결, 붙잡힘, 속박처럼 군중 제어를 받는 중이면 true </summary>
        public bool IsCrowdControl
        {
            get
            {
                return ConditionState.Or(CharacterConditions.Frozen, CharacterConditions.Stunned,
                    CharacterConditions.Grabbed, CharacterConditions.Snared);
            }
        }

        /// <summary>
        /// Zero without a vital. A character without one reads 0 of 0 life, and IsCurrentMaxLife is
        /// false.
        /// </summary>
        public float CurrentLife
        {
            get { return MyVital != null ? MyVital.CurrentLife : 0f; }
        }

        public float MaxLife
        {
            get { return MyVital != null ? MyVital.MaxLife : 0f; }
        }

        public bool IsCurrentMaxLife
        {
            get { return MyVital != null && MyVital.CurrentLife >= MyVital.MaxLife; }
        }

        /// <summary> 충돌체의 높이 </summary>
        public float Height
        {
            get { return Controller != null ? Controller.Height() : 0f; }
        }

        /// <summary> 발 위치 (충돌체 밑면의 가운데) </summary>
        public Vector3 FootPoisition
        {
            get { return Controller != null ? Controller.ColliderBottomPosition : position; }
        }

        /// <summary>
        /// 바닥에 섰을 때의 위치. 바닥에 있으면 현재 위치이고, 공중이면 아래 장애물 위에 섰을 때의 위치입니다.
        /// 아래에 장애물이 없으면 현재 위치입니다.
        /// </summary>
        public Vector3 GroundPosition
        {
            // Example: position y 3.5, foot y 3, ground hit at y 1. The position moves down by 3 -
            // 1 = 2 to y 1.5, so the gap between pivot and foot is kept.
            get
            {
                if (Controller == null || Controller.State.IsGrounded)
                {
                    return position;
                }

                Vector3 foot = FootPoisition;
                // The ray has unlimited length and only hits layers in the controller's
                // ObstacleMask.
                RaycastHit2D hit = Physics2D.Raycast(foot, Vector2.down, float.PositiveInfinity, Controller.ObstacleMask);
                if (hit)
                {
                    return position + (Vector3.down * (foot.y - hit.point.y));
                }

                return position;
            }
        }

        /// <summary> 마지막으로 받은 피해의 방향 (넉백 방향) </summary>
        public Vector3 DamageDirection { get; private set; }

        public TSCharacter TargetCharacter { get; private set; }

        /// <summary> 목표 캐릭터의 트랜스폼. 목표가 없으면 null. </summary>
        public Transform Target { get; private set; }

        /// <summary> 목표로 삼는 캐릭터 레이어. 목표 진영이 고정되어 있으면 바뀌지 않습니다. </summary>
        public LayerMask TargetMask
        {
            get { return _targetMask; }
            // Writes are dropped while FixedTargetCharacterCamp is set.
            set
            {
                if (!FixedTargetCharacterCamp)
                {
                    _targetMask = value;
                }
            }
        }

        public CharacterData DataCharacter { get; private set; }

        public VProfile ProfileInfo
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        public VCharacter CharacterInfo
        {
            get { return GameApp.GetSelectedCharacter(); }
        }

        #endregion

        #region Unity

        /// <summary>
        /// Runs before any Initialization, so IsFacingRight and SID are valid from wake-up.
        /// </summary>
        protected virtual void Awake()
        {
            SID = SID.Generate();
            IsFacingRight = (DirectionOnStart != Directions.Left);
        }

        /// <summary>
        /// Overwrites every part slot, unlike SetupComponents, which fills only empty ones.
        /// Controller is looked for on this object only, and Model by the name Model.
        /// </summary>
        public override void AutoGetComponents()
        {
            Controller = GetComponent<TSPhysicsController>();
            CharacterAnimator = GetComponentInChildren<CharacterAnimator>();
            Animator = GetComponentInChildren<Animator>();
            CharacterRenderer = GetComponentInChildren<CharacterRenderer>();
            MyVital = GetComponentInChildren<Vital>();
            Stat = GetComponentInChildren<StatSystem>();
            Skill = GetComponentInChildren<SkillSystem>();
            Buff = GetComponentInChildren<BuffSystem>();
            Attack = GetComponentInChildren<AttackSystem>();
            Blink = GetComponentInChildren<BlinkSystem>();
            Summon = GetComponentInChildren<SummonSystem>();
            Brain = GetComponentInChildren<TSAIBrain>();
            DropObjectSpawner = GetComponentInChildren<TSDropObjectSpawner>();
            Model = FindTransform("Model");
        }

        #endregion

        #region Initialization

        /// <summary>
        /// 부품을 찾고 상태, 능력치, 생명력, 능력을 초기화한 뒤 전투를 시작합니다(OnBattle).
        /// 스포너가 캐릭터를 만든 직후에 부릅니다.
        /// </summary>
        public virtual void Initialization()
        {
            LogInfo("캐릭터를 초기화합니다.");

            // Parts must be found before anything below uses them, including the ability list and
            // the Stat owner.
            SetupComponents();

            // 데이터가 없으면 빈 데이터(유효하지 않음)가 들어오며, 진영과 등급은 인스펙터 값을 그대로 씁니다.
            DataCharacter = JsonDataManager.FindCharacterDataClone(Name);
            // Only valid data overrides the inspector's Camp, Grade and Style.
            if (DataValidator.IsValid(DataCharacter))
            {
                Camp = DataCharacter.Camp;
                Grade = DataCharacter.Grade;
                Style = DataCharacter.Style;
            }

            // Later initializations keep the current facing, because the model's scale was already
            // flipped to match it.
            if (!_isFacingInitialized)
            {
                IsFacingRight = (DirectionOnStart != Directions.Left);
                _isFacingInitialized = true;
            }

            // Clears flags and states left over from a previous life or use, before the parts
            // initialize.
            CanFlip = true;
            IsBlockInput = false;
            // Setting Normal also lifts the Dead condition that makes IsAlive false.
            ConditionState.ChangeState(CharacterConditions.Normal);
            MovementState.ChangeState(MovementStates.Idle);

            if (Controller != null)
            {
                Controller.Initialization();
            }
            if (CharacterAnimator != null)
            {
                CharacterAnimator.Initialization();
            }
            if (CharacterRenderer != null)
            {
                CharacterRenderer.Initialization();
            }
            // Uses the Animator chosen in SetupComponents. The set is not cleared, and a HashSet
            // ignores the same hashes added again by a later Initialization.
            InitializeAnimatorParameters();

            // The origin is saved only once, so a camera offset that is active during
            // re-initialization is not saved as the new origin.
            if (CameraTarget != null && !_isCameraTargetOriginSaved)
            {
                _cameraTargetOrigin = CameraTarget.localPosition;
                _isCameraTargetOriginSaved = true;
            }

            // Does nothing in this class. Subclasses set layers here, before stats and the vital
            // are initialized.
            RefreshGameLayer();
            // Stats are cleared and rebuilt before the vital and the abilities initialize.
            AddCharacterStats();

            if (MyVital != null)
            {
                // Handlers are hooked before the vital initializes. RegisterLifeEvents skips if
                // they are already hooked or Life is null.
                RegisterLifeEvents();
                MyVital.Initialize();
            }

            if (Summon != null)
            {
                Summon.Initialize();
            }

            // Abilities initialize after every part above, so they can use the controller,
            // animator, stats and vital.
            for (int i = 0; i < _abilities.Length; i++)
            {
                _abilities[i].Initialization();
            }

            // Set just before OnBattle. From here on, LogicUpdate and PhysicsUpdate stop returning
            // early.
            _isInitialized = true;

            OnBattle();
        }

        /// <summary> 비어 있는 부품 칸을 자신과 자식에서 찾아 채우고 능력 목록을 만듭니다. </summary>
        private void SetupComponents()
        {
            if (Controller == null) { Controller = GetComponent<TSPhysicsController>(); }
            if (CharacterAnimator == null) { CharacterAnimator = GetComponentInChildren<CharacterAnimator>(); }
            if (Animator == null)
            {
                // Prefers the CharacterAnimator's target animator and falls back to the first
                // Animator in the children.
                Animator = (CharacterAnimator != null && CharacterAnimator.TargetAnimator != null) ? CharacterAnimator.TargetAnimator : GetComponentInChildren<Animator>();
            }
            if (CharacterRenderer == null) { CharacterRenderer = GetComponentInChildren<CharacterRenderer>(); }
            if (MyVital == null) { MyVital = GetComponentInChildren<Vital>(); }
            if (Stat == null) { Stat = GetComponentInChildren<StatSystem>(); }
            if (Skill == null) { Skill = GetComponentInChildren<SkillSystem>(); }
            if (Buff == null) { Buff = GetComponentInChildren<BuffSystem>(); }
            if (Attack == null) { Attack = GetComponentInChildren<AttackSystem>(); }
            if (Blink == null) { Blink = GetComponentInChildren<BlinkSystem>(); }
            if (Summon == null) { Summon = GetComponentInChildren<SummonSystem>(); }
            if (Brain == null) { Brain = GetComponentInChildren<TSAIBrain>(); }
            if (DropObjectSpawner == null) { DropObjectSpawner = GetComponentInChildren<TSDropObjectSpawner>(); }
            // Without a body point, the character's own transform is used.
            if (BodyPoint == null) { BodyPoint = transform; }

            // A Stat that already has an owner keeps it.
            if (Stat != null && Stat.Owner == null)
            {
                Stat.Owner = this;
            }

            // Includes disabled components on active objects, but not components on inactive
            // objects. CheckAbilityUsable later filters by enabled.
            _abilities = GetComponentsInChildren<CharacterAbility>();
            // Runs after the array is built, so FindAbility searches it before falling back to
            // GetComponentInChildren.
            HorizontalMovement = FindAbility<TSCharacterHorizontalMovement>();
            Fly = FindAbility<TSCharacterFly>();
        }

        private void InitializeAnimatorParameters()
        {
            if (Animator == null)
            {
                return;
            }

            Animator.AddAnimatorParameterIfExists(ANIMATOR_GROUNDED_PARAMETER_NAME, out _groundedAnimationParameter, AnimatorControllerParameterType.Bool, _animatorParameters);
            Animator.AddAnimatorParameterIfExists(ANIMATOR_FALLING_PARAMETER_NAME, out _fallingAnimationParameter, AnimatorControllerParameterType.Bool, _animatorParameters);
            Animator.AddAnimatorParameterIfExists(ANIMATOR_IDLE_PARAMETER_NAME, out _idleAnimationParameter, AnimatorControllerParameterType.Bool, _animatorParameters);
        }

        private void RegisterLifeEvents()
        {
            // Called only when MyVital is set. A vital without Life gets no handlers.
            if (_isLifeEventRegistered || MyVital.Life == null)
            {
                return;
            }

            MyVital.Life.OnDamage += OnDamage;
            MyVital.Life.OnKilled += OnKilled;
            MyVital.Life.OnDeath += OnDeath;
            _isLifeEventRegistered = true;
        }

        private void UnregisterLifeEvents()
        {
            // Also handles a vital removed or a Life gone since registration.
            if (!_isLifeEventRegistered || MyVital == null || MyVital.Life == null)
            {
                return;
            }

            MyVital.Life.OnDamage -= OnDamage;
            MyVital.Life.OnKilled -= OnKilled;
            MyVital.Life.OnDeath -= OnDeath;
            _isLifeEventRegistered = false;
        }

        /// <summary> 레벨을 정합니다. 초기화에서 능력치를 더하기 전에 불립니다. </summary>
        public virtual void SetupLevel()
        {
            // Example: a Level of 0 or -2 becomes 1, and 5 stays 5.
            Level = Mathf.Max(1, Level);
        }

        /// <summary> 캐릭터의 레이어와 목표 레이어를 정합니다. </summary>
        protected virtual void RefreshGameLayer()
        {
        }

        /// <summary> 능력치를 비우고 캐릭터 기본 능력치를 다시 더합니다. 파생 클래스는 base 뒤에 자신의 능력치를 더합니다. </summary>
        public virtual void AddCharacterStats()
        {
            if (Stat != null)
            {
                // Clearing first means repeated Initialization rebuilds stats from scratch instead
                // of adding them twice.
                Stat.Clear();
            }
        }

        /// <summary> 전투를 시작(또는 다시 시작)합니다. 능력들에게 되살아났음을 알립니다. </summary>
        public virtual void OnBattle()
        {
            // Every entry is notified, without the enabled and initialized checks the update loops
            // use.
            for (int i = 0; i < _abilities.Length; i++)
            {
                _abilities[i].NotifyRespawn();
            }
        }

        #endregion

        #region Update

        /// <summary> 입력, 능력, 공중 상태, 애니메이터 순서로 한 프레임의 로직을 처리합니다. </summary>
        public virtual void LogicUpdate()
        {
            // Does nothing before Initialization, after OnDespawn, or while the object is
            // inactive.
            if (!_isInitialized || !gameObject.activeInHierarchy)
            {
                return;
            }

            HandleInput();

            // Abilities run in the order GetComponentsInChildren returned them, and that order
            // stays the same every frame.
            for (int i = 0; i < _abilities.Length; i++)
            {
                if (CheckAbilityUsable(_abilities[i]))
                {
                    _abilities[i].ProcessAbility();
                }
            }

            // Runs between the two passes, so LateProcessAbility sees this frame's landing or
            // falling change.
            UpdateAirState();

            for (int i = 0; i < _abilities.Length; i++)
            {
                if (CheckAbilityUsable(_abilities[i]))
                {
                    _abilities[i].LateProcessAbility();
                }
            }

            // Animator parameters are written last, after all state changes of the frame.
            UpdateAnimators();
        }

        /// <summary> 한 번의 물리 갱신으로 컨트롤러를 움직입니다. </summary>
        public virtual void PhysicsUpdate()
        {
            // Unlike LogicUpdate, this also needs a controller.
            if (!_isInitialized || Controller == null || !gameObject.activeInHierarchy)
            {
                return;
            }

            Controller.PhysicsUpdate();
        }

        /// <summary>
        /// Null, disabled and not yet initialized abilities are skipped by every update pass.
        /// </summary>
        private bool CheckAbilityUsable(CharacterAbility ability)
        {
            return ability != null && ability.enabled && ability.AbilityInitialized;
        }

        /// <summary> 입력을 받을 수 있는 플레이어면 능력들이 입력을 읽고, 막혀 있으면 남은 입력을 지웁니다. </summary>
        private void HandleInput()
        {
            if (!IsPlayer)
            {
                return;
            }

            // Both this character's IsBlockInput and the global setting must allow input.
            bool canReceiveInput = !IsBlockInput && !Singleton<GameSetting>.Instance.Input.IsBlockCharacterInput;
            for (int i = 0; i < _abilities.Length; i++)
            {
                if (!CheckAbilityUsable(_abilities[i]))
                {
                    continue;
                }

                if (canReceiveInput)
                {
                    _abilities[i].EarlyProcessAbility();
                }
                else
                {
                    _abilities[i].ResetInput();
                }
            }
        }

        /// <summary>
        /// 바닥을 벗어난 대기, 걷기는 낙하로, 꼭대기를 지난 점프는 낙하로, 착지한 점프와 낙하는 대기로 바꿉니다.
        /// 방금 뛰어 위로 향하는 힘이 남아 있으면 아직 착지로 보지 않습니다.
        /// </summary>
        private void UpdateAirState()
        {
            // A dead character keeps its movement state in the air.
            if (Controller == null || !IsAlive)
            {
                return;
            }

            MovementStates state = MovementState.CurrentState;
            if (Controller.State.IsGrounded)
            {
                // Example: on the frame of a jump the character is still grounded with Speed.y 5,
                // so it stays Jumping. It turns Idle only once y is 0 or below.
                if ((state == MovementStates.Falling || state == MovementStates.Jumping) && Controller.Speed.y <= 0f)
                {
                    ChangeMovementState(MovementStates.Idle);
                }
            }
            else
            {
                if (state == MovementStates.Idle || state == MovementStates.Walking)
                {
                    // Idle or Walking becomes Falling only while both gravity and collisions are
                    // active. With either off, the character keeps its ground state in the air.
                    if (Controller.IsGravityActive && Controller.IsCollisionsActive)
                    {
                        ChangeMovementState(MovementStates.Falling);
                    }
                }
                else if (state == MovementStates.Jumping && Controller.Speed.y < 0f)
                {
                    ChangeMovementState(MovementStates.Falling);
                }
            }
        }

        private void UpdateAnimators()
        {
            if (Animator != null)
            {
                // Without a controller the character is treated as not grounded.
                bool isGrounded = Controller != null && Controller.State.IsGrounded;
                Animator.UpdateAnimatorBool(_groundedAnimationParameter, isGrounded, _animatorParameters, PerformAnimatorSanityChecks);
                Animator.UpdateAnimatorBool(_fallingAnimationParameter, MovementState.CurrentState == MovementStates.Falling, _animatorParameters, PerformAnimatorSanityChecks);
                Animator.UpdateAnimatorBool(_idleAnimationParameter, MovementState.CurrentState == MovementStates.Idle, _animatorParameters, PerformAnimatorSanityChecks);
            }

            for (int i = 0; i < _abilities.Length; i++)
            {
                if (CheckAbilityUsable(_abilities[i]))
                {
                    _abilities[i].UpdateAnimator();
                }
            }
        }

        #endregion

        #region State

        public void ChangeMovementState(MovementStates newState)
        {
            MovementState.ChangeState(newState);
        }

        public void ChangeConditionState(CharacterConditions newCondition)
        {
            ConditionState.ChangeState(newCondition);
        }

        /// <summary> 모든 능력을 처음 상태로 되돌립니다. </summary>
        public void ResetAbilities()
        {
            // Unlike the update loops, the enabled state is not checked, so disabled but
            // initialized abilities are reset too.
            for (int i = 0; i < _abilities.Length; i++)
            {
                if (_abilities[i] != null && _abilities[i].AbilityInitialized)
                {
                    _abilities[i].ResetInput();
                    _abilities[i].ResetAbility();
                }
            }
        }

        /// <summary> T 종류의 능력. 없으면 null. </summary>
        public T FindAbility<T>() where T : CharacterAbility
        {
            // Returns the first ability of type T in the array. The fallback also finds a T before
            // SetupComponents has filled the array.
            for (int i = 0; i < _abilities.Length; i++)
            {
                if (_abilities[i] is T ability)
                {
                    return ability;
                }
            }

            return GetComponentInChildren<T>();
        }

        /// <summary> 컨트롤러가 레이를 쏠 충돌체 경계를 다시 계산합니다. (충돌체 크기를 바꾼 뒤) </summary>
        public void RecalculateRays()
        {
            if (Controller != null)
            {
                Controller.SetRaysParameters();
            }
        }

        #endregion

        #region Facing

        /// <summary> 방향을 바꿉니다. CanFlip이 거짓이면 무시합니다. </summary>
        public void Flip()
        {
            if (!CanFlip)
            {
                return;
            }

            FlipModel();
        }

        /// <summary> CanFlip과 상관없이 모델을 좌우 반전하고 바라보는 방향을 바꿉니다. </summary>
        public void FlipModel()
        {
            // Negating scale.x and toggling IsFacingRight happen together. Example: scale x 1
            // becomes -1 and the flag goes from true to false. Changing one without the other
            // makes the flag and the model disagree.
            Transform target = (Model != null) ? Model : transform;
            Vector3 scale = target.localScale;
            scale.x = -scale.x;
            target.localScale = scale;

            IsFacingRight = !IsFacingRight;
        }

        public void Face(FacingDirections direction)
        {
            // Flips only when the wanted side differs from the current one, and Flip still obeys
            // CanFlip.
            if ((direction == FacingDirections.Right) != IsFacingRight)
            {
                Flip();
            }
        }

        /// <summary> point 쪽을 바라봅니다. 가로 위치가 같으면 그대로 둡니다. </summary>
        public void Face(Vector3 point)
        {
            // An equal x would pick Left by the comparison below, so it is skipped to keep the
            // current facing.
            if (Mathf.Approximately(point.x, position.x))
            {
                return;
            }

            Face(point.x > position.x ? FacingDirections.Right : FacingDirections.Left);
        }

        /// <summary> 목표를 바라봅니다. </summary>
        public void FaceToTarget()
        {
            if (Target != null)
            {
                Face(Target.position);
            }
        }

        /// <summary> 목표의 반대쪽을 바라봅니다. </summary>
        public void UnfaceTarget()
        {
            // Goes through Face and Flip, so CanFlip still applies.
            if (Target != null && !Mathf.Approximately(Target.position.x, position.x))
            {
                Face(Target.position.x > position.x ? FacingDirections.Left : FacingDirections.Right);
            }
        }

        /// <summary> CanFlip과 상관없이 목표를 바라봅니다. </summary>
        public void CompelFaceTarget()
        {
            // Uses FlipModel directly, so CanFlip is bypassed. Equal x keeps the facing.
            if (Target == null || Mathf.Approximately(Target.position.x, position.x))
            {
                return;
            }

            if ((Target.position.x > position.x) != IsFacingRight)
            {
                FlipModel();
            }
        }

        /// <summary> 바라보는 방향 앞의 발밑에 바닥이 없으면 true. 공중에 있으면 false. </summary>
        public bool CheckForwardHoles()
        {
            if (Controller == null || !Controller.State.IsGrounded)
            {
                return false;
            }

            // Starts at the bottom corner on the facing side, raised 0.1. The 0.6 ray therefore
            // finds ground up to 0.5 below that corner.
            Vector3 origin = IsFacingRight ? Controller.BoundsBottomRightCorner : Controller.BoundsBottomLeftCorner;
            origin += Vector3.up * 0.1f;
            RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.down, 0.6f, Controller.ObstacleMask);
            return !hit;
        }

        #endregion

        #region Target

        public virtual void SetTarget(TSCharacter targetCharacter)
        {
            TargetCharacter = targetCharacter;
            // Passing null clears both the character and its transform.
            Target = (targetCharacter != null) ? targetCharacter.transform : null;
        }

        public void ResetTarget()
        {
            SetTarget(null);
        }

        /// <summary> 목표로 삼을 진영을 정하고 그 진영의 레이어를 목표 레이어로 씁니다. </summary>
        public void SetTargetCamp(CharacterCamps camp)
        {
            // Writes the field directly, so a fixed target camp does not stop it. Any camp not
            // listed gives mask 0, which matches no layer.
            switch (camp)
            {
                case CharacterCamps.Player:
                    _targetMask = GameLayerMasks.Player;
                    break;
                case CharacterCamps.Monster:
                    _targetMask = GameLayerMasks.Monster;
                    break;
                case CharacterCamps.Ally:
                    _targetMask = GameLayerMasks.Ally;
                    break;
                default:
                    _targetMask = 0;
                    break;
            }
        }

        #endregion

        #region Damage & Death

        /// <summary> 생명력이 피해를 받으면 불립니다. </summary>
        protected virtual void OnDamage(DamageResult damageResult)
        {
            if (damageResult == null)
            {
                return;
            }

            // The hit animation plays for every non-null result, even when knockback is skipped.
            if (CharacterAnimator != null)
            {
                CharacterAnimator.PlayDamageAnimation(false);
            }

            // Knockback needs the character alive, not immune to crowd control, and an attacker on
            // the result.
            if (IsAlive && !IgnoreCrowdControl && damageResult.Attacker != null)
            {
                ApplyDamageFV(damageResult);
            }
        }

        /// <summary> 피해에 따른 강제 이동(넉백). 기본은 넉백 방향만 기억합니다. </summary>
        public virtual void ApplyDamageFV(DamageResult damageResult)
        {
            // Only the direction is kept here. Subclasses add the actual movement.
            DamageDirection = damageResult.DamageDirection;
        }

        /// <summary> 생명력이 다해 죽을 때 처치자(없으면 null)와 함께 불립니다. OnDeath보다 먼저 불립니다. </summary>
        protected virtual void OnKilled(TSCharacter attacker)
        {
            LogInfo("처치되었습니다. 처치자:{0}", (attacker != null) ? attacker.Name.ToString() : "-");
        }

        /// <summary> 죽으면 불립니다. 상태를 사망으로 바꾸고 움직임을 멈춘 뒤 사망 애니메이션을 재생합니다. </summary>
        protected virtual void OnDeath()
        {
            LogInfo("사망합니다.");

            // Dead is set first, so IsAlive is false for everything reacting below.
            ChangeConditionState(CharacterConditions.Dead);
            ResetTarget();

            if (Summon != null)
            {
                Summon.OnDeath();
            }

            if (Controller != null)
            {
                // Only horizontal force is zeroed, so a character dying in the air keeps its
                // vertical speed.
                Controller.SetHorizontalForce(0f);
            }

            // Only initialized abilities are told about the death.
            for (int i = 0; i < _abilities.Length; i++)
            {
                if (_abilities[i] != null && _abilities[i].AbilityInitialized)
                {
                    _abilities[i].NotifyDeath();
                }
            }

            if (CharacterAnimator != null)
            {
                CharacterAnimator.PlayDeathAnimation();
            }
        }

        #endregion

        #region Spawn & Despawn

        public void PlaySpawnAnimation()
        {
            if (CharacterAnimator != null)
            {
                CharacterAnimator.PlaySpawnAnimation();
            }
        }

        public void PlaySpecialSpawnAnimation(string animationName)
        {
            if (CharacterAnimator != null)
            {
                CharacterAnimator.PlaySpecialSpawnAnimation(animationName);
            }
        }

        /// <summary> 캐릭터를 오브젝트 풀로 돌려보냅니다. </summary>
        public void Despawn()
        {
            LogInfo("캐릭터를 디스폰합니다.");

            // Cleanup runs before the pool return. An object that is already inactive is cleaned
            // up but not handed to ResourcesManager.
            OnDespawn();

            if (gameObject.activeInHierarchy)
            {
                ResourcesManager.Despawn(gameObject);
            }
        }

        /// <summary> 디스폰할 때 불립니다. 캐릭터 목록에서 빠지고 생명력 이벤트를 풉니다. </summary>
        public virtual void OnDespawn()
        {
            // Unhooking life events here lets the next Initialization register them again through
            // the cleared flag.
            UnregisterLifeEvents();
            ResetTarget();
            Singleton<CharacterManager>.Instance.Unregister(this);
            // Stops both updates until Initialization runs again.
            _isInitialized = false;
        }

        #endregion

        #region Animator Layer & Camera & Minimap

        /// <summary> 몸 이외의 애니메이터 레이어를 끕니다. (물약 마시기, 대시처럼 몸 전체로 하는 동작) </summary>
        public void DisableAnimatorLayerWeight()
        {
            if (CharacterAnimator != null)
            {
                CharacterAnimator.DisableLayerWeight();
            }
        }

        public void SetupAnimatorLayerWeight()
        {
            if (CharacterAnimator != null)
            {
                CharacterAnimator.SetupLayerWeight();
            }
        }

        /// <summary> 카메라가 따라가는 지점을 원래 위치에서 offset만큼 옮깁니다. </summary>
        public void SetCameraTargetOffset(Vector3 offset)
        {
            if (CameraTarget == null)
            {
                return;
            }

            // Saves the origin here too, in case an offset is set before Initialization.
            if (!_isCameraTargetOriginSaved)
            {
                _cameraTargetOrigin = CameraTarget.localPosition;
                _isCameraTargetOriginSaved = true;
            }

            // Example: origin (0, 1, 0) with offset (0, 0.5, 0) gives (0, 1.5, 0) however many
            // times it is called.
            CameraTarget.localPosition = _cameraTargetOrigin + offset;
        }

        public void SpawnHUDMinimapIcon(MinimapObjectNames minimapName, string content)
        {
            if (UIManager.Instance == null || UIManager.Instance.HUDMinimap == null)
            {
                return;
            }

            // Only the latest icon is kept, so a second call overwrites the reference to the
            // first.
            _minimapIcon = UIManager.Instance.HUDMinimap.Add(minimapName, content, transform, Vector2.zero);
        }

        public void DespawnHUDMinimapIcon(MinimapObjectNames minimapName, string content)
        {
            if (UIManager.Instance == null || UIManager.Instance.HUDMinimap == null)
            {
                return;
            }

            // Removes by name and content first, then the kept icon by reference.
            UIManager.Instance.HUDMinimap.Remove(minimapName, content);
            if (_minimapIcon != null)
            {
                UIManager.Instance.HUDMinimap.Remove(_minimapIcon);
                _minimapIcon = null;
            }
        }

        #endregion

        #region Log

        public void LogInfo(string format, params object[] args)
        {
            // Every line gets the prefix from GetLogPrefix: "[Character] ", then Name, then the
            // GameObject name in parentheses and a comma.
            Log.Info(LogTags.Character, GetLogPrefix() + format, args);
        }

        public void LogError(string format, params object[] args)
        {
            Log.Error(GetLogPrefix() + format, args);
        }

        private string GetLogPrefix()
        {
            return "[Character] " + Name.ToString() + "(" + name + "), ";
        }

        #endregion
    }
}
