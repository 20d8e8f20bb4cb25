using System.Collections;
using ObmeRix;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// 기절. EnterStun으로 캐릭터 상태를 기절(Stunned)로 바꾸고 움직임을 멈추며, 시간이 지나거나 ExitStun이 불리면
    /// 정상(Normal)으로 되돌립니다. 기절 중에는 다른 능력들이 차단 상태로 막힙니다.
    /// </summary>
    public class TSCharacterStun : CharacterAbility
    {
        public bool IsStunned { get; private set; }

        private Coroutine _stunCoroutine;

        private const string ANIMATOR_STUNNED_PARAMETER_NAME = "Stunned";
        private int _stunnedAnimationParameter;

        public override Types Type
        {
            get { return Types.Stun; }
        }

        public override CharacterConditions[] BlockingConditionStates
        {
            get
            {
                return new CharacterConditions[]
                {
                    CharacterConditions.Dead,
                };
            }
        }

        protected override void InitializeAnimatorParameters()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_STUNNED_PARAMETER_NAME, out _stunnedAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
        }

        /// <summary>
        /// duration초 동안 기절시킵니다. 0 이하이면 ExitStun이 불릴 때까지 기절합니다. 기절 중에 다시 불리면 시간을 새로 잽니다.
        /// </summary>
        public void EnterStun(float duration)
        {
            if (Owner == null || !AbilityAuthorized)
            {
                return;
            }

            if (Owner.IgnoreCrowdControl)
            {
                return;
            }

            LogInfo("기절합니다. {0}초", duration);

            IsStunned = true;
            StopXCoroutine(ref _stunCoroutine);

            Owner.ChangeConditionState(CharacterConditions.Stunned);
            if (Controller != null)
            {
                Controller.SetHorizontalForce(0f);
            }
            PlayAbilityStartFeedbacks();

            if (duration > 0f)
            {
                _stunCoroutine = StartXCoroutine(ProcessStun(duration));
            }
        }

        private IEnumerator ProcessStun(float duration)
        {
            yield return new WaitForSeconds(duration);

            _stunCoroutine = null;
            ExitStun();
        }

        /// <summary> 기절을 끝내고 캐릭터 상태를 정상으로 되돌립니다. 기절 중이 아니면 아무 일도 없습니다. </summary>
        public void ExitStun()
        {
            if (!IsStunned)
            {
                return;
            }

            LogInfo("기절에서 깨어납니다.");

            IsStunned = false;
            StopXCoroutine(ref _stunCoroutine);

            if (_condition != null && _condition.CurrentState == CharacterConditions.Stunned)
            {
                Owner.ChangeConditionState(CharacterConditions.Normal);
            }

            StopStartFeedbacks();
            PlayAbilityStopFeedbacks();
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            IsStunned = false;
            StopXCoroutine(ref _stunCoroutine);
        }

        public override void ResetAbility()
        {
            base.ResetAbility();

            ExitStun();
        }

        public override void UpdateAnimator()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.UpdateAnimatorBool(Animator, _stunnedAnimationParameter, IsStunned, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }
    }
}
