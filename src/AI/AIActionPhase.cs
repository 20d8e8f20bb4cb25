/*
 * Switches a boss to its next phase when the AI enters this state. It ends any stun, advances the
 * boss phase, and raises the phase animator bool and trigger; the bool is cleared again on exit.
 * Facing is locked on entry when IgnoreFaceTarget is set, and the phase path unlocks it again at
 * once through ExitState. Non-monsters, non-boss characters and bosses without a Phase only get
 * the facing lock.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIActionPhase : AIAction
    {
        //---------------------------------------------------------------------
        // AIActionPhase
        //---------------------------------------------------------------------
        public bool IgnoreFaceTarget = true;

        /// <summary>
        /// 이 AI에 진입할 때 애니메이터 Bool 파라미터를 켭니다
        /// </summary>
        private string kPhaseParamaterName = "IsPhaseChanging";

        public string PhaseAnimationName;

        // [private]
        private TSCharacterStun _characterStun;

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// Empty: all work happens on entering and leaving the state.
        /// </summary>
        public override void PerformAction()
        {
        }

        public override void OnEnterState()
        {
            base.OnEnterState();

            if (IgnoreFaceTarget)
            {
                Owner.CanFlip = false;
            }

            // 보스의 경우 페이즈를 변경합니다
            if (Owner.Camp == CharacterCamps.Monster)
            {
                // The pattern match binds only a BossCharacter; any other character skips the
                // phase switch.
                if (Owner as BossCharacter is BossCharacter boss)
                {
                    if (boss.Phase != null)
                    {
                        // 페이즈가 변경되면 현재 AI를 종료합니다
                        ExitState();

                        // Stun and flip are handled before NextPhase, then the animator bool and
                        // trigger are set.
                        boss.Phase.NextPhase();
                        TSAnimatorEx.UpdateAnimatorBoolIfExists(Owner.Animator, kPhaseParamaterName, true, true);
                        TSAnimatorEx.UpdateAnimatorTriggerIfExists(Owner.Animator, PhaseAnimationName, true);
                    }
                }
            }
        }

        private void ExitState()
        {
            if (IgnoreFaceTarget)
            {
                Owner.CanFlip = true;
            }

            // 보스 페이즈 변경 시 혼절 상태는 강제로 종료합니다
            _characterStun = Owner.FindAbility<TSCharacterStun>();
            if (_characterStun != null)
            {
                _characterStun.ExitStun();
            }
        }

        public override void OnExitState()
        {
            base.OnExitState();
            TSAnimatorEx.UpdateAnimatorBoolIfExists(Owner.Animator, kPhaseParamaterName, false, true);
        }
    }
}
