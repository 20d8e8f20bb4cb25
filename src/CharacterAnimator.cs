/*
 * Drives a character model's Animator from gameplay calls and keeps busy flags (attacking,
 * damaged, turning, dashing, potion use, casting) in step with the states the animator actually
 * enters and leaves. Initialization resolves the owner and Animator, registers parameter IDs once,
 * and then clears every flag. Play and Set methods write triggers, bools and floats through
 * TSAnimatorEx, using the owner's shared parameter list when there is an owner.
 * OnAnimatorStateEnter and OnAnimatorStateExit match the reported state name against the last
 * attack name and the fixed parameter names to set and clear those flags. Attack states can lock
 * the owner's horizontal movement, keyed by this object, until the state exits or a reset or death
 * unlocks it.
 */
using System;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 캐릭터 모델의 애니메이터를 다룹니다.
    /// 공격, 피격, 사망, 등장, 순간이동 같은 동작 애니메이션을 재생하고, 애니메이터 상태에 들어가고 나올 때
    /// (AnimatorStateMachine이 알려 줌) 진행 중 플래그(IsAttacking, IsDamaging ...)를 갱신합니다.
    /// 파라미터는 소유 캐릭터의 파라미터 목록(AnimatorParameters)에 있는 것만 씁니다.
    /// </summary>
    public class CharacterAnimator : XBehaviour, IAnimatorStateMachine
    {
        #region Animator Parameter Names

        public const string ANIMATOR_DAMAGE_PARAMETER_NAME = "Damage";
        public const string ANIMATOR_DEATH_PARAMETER_NAME = "Death";
        public const string ANIMATOR_SPAWN_PARAMETER_NAME = "Spawn";
        public const string ANIMATOR_TELEPORT_PARAMETER_NAME = "Teleport";
        public const string ANIMATOR_TURN_PARAMETER_NAME = "Turn";
        public const string ANIMATOR_DASH_PARAMETER_NAME = "Dash";
        public const string ANIMATOR_BLINK_PARAMETER_NAME = "Blink";
        public const string ANIMATOR_INTERACT_PARAMETER_NAME = "Interact";
        public const string ANIMATOR_CONSUME_POTION_PARAMETER_NAME = "ConsumePotion";
        public const string ANIMATOR_SPECIAL_IDLE_PARAMETER_NAME = "SpecialIdle";
        public const string ANIMATOR_PHASE_PARAMETER_NAME = "Phase";
        public const string ANIMATOR_MOVE_SPEED_PARAMETER_NAME = "MoveSpeed";
        public const string ANIMATOR_ATTACK_SPEED_PARAMETER_NAME = "AttackSpeed";
        public const string ANIMATOR_ALIVE_PARAMETER_NAME = "Alive";

        #endregion

        #region Animator Parameter ID

        protected int ANIMATOR_DAMAGE_PARAMETER_ID;
        protected int ANIMATOR_DEATH_PARAMETER_ID;
        protected int ANIMATOR_SPAWN_PARAMETER_ID;
        protected int ANIMATOR_TELEPORT_PARAMETER_ID;
        protected int ANIMATOR_TURN_PARAMETER_ID;
        protected int ANIMATOR_BLINK_PARAMETER_ID;
        protected int ANIMATOR_INTERACT_PARAMETER_ID;
        protected int ANIMATOR_SPECIAL_IDLE_PARAMETER_ID;
        protected int ANIMATOR_PHASE_PARAMETER_ID;
        protected int ANIMATOR_MOVE_SPEED_PARAMETER_ID;
        protected int ANIMATOR_ATTACK_SPEED_PARAMETER_ID;
        protected int ANIMATOR_ALIVE_PARAMETER_ID;

        #endregion

        #region Fields

        /// <summary>
        /// Serialized references that AutoGetComponents fills in; Initialization copies them into
        /// _owner and _animator, falling back to a search when they are empty.
        /// </summary>
        public TSCharacter Owner;
        public Animator TargetAnimator;

        protected TSCharacter _owner;
        protected Animator _animator;

        /// <summary>
        /// Set only when an attack trigger or bool is accepted, and then compared with animator
        /// state names, so an attack state must have the same name as its trigger for IsAttacking
        /// to be set.
        /// </summary>
        protected string _attackAnimationName;
        protected int _damageTriggerIndex;
        protected int _damageTypeIndex;

        /// <summary> 공격 애니메이션 상태를 나올 때 애니메이션 이름과 함께 불립니다. </summary>
        protected Action<string> RefreshAttackCooldown;

        /// <summary>
        /// Local parameter set, used only when no owner is found; otherwise the owner's list is
        /// shared so every component registers into and checks the same set.
        /// </summary>
        private readonly HashSet<int> _animatorParameters = new HashSet<int>();
        private SkillAnimation _currentSkillAnimation;
        /// <summary>
        /// Layer weights captured at the first Initialization, indexed by layer, and restored by
        /// SetupLayerWeight.
        /// </summary>
        private float[] _layerWeights;
        /// <summary>
        /// Records that this object holds a movement lock, so unlocking calls UnlockMovement only
        /// after a matching LockMovement.
        /// </summary>
        private bool _isMovementLockedByAttack;
        private bool _isInitialized;

        #endregion

        #region Properties

        /// <summary> 쓸 수 있는 파라미터 목록. 소유 캐릭터가 있으면 캐릭터의 목록을 함께 씁니다. </summary>
        public ICollection<int> AnimatorParameters
        {
            get { return _owner != null ? _owner.AnimatorParameters : _animatorParameters; }
        }

        public string AttackingAnimationName
        {
            get { return _attackAnimationName; }
        }

        public bool IsAttacking { get; protected set; }
        public bool IsCasting { get; protected set; }
        public bool IsDamaging { get; set; }
        public bool IsDashing { get; protected set; }
        public bool IsTurning { get; protected set; }
        public bool IsConsumingPotion { get; protected set; }
        public bool IsBlockingDamageAnimationWhileAttack { get; protected set; }
        public bool IsBlockingDamageAnimationWhileCast { get; protected set; }

        #endregion

        #region Initialization

        public override void AutoGetComponents()
        {
            Owner = GetComponentInParent<TSCharacter>();
            TargetAnimator = GetComponent<Animator>();
        }

        /// <summary> 소유 캐릭터와 애니메이터를 찾고 파라미터를 등록합니다. 소유 캐릭터의 Initialization에서 불립니다. </summary>
        public virtual void Initialization()
        {
            // Resolution order is the assigned field, then this GameObject, then its children; a
            // null result leaves every animator call further down without an Animator.
            _owner = Owner != null ? Owner : GetComponentInParent<TSCharacter>();
            _animator = TargetAnimator != null ? TargetAnimator : GetComponent<Animator>();
            if (_animator == null)
            {
                _animator = GetComponentInChildren<Animator>();
            }

            // Parameter IDs and layer weights are captured only on the first call. Later calls
            // still clear the flags and set Alive back to true, so a repeated Initialization
            // returns the character to a living idle state.
            if (!_isInitialized)
            {
                InitializeAnimatorParameters();
                SaveLayerWeights();
                _isInitialized = true;
            }

            ResetStates();
            TSAnimatorEx.UpdateAnimatorBool(_animator, ANIMATOR_ALIVE_PARAMETER_ID, true, AnimatorParameters);
        }

        protected virtual void InitializeAnimatorParameters()
        {
            if (_animator == null)
            {
                return;
            }

            // Each call writes the parameter's ID to the out field and registers it in
            // AnimatorParameters; later updates pass that same collection.
            _animator.AddAnimatorParameterIfExists(ANIMATOR_DAMAGE_PARAMETER_NAME, out ANIMATOR_DAMAGE_PARAMETER_ID, AnimatorControllerParameterType.Trigger, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_DEATH_PARAMETER_NAME, out ANIMATOR_DEATH_PARAMETER_ID, AnimatorControllerParameterType.Trigger, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_SPAWN_PARAMETER_NAME, out ANIMATOR_SPAWN_PARAMETER_ID, AnimatorControllerParameterType.Trigger, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_TELEPORT_PARAMETER_NAME, out ANIMATOR_TELEPORT_PARAMETER_ID, AnimatorControllerParameterType.Trigger, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_TURN_PARAMETER_NAME, out ANIMATOR_TURN_PARAMETER_ID, AnimatorControllerParameterType.Trigger, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_BLINK_PARAMETER_NAME, out ANIMATOR_BLINK_PARAMETER_ID, AnimatorControllerParameterType.Bool, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_INTERACT_PARAMETER_NAME, out ANIMATOR_INTERACT_PARAMETER_ID, AnimatorControllerParameterType.Bool, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_SPECIAL_IDLE_PARAMETER_NAME, out ANIMATOR_SPECIAL_IDLE_PARAMETER_ID, AnimatorControllerParameterType.Trigger, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_PHASE_PARAMETER_NAME, out ANIMATOR_PHASE_PARAMETER_ID, AnimatorControllerParameterType.Float, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_MOVE_SPEED_PARAMETER_NAME, out ANIMATOR_MOVE_SPEED_PARAMETER_ID, AnimatorControllerParameterType.Float, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_ATTACK_SPEED_PARAMETER_NAME, out ANIMATOR_ATTACK_SPEED_PARAMETER_ID, AnimatorControllerParameterType.Float, AnimatorParameters);
            _animator.AddAnimatorParameterIfExists(ANIMATOR_ALIVE_PARAMETER_NAME, out ANIMATOR_ALIVE_PARAMETER_ID, AnimatorControllerParameterType.Bool, AnimatorParameters);
        }

        /// <summary> 진행 중 플래그를 모두 지웁니다. </summary>
        protected virtual void ResetStates()
        {
            // Runs before the flags are cleared, so a movement lock taken by an attack is released
            // together with IsAttacking.
            UnlockMovementByAttack();

            IsAttacking = false;
            IsCasting = false;
            IsDamaging = false;
            IsDashing = false;
            IsTurning = false;
            IsConsumingPotion = false;
            IsBlockingDamageAnimationWhileAttack = false;
            IsBlockingDamageAnimationWhileCast = false;
            _currentSkillAnimation = null;
        }

        #endregion

        #region Play

        /// <summary>
        /// 피격 애니메이션을 재생합니다. 죽었거나 이미 피격, 방향 전환 중이면 재생하지 않습니다.
        /// 공격이나 시전이 피격 애니메이션을 막고 있으면 isForce일 때만 재생합니다.
        /// </summary>
        public virtual bool PlayDamageAnimation(bool isForce)
        {
            // Guards are checked in order: dead owner, already damaged or turning, then blocking
            // by the current attack or cast, which isForce alone overrides.
            if (_owner != null && !_owner.IsAlive)
            {
                return false;
            }

            if (IsDamaging || IsTurning)
            {
                return false;
            }

            if (!isForce && ((IsAttacking && IsBlockingDamageAnimationWhileAttack) || (IsCasting && IsBlockingDamageAnimationWhileCast)))
            {
                return false;
            }

            // IsDamaging is set as soon as the trigger is written, not when the state is entered,
            // so a second hit before the Damage state exits is refused at the check above. The
            // method returns true once the guards pass, even if the trigger call reports failure.
            if (TSAnimatorEx.UpdateAnimatorTrigger(_animator, ANIMATOR_DAMAGE_PARAMETER_ID, AnimatorParameters))
            {
                IsDamaging = true;
            }

            return true;
        }

        public virtual void PlayDeathAnimation()
        {
            // Releases any attack movement lock and clears the attack and cast flags before the
            // Alive bool drops, so nothing stays locked after death; IsDamaging is left untouched.
            UnlockMovementByAttack();
            IsAttacking = false;
            IsCasting = false;

            TSAnimatorEx.UpdateAnimatorBool(_animator, ANIMATOR_ALIVE_PARAMETER_ID, false, AnimatorParameters);
            TSAnimatorEx.UpdateAnimatorTrigger(_animator, ANIMATOR_DEATH_PARAMETER_ID, AnimatorParameters);
        }

        public virtual void PlaySpecialIdleAnimation()
        {
            TSAnimatorEx.UpdateAnimatorTrigger(_animator, ANIMATOR_SPECIAL_IDLE_PARAMETER_ID, AnimatorParameters);
        }

        public void PlaySpawnAnimation()
        {
            TSAnimatorEx.UpdateAnimatorTrigger(_animator, ANIMATOR_SPAWN_PARAMETER_ID, AnimatorParameters);
        }

        /// <summary> 이름이 animationName인 트리거로 특별한 등장 애니메이션을 재생합니다. </summary>
        public void PlaySpecialSpawnAnimation(string animationName)
        {
            // Falls back to the plain Spawn trigger when no trigger named animationName can be
            // set.
            if (!TSAnimatorEx.UpdateAnimatorTriggerIfExists(_animator, animationName))
            {
                LogInfo("특별 등장 애니메이션({0})이 없어 기본 등장 애니메이션을 재생합니다.", animationName);
                PlaySpawnAnimation();
            }
        }

        public void PlayTeleportAnimation()
        {
            TSAnimatorEx.UpdateAnimatorTrigger(_animator, ANIMATOR_TELEPORT_PARAMETER_ID, AnimatorParameters);
        }

        /// <summary> 방향 전환 애니메이션. 이미 전환 중이면 다시 재생하지 않습니다. </summary>
        public void PlayTurnAnimation()
        {
            if (IsTurning)
            {
                return;
            }

            // IsTurning is set here on success and again on state enter, and it is cleared only
            // when the Turn state exits; during that time damage and attack animations are
            // refused.
            if (TSAnimatorEx.UpdateAnimatorTrigger(_animator, ANIMATOR_TURN_PARAMETER_ID, AnimatorParameters))
            {
                IsTurning = true;
            }
        }

        public void PlayBlinkAnimation()
        {
            TSAnimatorEx.UpdateAnimatorBool(_animator, ANIMATOR_BLINK_PARAMETER_ID, true, AnimatorParameters);
        }

        public void StopBlinkAnimation()
        {
            TSAnimatorEx.UpdateAnimatorBool(_animator, ANIMATOR_BLINK_PARAMETER_ID, false, AnimatorParameters);
        }

        public void PlayInteractAnimation()
        {
            TSAnimatorEx.UpdateAnimatorBool(_animator, ANIMATOR_INTERACT_PARAMETER_ID, true, AnimatorParameters);
        }

        public void StopInteractAnimation()
        {
            TSAnimatorEx.UpdateAnimatorBool(_animator, ANIMATOR_INTERACT_PARAMETER_ID, false, AnimatorParameters);
        }

        /// <summary>
        /// 이름이 animationName인 트리거로 공격 애니메이션을 재생합니다.
        /// 죽었거나 피격, 방향 전환, 다른 공격 중이거나 트리거가 없으면 재생하지 않고 false를 돌려줍니다.
        /// </summary>
        public bool PlayAttackAnimation(string animationName)
        {
            if (!CanPlayAttackAnimation())
            {
                return false;
            }

            // The name is stored only after the trigger succeeds. IsAttacking stays false until
            // the animator reports entering the matching state, so until then
            // CanPlayAttackAnimation still allows another request, which replaces the stored name.
            if (!TSAnimatorEx.UpdateAnimatorTriggerIfExists(_animator, animationName))
            {
                return false;
            }

            _attackAnimationName = animationName;
            return true;
        }

        /// <summary> 이름이 animationName인 불 파라미터를 켜서 반복되는 공격 애니메이션을 재생합니다. </summary>
        public bool PlaySequenceAttackAnimation(string animationName)
        {
            if (!CanPlayAttackAnimation())
            {
                return false;
            }

            if (!TSAnimatorEx.UpdateAnimatorBoolIfExists(_animator, animationName, true))
            {
                return false;
            }

            _attackAnimationName = animationName;
            return true;
        }

        public void StopSequenceAttackAnimation(string animationName)
        {
            // Clears only the bool; _attackAnimationName keeps the sequence name so that the
            // attack state's exit is still matched.
            TSAnimatorEx.UpdateAnimatorBoolIfExists(_animator, animationName, false);
        }

        private bool CanPlayAttackAnimation()
        {
            if (_owner != null && !_owner.IsAlive)
            {
                return false;
            }

            // Casting does not block a new attack here; only the attack, damage and turn flags do.
            return !(IsAttacking || IsDamaging || IsTurning);
        }

        /// <summary> 공격 중 상태를 끝냅니다. (공격 애니메이션 이벤트) </summary>
        public void StopAttacking()
        {
            // Clears the same flags as an attack state exit, for attacks that end before the
            // animator leaves the state.
            IsAttacking = false;
            IsBlockingDamageAnimationWhileAttack = false;
            UnlockMovementByAttack();
        }

        /// <summary> 밖에서(강제 피격 등) 재생 중인 기술 애니메이션을 끊습니다. </summary>
        public void OnStopSkillAnimationExtern()
        {
            // Does nothing unless a skill animation is recorded; OnStopSkillAnimation is the only
            // method here that clears the cast flags.
            if (_currentSkillAnimation != null)
            {
                OnStopSkillAnimation(_currentSkillAnimation);
            }
        }

        protected virtual void OnStopSkillAnimation(SkillAnimation skillAnimation)
        {
            IsCasting = false;
            IsBlockingDamageAnimationWhileCast = false;
            _currentSkillAnimation = null;
        }

        #endregion

        #region Parameters

        public virtual void SetDamageTriggerIndex(int index)
        {
            _damageTriggerIndex = index;
        }

        public void SetPhaseParameter(int phase)
        {
            TSAnimatorEx.UpdateAnimatorFloat(_animator, ANIMATOR_PHASE_PARAMETER_ID, phase, AnimatorParameters);
        }

        public void SetMoveSpeed(float moveSpeed)
        {
            TSAnimatorEx.UpdateAnimatorFloat(_animator, ANIMATOR_MOVE_SPEED_PARAMETER_ID, moveSpeed, AnimatorParameters);
        }

        public void SetAttackSpeed(float attackSpeed)
        {
            TSAnimatorEx.UpdateAnimatorFloat(_animator, ANIMATOR_ATTACK_SPEED_PARAMETER_ID, attackSpeed, AnimatorParameters);
        }

        public void SetBlockDamageAnimationWhileAttack(bool value)
        {
            IsBlockingDamageAnimationWhileAttack = value;
        }

        public void SetBlockDamageAnimationWhileCast(bool value)
        {
            IsBlockingDamageAnimationWhileCast = value;
        }

        public void RegisterRefreshCooldwonEvent(Action<string> callback)
        {
            RefreshAttackCooldown += callback;
        }

        public void UnregisterRefreshCooldwonEvent(Action<string> callback)
        {
            RefreshAttackCooldown -= callback;
        }

        /// <summary> 공격 재사용 대기를 새로 시작하도록 현재 공격 애니메이션 이름을 알립니다. </summary>
        public void CallRefreshCooldwonEvent()
        {
            // The null-conditional call makes this a no-op when nobody is registered; subscribers
            // receive the last accepted attack name, which may be null before the first attack.
            RefreshAttackCooldown?.Invoke(_attackAnimationName);
        }

        #endregion

        #region Layer Weight

        public void SetLayerWeight(PlayerCharacterAnimatorLayers layer, bool active)
        {
            // Layer indices at or above layerCount are ignored, so enum values without a matching
            // layer in this controller do nothing.
            if (_animator == null || (int)layer >= _animator.layerCount)
            {
                return;
            }

            _animator.SetLayerWeight((int)layer, active ? 1f : 0f);
        }

        /// <summary> 기본 레이어를 뺀 모든 레이어의 가중치를 0으로 만듭니다. (몸 동작만 보이는 애니메이션용) </summary>
        public void DisableLayerWeight()
        {
            if (_animator == null)
            {
                return;
            }

            // Starts at 1 so the base layer keeps its weight. Example: with weights [1, 0.5, 1],
            // layers 1 and 2 go to 0 and layer 0 stays 1.
            for (int i = 1; i < _animator.layerCount; i++)
            {
                _animator.SetLayerWeight(i, 0f);
            }
        }

        /// <summary> 레이어 가중치를 초기화할 때 기억한 값으로 되돌립니다. </summary>
        public void SetupLayerWeight()
        {
            if (_animator == null || _layerWeights == null)
            {
                return;
            }

            // Bounded by both the live layer count and the saved array, so a controller with a
            // different layer count cannot index past either; with saved [1, 0.5, 1] this restores
            // 0.5 and 1 to layers 1 and 2.
            for (int i = 1; i < _animator.layerCount && i < _layerWeights.Length; i++)
            {
                _animator.SetLayerWeight(i, _layerWeights[i]);
            }
        }

        private void SaveLayerWeights()
        {
            if (_animator == null)
            {
                return;
            }

            // Weight 0 of the base layer is saved too, but SetupLayerWeight never restores it.
            _layerWeights = new float[_animator.layerCount];
            for (int i = 0; i < _layerWeights.Length; i++)
            {
                _layerWeights[i] = _animator.GetLayerWeight(i);
            }
        }

        #endregion

        #region Animator State Machine

        protected bool CheckStateName(AnimatorStateInfo stateInfo, string stateName)
        {
            // An empty or null name never matches, so before any attack the attack branch is
            // skipped and the fixed names are tried.
            return !string.IsNullOrEmpty(stateName) && stateInfo.IsName(stateName);
        }

        public virtual void OnAnimatorStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Only the first matching branch runs. The attack name is tested first, so an attack
            // whose name equals one of the fixed names is treated as an attack. Dash and
            // ConsumePotion are matched only by state name; no parameter ID is registered for
            // them.
            if (CheckStateName(stateInfo, _attackAnimationName))
            {
                OnAnimatorAttackStateEnter();
            }
            else if (CheckStateName(stateInfo, ANIMATOR_DAMAGE_PARAMETER_NAME))
            {
                IsDamaging = true;
            }
            else if (CheckStateName(stateInfo, ANIMATOR_SPAWN_PARAMETER_NAME))
            {
                OnAnimatorSpawnStateEnter();
            }
            else if (CheckStateName(stateInfo, ANIMATOR_TELEPORT_PARAMETER_NAME))
            {
                OnAnimatorTeleportStateEnter();
            }
            else if (CheckStateName(stateInfo, ANIMATOR_TURN_PARAMETER_NAME))
            {
                IsTurning = true;
            }
            else if (CheckStateName(stateInfo, ANIMATOR_DASH_PARAMETER_NAME))
            {
                IsDashing = true;
            }
            else if (CheckStateName(stateInfo, ANIMATOR_CONSUME_POTION_PARAMETER_NAME))
            {
                IsConsumingPotion = true;
            }
        }

        public virtual void OnAnimatorStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (CheckStateName(stateInfo, _attackAnimationName))
            {
                OnAnimatorAttackStateExit();
            }
            else if (CheckStateName(stateInfo, ANIMATOR_DAMAGE_PARAMETER_NAME))
            {
                OnAnimatorDamageStateExit();
            }
            else if (CheckStateName(stateInfo, ANIMATOR_SPAWN_PARAMETER_NAME))
            {
                OnAnimatorSpawnStateExit();
            }
            else if (CheckStateName(stateInfo, ANIMATOR_TELEPORT_PARAMETER_NAME))
            {
                OnAnimatorTeleportStateExit();
            }
            else if (CheckStateName(stateInfo, ANIMATOR_TURN_PARAMETER_NAME))
            {
                IsTurning = false;
            }
            else if (CheckStateName(stateInfo, ANIMATOR_DASH_PARAMETER_NAME))
            {
                IsDashing = false;
            }
            else if (CheckStateName(stateInfo, ANIMATOR_CONSUME_POTION_PARAMETER_NAME))
            {
                IsConsumingPotion = false;
            }
            else if (_currentSkillAnimation != null && CheckStateName(stateInfo, _currentSkillAnimation.AnimationName))
            {
                OnStopSkillAnimation(_currentSkillAnimation);
            }
        }

        protected virtual void OnAnimatorAttackStateEnter()
        {
            IsAttacking = true;

            // Subclasses can return false for some attack names to leave movement free; the lock
            // is released on attack exit, in StopAttacking, at death and in ResetStates.
            if (DetermineMovementLockWhileAttack(_attackAnimationName))
            {
                LockMovementByAttack();
            }
        }

        protected virtual void OnAnimatorAttackStateExit()
        {
            IsAttacking = false;
            IsBlockingDamageAnimationWhileAttack = false;
            UnlockMovementByAttack();
        }

        protected virtual void OnAnimatorDamageStateExit()
        {
            IsDamaging = false;
        }

        protected virtual void OnAnimatorSpawnStateEnter()
        {
        }

        protected virtual void OnAnimatorSpawnStateExit()
        {
        }

        protected virtual void OnAnimatorTeleportStateEnter()
        {
        }

        protected virtual void OnAnimatorTeleportStateExit()
        {
        }

        /// <summary> 공격하는 동안 가로 이동을 잠글지. 기본은 모든 공격이 잠급니다. </summary>
        protected virtual bool DetermineMovementLockWhileAttack(string animatioName)
        {
            return true;
        }

        private void LockMovementByAttack()
        {
            // With no owner or no horizontal movement component, no lock is taken and the flag
            // stays false, so the later unlock does nothing.
            TSCharacterHorizontalMovement movement = (_owner != null) ? _owner.HorizontalMovement : null;
            if (movement != null)
            {
                movement.LockMovement(this);
                _isMovementLockedByAttack = true;
            }
        }

        private void UnlockMovementByAttack()
        {
            if (!_isMovementLockedByAttack)
            {
                return;
            }

            TSCharacterHorizontalMovement movement = (_owner != null) ? _owner.HorizontalMovement : null;
            if (movement != null)
            {
                movement.UnlockMovement(this);
            }
            // Cleared even when the movement component is gone, so a later lock starts from a
            // consistent state.
            _isMovementLockedByAttack = false;
        }

        #endregion

        #region Log

        protected void LogInfo(string format, params object[] args)
        {
            // Prefixes each message with the owner's name, or this GameObject's name when there is
            // no owner, so messages from many characters can be told apart.
            string ownerName = (_owner != null) ? _owner.Name.ToString() : name;
            Log.Info(LogTags.Character, "[Animator] " + ownerName + ", " + format, args);
        }

        #endregion
    }
}
