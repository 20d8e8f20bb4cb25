using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Feedbacks;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 캐릭터 능력의 기반 클래스.
    /// 소유 캐릭터(TSCharacter)가 매 로직 갱신마다 입력 처리(HandleInput, 플레이어이고 입력이 막혀 있지 않을 때만),
    /// 능력 처리(ProcessAbility), 애니메이터 갱신(UpdateAnimator) 순서로 부릅니다.
    /// 차단 상태(BlockingMovementStates, BlockingConditionStates) 중 하나라도 현재 상태이면 능력은 허가되지 않습니다.
    /// </summary>
    public abstract class CharacterAbility : XBehaviour
    {
        /// <summary> 능력의 종류 </summary>
        public enum Types
        {
            HorizontalMovement, // 가로 이동
            Jump,               // 점프
            Crouch,             // 앉기
            Dash,               // 대시
            Dive,               // 강하
            Fly,                // 비행
            Ladder,             // 사다리
            LedgeHang,          // 난간 매달리기
            Interaction,        // 상호작용
            ConsumePotion,      // 물약 소모
            Skill,              // 기술
            Stun,               // 기절
            ForceVelocity,      // 강제 이동
        }

        #region Fields

        [Tooltip("이 값이 거짓이면 능력이 허가되지 않습니다.")]
        public bool AbilityPermitted = true;

        [Tooltip("능력 시작시 재생할 연출")]
        public TSFeedbacks AbilityStartFeedbacks;
        [Tooltip("능력 종료시 재생할 연출")]
        public TSFeedbacks AbilityStopFeedbacks;

        protected TSCharacter _owner;
        protected TSPhysicsController _controller;
        protected TSStateMachine<MovementStates> _movement;
        protected TSStateMachine<CharacterConditions> _condition;

        protected float _horizontalInput;
        protected float _verticalInput;

        protected bool _startFeedbackIsPlaying;
        protected bool _abilityInitialized;

        #endregion

        #region Properties

        /// <summary> 능력의 종류 </summary>
        public abstract Types Type { get; }

        /// <summary> 이 능력을 막는 캐릭터 상태. 기본은 없음. </summary>
        public virtual CharacterConditions[] BlockingConditionStates
        {
            get { return null; }
        }

        /// <summary> 이 능력을 막는 이동 상태. 기본은 없음. </summary>
        public virtual MovementStates[] BlockingMovementStates
        {
            get { return null; }
        }

        /// <summary>
        /// 능력을 지금 쓸 수 있는지. 허가되어 있고, 현재 이동 상태와 캐릭터 상태가 차단 상태가 아니어야 합니다.
        /// </summary>
        public virtual bool AbilityAuthorized
        {
            get
            {
                if (!AbilityPermitted)
                {
                    return false;
                }

                if (_movement != null && _movement.Or(BlockingMovementStates))
                {
                    return false;
                }

                if (_condition != null && _condition.Or(BlockingConditionStates))
                {
                    return false;
                }

                return true;
            }
        }

        public bool AbilityInitialized
        {
            get { return _abilityInitialized; }
        }

        public TSCharacter Owner
        {
            get { return _owner; }
        }

        public TSPhysicsController Controller
        {
            get { return _controller; }
        }

        public Animator Animator
        {
            get { return _owner != null ? _owner.Animator : null; }
        }

        public Vital Vital
        {
            get { return _owner != null ? _owner.MyVital : null; }
        }

        protected VProfile ProfileInfo
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        protected VCharacter CharacterInfo
        {
            get { return GameApp.GetSelectedCharacter(); }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// 소유 캐릭터와 그 컨트롤러, 상태 머신을 가져오고 애니메이터 파라미터를 등록합니다.
        /// 소유 캐릭터의 Initialization에서 불립니다.
        /// </summary>
        public virtual void Initialization()
        {
            _owner = GetComponentInParent<TSCharacter>();
            if (_owner != null)
            {
                _controller = _owner.Controller;
                _movement = _owner.MovementState;
                _condition = _owner.ConditionState;
            }
            else
            {
                _controller = GetComponentInParent<TSPhysicsController>();
            }

            InitializeAnimatorParameters();
            _abilityInitialized = true;
        }

        /// <summary> 이 능력이 쓰는 애니메이터 파라미터를 소유 캐릭터의 파라미터 목록에 등록합니다. </summary>
        protected virtual void InitializeAnimatorParameters()
        {
        }

        #endregion

        #region Update

        /// <summary>
        /// 입력 값을 읽고 HandleInput을 부릅니다. 소유 캐릭터가 입력을 받을 수 있을 때만 불립니다.
        /// </summary>
        public virtual void EarlyProcessAbility()
        {
            InternalHandleInput();
        }

        /// <summary> 매 로직 갱신마다 능력을 처리합니다. </summary>
        public virtual void ProcessAbility()
        {
        }

        /// <summary> 모든 능력의 ProcessAbility가 끝난 뒤에 불립니다. 다른 능력이 정한 힘 위에 덧씌울 때 씁니다. </summary>
        public virtual void LateProcessAbility()
        {
        }

        /// <summary> 매 로직 갱신의 끝에 능력이 쓰는 애니메이터 파라미터를 갱신합니다. </summary>
        public virtual void UpdateAnimator()
        {
        }

        protected virtual void InternalHandleInput()
        {
            TSInputManager inputManager = Singleton<TSInputManager>.Instance;
            if (inputManager == null)
            {
                return;
            }

            _horizontalInput = inputManager.PrimaryMovement.x;
            _verticalInput = inputManager.PrimaryMovement.y;

            HandleInput();
        }

        /// <summary> 입력에 따라 능력을 시작하거나 멈춥니다. </summary>
        protected virtual void HandleInput()
        {
        }

        /// <summary> 입력 값을 모두 지웁니다. 입력이 막힌 캐릭터의 능력이 지난 입력으로 움직이지 않도록 합니다. </summary>
        public virtual void ResetInput()
        {
            _horizontalInput = 0f;
            _verticalInput = 0f;
        }

        /// <summary> 능력을 처음 상태로 되돌립니다. </summary>
        public virtual void ResetAbility()
        {
        }

        #endregion

        #region Feedbacks

        public virtual void PlayAbilityStartFeedbacks()
        {
            if (AbilityStartFeedbacks != null)
            {
                AbilityStartFeedbacks.PlayFeedbacks(position);
            }
            _startFeedbackIsPlaying = true;
        }

        public virtual void StopStartFeedbacks()
        {
            if (AbilityStartFeedbacks != null)
            {
                AbilityStartFeedbacks.StopFeedbacks();
            }
            _startFeedbackIsPlaying = false;
        }

        public virtual void PlayAbilityStopFeedbacks()
        {
            if (AbilityStopFeedbacks != null)
            {
                AbilityStopFeedbacks.PlayFeedbacks(position);
            }
        }

        #endregion

        #region Events

        /// <summary> 소유 캐릭터가 죽으면 불립니다. 시작 연출을 멈춥니다. </summary>
        protected virtual void OnDeath()
        {
            StopStartFeedbacks();
        }

        /// <summary> 소유 캐릭터가 되살아나거나 다시 전투를 시작하면 불립니다. </summary>
        protected virtual void OnRespawn()
        {
        }

        /// <summary> 소유 캐릭터가 죽거나 되살아날 때 이 능력에 알려 줍니다. </summary>
        public void NotifyDeath()
        {
            OnDeath();
        }

        public void NotifyRespawn()
        {
            OnRespawn();
        }

        #endregion

        #region Log

        protected virtual void LogProgress(string format)
        {
            Log.Progress(LogTags.Ability, "{0}", GetLogPrefix() + format);
        }

        protected virtual void LogInfo(string format)
        {
            Log.Info(LogTags.Ability, "{0}", GetLogPrefix() + format);
        }

        protected virtual void LogWarning(string format)
        {
            Log.Warning(LogTags.Ability, "{0}", GetLogPrefix() + format);
        }

        protected virtual void LogProgress(string format, params object[] args)
        {
            Log.Progress(LogTags.Ability, GetLogPrefix() + format, args);
        }

        protected virtual void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Ability, GetLogPrefix() + format, args);
        }

        protected virtual void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Ability, GetLogPrefix() + format, args);
        }

        private string GetLogPrefix()
        {
            string ownerName = (_owner != null) ? _owner.Name.ToString() : name;
            return "[Ability] " + Type.ToString() + ", " + ownerName + ", ";
        }

        #endregion
    }
}
