/*
 * Monster animation on top of CharacterAnimator, plus a serializable per-phase hitmark table for
 * boss attacks. Initialization gives each instance a random cycle-offset parameter, and special
 * idles pick a random index. Damage reactions go through a series of gates and can use an indexed
 * damage trigger chosen by SetDamageTriggerIndex. On death, it measures the death clip once, then
 * waits that long before unregistering the monster from CharacterManager. Activate and Deactivate
 * states set matching Actived bools instead of reaching the base handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// Maps a boss phase to a hitmark by list position: Phase1 to index 0, Phase2 to 1, Phase3 to
    /// 2.
    /// </summary>
    [Serializable]
    public class BossAttackAnimationAssign
    {
        [Tooltip("애니메이션 실행 매개변수, 공격 애니메이션에 지정할 이름을 설정합니다. 애니메이터와 별개이며,페이즈별로 여러 히트마크가 있을 때 찾기 위한 이름입니다.")]
        public string AnimationName;
        [Tooltip("공격 애니메이션에서 페이즈 별로 필요한 히트마크를 설정합니다. 최소 1개를 필수적으로 설정해야 합니다.")]
        public List<HitmarkNames> Attacks;

        /// <summary>
        /// Returns the hitmark's enum name, or null after logging an error when the list is too
        /// short. Example: Attacks [A, B] with Phase3 fails the count-below-3 check and returns
        /// null. Other phase values return null without a log.
        /// </summary>
        public string FindPhaseByHitmarkNames(BossPhaseStates bossPhaseState)
        {
            if (Attacks.Count == 0)
            {
                Log.Error("보스의 페이즈별 히트마크 리스트가 존재하지 않습니다.");
                return null;
            }

            switch (bossPhaseState)
            {
                case BossPhaseStates.Phase1:
                    if (Attacks.Count < 1)
                    {
                        Log.Error("페이즈1 공격에 필요한 히트마크 리스트가 없습니다.");
                        return null;
                    }
                    return Attacks[0].ToString();
                case BossPhaseStates.Phase2:
                    if (Attacks.Count < 2)
                    {
                        Log.Error("페이즈2 공격에 필요한 히트마크 리스트가 없습니다.");
                        return null;
                    }
                    return Attacks[1].ToString();
                case BossPhaseStates.Phase3:
                    if (Attacks.Count < 3)
                    {
                        Log.Error("페이즈3 공격에 필요한 히트마크 리스트가 없습니다.");
                        return null;
                    }
                    return Attacks[2].ToString();
                default:
                    return null;
            }
        }
    }

    public class MonsterCharacterAnimator : CharacterAnimator
    {
        /// <summary>
        /// 0 turns off the random choice, so the index parameter keeps its previous value.
        /// </summary>
        [Range(0, 2)]
        public int SpecialIdleMaxIndex;

        public int ActivedMaxIndex;

        /// <summary>
        /// Attack animation names listed here leave movement unlocked; see
        /// DetermineMovementLockWhileAttack.
        /// </summary>
        public string[] MovingAttackAnimations;
        public bool RefreshAttackCooldownOnAttack;

        public bool UseCycleOffset = true;

        [Tooltip("공중에서 사망하는 캐릭터의 경우 땅에 부딪힌 후에 사망 애니메이션이 추가로 설정되어있을 수 있습니다. 해당 값을 추가 설정해줍니다.")]
        public float AdditionalDeathAnimationLength;

        /// <summary>
        /// Invoked with AttackingAnimationName whenever an attack state exits.
        /// </summary>
        public UnityEvent<string> OnAttackAnimationExitEvent;

        /// <summary>
        /// Zero until TryUnregisterMonster measures it. Later deaths reuse the measured value and
        /// schedule unregistration directly.
        /// </summary>
        private float _deathAnimationLength;
        /// <summary>
        /// The current damage trigger. It comes from SetDamageTriggerIndex and is hashed from the
        /// built name when the index is above zero.
        /// </summary>
        private string _damageParameterName;
        private int _damageParameterID;

        #region Animator Parameter ID

        /// <summary>
        /// Filled through the out arguments in InitializeAnimatorParameters.
        /// </summary>
        private int ANIMATOR_CYCLE_OFFSET_PARAMETER_ID;
        private int ANIMATOR_SPECIAL_IDLE_INDEX_PARAMETER_ID;

        #endregion Animator Parameter ID

        #region Animator Parameter Names

        private const string ANIMATOR_CYCLE_OFFSET_PARAMETER_NAME = "CycleOffset";
        private const string ANIMATOR_SPECIAL_IDLE_INDEX_PARAMETER_NAME = "SpecialIdleIndex";

        #endregion Animator Parameter Names

        public override void Initialization()
        {
            base.Initialization();

            // The random float goes to the CycleOffset parameter, so instances sharing a
            // controller start their cycles at different points.
            if (UseCycleOffset)
            {
                float newCycleOffset = TSRandomEx.GetFloatValue();
                TSAnimatorEx.UpdateAnimatorFloat(_animator, ANIMATOR_CYCLE_OFFSET_PARAMETER_ID, newCycleOffset, AnimatorParameters);
            }
        }

        protected override void InitializeAnimatorParameters()
        {
            base.InitializeAnimatorParameters();
            TSAnimatorEx.AddAnimatorParameterIfExists(_animator, ANIMATOR_CYCLE_OFFSET_PARAMETER_NAME, out ANIMATOR_CYCLE_OFFSET_PARAMETER_ID, AnimatorControllerParameterType.Float, AnimatorParameters);
            TSAnimatorEx.AddAnimatorParameterIfExists(_animator, ANIMATOR_SPECIAL_IDLE_INDEX_PARAMETER_NAME, out ANIMATOR_SPECIAL_IDLE_INDEX_PARAMETER_ID, AnimatorControllerParameterType.Float, AnimatorParameters);
        }

        public override void PlaySpecialIdleAnimation()
        {
            if (SpecialIdleMaxIndex > 0)
            {
                // SpecialIdleMaxIndex + 1 is passed as the upper bound. The index is set before
                // the base call plays the animation.
                int newSpecialIdleIndex = TSRandomEx.Range(0, SpecialIdleMaxIndex + 1);
                TSAnimatorEx.UpdateAnimatorFloat(_animator, ANIMATOR_SPECIAL_IDLE_INDEX_PARAMETER_ID, newSpecialIdleIndex, AnimatorParameters);
            }

            base.PlaySpecialIdleAnimation();
        }

        /// <summary>
        /// Gates run in order: dead, super armor, already damaged or turning, dashing, then
        /// attacking with blocking. isForce matters only at the last gate, where it lets the
        /// trigger fire. The dead and blocked cases also reset the trigger so a queued hit is not
        /// replayed later. The method returns true even when the trigger update reports false.
        /// </summary>
        public override bool PlayDamageAnimation(bool isForce)
        {
            if (!_owner.IsAlive)
            {
                _animator.ResetTrigger(_damageParameterID);
                return false;
            }

            if (_owner.DataCharacter.SuperArmor)
            {
                return false;
            }

            if (IsDamaging || IsTurning)
            {
                return false;
            }

            if (IsDashing)
            {
                return false;
            }

            if (IsAttacking && IsBlockingDamageAnimationWhileAttack)
            {
                if (isForce)
                {
                }
                else
                {
                    _animator.ResetTrigger(_damageParameterID);
                    return false;
                }
            }

            if (TSAnimatorEx.UpdateAnimatorTrigger(_animator, _damageParameterID, AnimatorParameters))
            {
                IsDamaging = true;
            }

            return true;
        }

        /// <summary>
        /// On the first death the length is still zero, so it waits one frame for the animator to
        /// enter the death state and then measures it.
        /// </summary>
        public override void PlayDeathAnimation()
        {
            base.PlayDeathAnimation();

            if (TSValueEx.IsZero(_deathAnimationLength))
            {
                CoroutineNextFrame(TryUnregisterMonster);
                return;
            }

            CoroutineNextTimer(_deathAnimationLength, UnregisterMonster);
        }

        /// <summary>
        /// Returns false, meaning no movement lock, only when the name is in a valid
        /// MovingAttackAnimations array.
        /// </summary>
        protected override bool DetermineMovementLockWhileAttack(string animatioName)
        {
            if (DataValidator.IsValidArray(MovingAttackAnimations) &&
                MovingAttackAnimations.Contains(animatioName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each Activate or Deactivate state sets its Actived bool to true or false respectively,
        /// and these states bypass the base handler.
        /// </summary>
        public override void OnAnimatorStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (CheckStateName(stateInfo, "Activate1"))
            {
                TSAnimatorEx.UpdateAnimatorBoolIfExists(animator, "Actived1", true);
            }
            else if (CheckStateName(stateInfo, "Activate2"))
            {
                TSAnimatorEx.UpdateAnimatorBoolIfExists(animator, "Actived2", true);
            }
            else if (CheckStateName(stateInfo, "Activate3"))
            {
                TSAnimatorEx.UpdateAnimatorBoolIfExists(animator, "Actived3", true);
            }
            else if (CheckStateName(stateInfo, "Deactivate1"))
            {
                TSAnimatorEx.UpdateAnimatorBoolIfExists(animator, "Actived1", false);
            }
            else if (CheckStateName(stateInfo, "Deactivate2"))
            {
                TSAnimatorEx.UpdateAnimatorBoolIfExists(animator, "Actived2", false);
            }
            else if (CheckStateName(stateInfo, "Deactivate3"))
            {
                TSAnimatorEx.UpdateAnimatorBoolIfExists(animator, "Actived3", false);
            }
            else
            {
                base.OnAnimatorStateEnter(animator, stateInfo, layerIndex);
            }
        }

        protected override void OnAnimatorAttackStateEnter()
        {
            base.OnAnimatorAttackStateEnter();

            // Asks listeners to restart the cooldown as soon as the attack state begins.
            if (RefreshAttackCooldownOnAttack)
            {
                RefreshAttackCooldown?.Invoke(_attackAnimationName);
            }
        }

        protected override void OnAnimatorAttackStateExit()
        {
            base.OnAnimatorAttackStateExit();

            OnAttackAnimationExitEvent.Invoke(AttackingAnimationName);
        }

        /// <summary>
        /// An index of 0 or below returns to the default damage trigger. Otherwise the parameter
        /// name is the base damage name with the index appended, so index 2 yields that name
        /// followed by "2".
        /// </summary>
        public override void SetDamageTriggerIndex(int index)
        {
            base.SetDamageTriggerIndex(index);

            if (_damageTriggerIndex <= 0)
            {
                _damageParameterID = ANIMATOR_DAMAGE_PARAMETER_ID;
                return;
            }

            _damageParameterName = ANIMATOR_DAMAGE_PARAMETER_NAME + _damageTriggerIndex.ToString();
            _damageParameterID = Animator.StringToHash(_damageParameterName);
        }

        /// <summary>
        /// Reads layer 0 only. If that state is not the death state, no unregistration is scheduled
        /// from here.
        /// </summary>
        private void TryUnregisterMonster()
        {
            AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.IsName(ANIMATOR_DEATH_PARAMETER_NAME))
            {
                // The measured clip length is extended by AdditionalDeathAnimationLength to cover
                // the extra clip that may follow landing.
                _deathAnimationLength = stateInfo.length + AdditionalDeathAnimationLength;
                LogInfo("사망 애니메이션 재생 시간({0}초)을 설정합니다. : {1}초 + {2}초",
                    _deathAnimationLength, stateInfo.length, AdditionalDeathAnimationLength);

                CoroutineNextTimer(_deathAnimationLength, UnregisterMonster);
            }
        }

        private void UnregisterMonster()
        {
            Singleton<CharacterManager>.Instance.UnregisterMonster(_owner);
        }
    }
}
