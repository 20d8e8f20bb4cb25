/*
 * Gates an AI attack behind a cooldown timer. Decide succeeds only when the base decision passes
 * and the stored end time has passed, and the end of the matching attack animation restarts the
 * timer. The timer is an absolute end time in Time.time, where 0 means not started: OnEnabled
 * clears it and the first OnEnterState starts it. That first start uses StartCooldownTime once
 * when UsesCustomCooldownForInitialAttack is set; later cooldowns are CooldownTime scaled by the
 * owner's AttackIntervalRate stat. An optional on-screen gauge follows this object, counts the
 * cooldown down, pulses when it completes and is removed on disable.
 */
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIDecisionAttackCooldown : AIDecision
    {
        //---------------------------------------------------------------------
        // AIDecisionAttackCooldown
        //---------------------------------------------------------------------
        public AIActionAttack ActionAttack;

        public AIActionAttacking ActionAttacking;

        public bool UsesCustomCooldownForInitialAttack = true;
        public float StartCooldownTime = 0.5f;
        public float CooldownTime;

        // [private]
        private float _endTime;

        private float _cooldownTime;
        private bool _isUsedStartCooldown;
        private bool _isDecideAttack;

        private UICooldownGauge _gauge;

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------
        public override void AutoGetComponents()
        {
            // Picks the first attack action among the owner's children whose Label equals this
            // decision's Label. ActionAttack or ActionAttacking may stay null.
            var actionAttacks = Owner.GetComponentsInChildren<AIActionAttack>();
            if (DataValidator.IsValid(actionAttacks))
            {
                for (int i = 0; i < actionAttacks.Length; i++)
                {
                    if (actionAttacks[i].Label == Label)
                    {
                        ActionAttack = actionAttacks[i]; break;
                    }
                }
            }

            var actionAttackings = Owner.GetComponentsInChildren<AIActionAttacking>();
            if (DataValidator.IsValid(actionAttackings))
            {
                for (int i = 0; i < actionAttackings.Length; i++)
                {
                    if (actionAttackings[i].Label == Label)
                    {
                        ActionAttacking = actionAttackings[i]; break;
                    }
                }
            }
        }

        public override void AutoNaming()
        {
        }

        private void Awake()
        {
            // The gauge position is set once here; with no Owner assigned yet, it is left
            // unchanged.
            SetPositionForGauge();
            TryWarning();
        }

        private void TryWarning()
        {
            if (ActionAttack == null && ActionAttacking == null)
            {
                LogWarning("AIDecisionAttackCooldown에 AIActionAttack 또는 AIActionAttacking 클래스가 캐싱되지 않았습니다.");
            }
        }

        private void SetPositionForGauge()
        {
            if (Owner != null)
            {
                // 발밑 위치
                position = Owner.FootPoisition;

                // 라벨이 숫자로 끝나면 재사용대기 게이지를 그 숫자 × 0.5만큼 오른쪽으로 이동
                if (!string.IsNullOrEmpty(Label) && char.IsDigit(Label[Label.Length - 1]))
                {
                    // Example: Label "Attack2" ends in 2, so the position moves 0.5 * 2 = 1 unit
                    // right. Only the last digit counts, so "Attack12" also moves 1 unit.
                    char lastChar = Label[Label.Length - 1];
                    int lastNumber = int.Parse(lastChar.ToString());
                    position += Vector3.right * 0.5f * lastNumber;
                }
            }
        }

        //---------------------------------------------------------------------
        // Mono Behaviour
        //---------------------------------------------------------------------

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // A zero end time marks the cooldown as not started, so the next OnEnterState starts
            // it, and the initial cooldown becomes available again.
            _endTime = 0f;
            _cooldownTime = 0f;
            _isUsedStartCooldown = false;

            if (Owner != null)
            {
                // Animation exits restart the cooldown and stat refreshes rescale it; OnDisabled
                // removes both subscriptions.
                Owner.CharacterAnimator?.RegisterRefreshCooldwonEvent(OnAttackAnimationStateExit);
                Owner.Stat?.RegisterRefreshEvent(OnRefreshStatCallback);
            }
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            if (Owner != null)
            {
                Owner.CharacterAnimator?.UnregisterRefreshCooldwonEvent(OnAttackAnimationStateExit);
                Owner.Stat?.UnregisterRefreshEvent(OnRefreshStatCallback);
            }

            DespawnGauge();
        }

        public override void OnEnterState()
        {
            base.OnEnterState();

            // A running or expired timer is left alone, so re-entering the state does not restart
            // the cooldown; only the first entry after enabling starts it.
            if (TSValueEx.IsZero(_endTime) == false)
            {
                return;
            }
            else
            {
                RefreshCooldown();
                // Spawn Cooldown Gauge
                SpawnGauge();
            }
        }

        public override bool Decide(out int index)
        {
            if (base.Decide(out index))
            {
                // The cooldown is checked only after the base decision passes.
                if (EvaluateCooldownTime())
                {
                    LogInfo("재사용 대기를 완료합니다. 대기 시간:{0}", _cooldownTime);
                    CompleteGauge();
                    // Remembers that an attack was allowed until the attack animation's exit
                    // clears the flag.
                    _isDecideAttack = true;
                    return true;
                }
            }
            return false;
        }

        public override void OnFailedDecision()
        {
            base.OnFailedDecision();

            if (_isDecideAttack)
            {
                // 이미 재사용 대기 완료했음에도 공격하지 못했다면 재공격할 수 있도록 설정합니다.
                LogInfo("이미 재사용 대기 완료했음에도 공격하지 못했다면 재공격할 수 있도록 설정합니다.");
                // Setting the end time to now makes EvaluateCooldownTime true once Time.time moves
                // past it, so the attack is retried on a later frame without a full cooldown.
                _endTime = Time.time;
            }
        }

        //---------------------------------------------------------------------
        // Method
        //---------------------------------------------------------------------

        protected virtual bool EvaluateCooldownTime()
        {
            // Strict comparisons: an end time of 0 (not started) never passes, and neither does a
            // frame on which Time.time equals the end time.
            if (0f < _endTime && _endTime < Time.time)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 재사용 대기 시간 재설정
        /// </summary>
        public void RefreshCooldown()
        {
            // The initial cooldown is used once per enable, because _isUsedStartCooldown is only
            // reset in OnEnabled.
            if (UsesCustomCooldownForInitialAttack && (_isUsedStartCooldown == false))
            {
                _cooldownTime = StartCooldownTime;
                _endTime = Time.time + StartCooldownTime;
                _isUsedStartCooldown = true;
                LogInfo("최초 재사용 대기시간을 설정합니다. 대기 시간:{0}", StartCooldownTime);
            }
            else
            {
                // The attack interval rate stat scales CooldownTime on every refresh.
                _cooldownTime = CooldownTime * (Owner.Stat?.FindValue(StatNames.AttackIntervalRate) ?? 1f);
                // Example: CooldownTime 2 and AttackIntervalRate 0.8 give 1.6 s, ending at
                // Time.time + 1.6. Without a stat component, the factor is 1.
                _endTime = Time.time + _cooldownTime;
                LogInfo("재사용 대기시간을 설정합니다. 대기 시간:{0}", _cooldownTime);
            }
        }

        public void OnAttackAnimationStateExit(string animationName)
        {
            // When ActionAttack is set, only its animation name is compared and ActionAttacking is
            // not consulted.
            if (ActionAttack != null)
            {
                if (ActionAttack.AttackAnimationName == animationName)
                {
                    LogInfo("공격 애니메이션이 종료되었습니다. 재사용 대기시간을 갱신합니다. 애니메이션: {0}", animationName);
                    RefreshCooldown();
                    SpawnGauge();
                    // Clears the decided flag, so OnFailedDecision no longer shortens the
                    // cooldown.
                    _isDecideAttack = false;
                }
            }
            else if (ActionAttacking != null)
            {
                if (ActionAttacking.AttackAnimationName == animationName)
                {
                    LogInfo("공격 애니메이션이 종료되었습니다. 재사용 대기시간을 갱신합니다. 애니메이션: {0}", animationName);
                    RefreshCooldown();
                    SpawnGauge();
                    _isDecideAttack = false;
                }
            }
        }

        #region Refresh Stat

        private void OnRefreshStatCallback(StatNames statName, float addStatValue)
        {
            if (statName == StatNames.AttackIntervalRate)
            {
                // Only _cooldownTime is rescaled here, and _endTime keeps the deadline already
                // set. The new length shows in the gauge on its next spawn.
                float attackIntervalRate = Owner.Stat.FindValue(StatNames.AttackIntervalRate);

                _cooldownTime = CooldownTime * attackIntervalRate;

                LogInfo("재사용 대기 시간({0}초)에 능력치 공격 주기({1})를 적용합니다. 최종 대기시간:{2}",
                    CooldownTime,
                    ValueStringEx.GetPercentString(attackIntervalRate, 1f),
                    _cooldownTime.ToSelectString());
            }
        }

        #endregion Refresh Stat

        private void SpawnGauge()
        {
            // The gauge is shown only when the game setting enables monster attack cooldowns; the
            // timer runs either way.
            if (!Singleton<GameSetting>.Instance.Play.ShowMonsterAttackCooldown)
            {
                return;
            }

            // One gauge is reused until DespawnGauge clears it.
            if (_gauge == null)
            {
                _gauge = ObmeRix.Resource.ResourcesManager.SpawnCooldownGauge();
            }

            if (_gauge != null)
            {
                _gauge.StartCooldown(_cooldownTime);
                // The gauge is tied to the owner's life vital and follows this decision's
                // transform, whose position SetPositionForGauge set.
                _gauge.LinkVital(Owner.MyVital, VitalResourceTypes.Life);
                _gauge.SetFollowingTarget(transform);
                LogInfo("재사용 대기 게이지를 생성/설정합니다.");
            }
        }

        private void DespawnGauge()
        {
            if (_gauge != null)
            {
                _gauge.StopCooldown();
                _gauge.StopPunchScale();
                _gauge.Despawn();
                _gauge = null;
            }
        }

        private void CompleteGauge()
        {
            if (_gauge != null)
            {
                // Stops the countdown and starts a punch-scale effect to show the attack is ready;
                // the gauge stays spawned.
                _gauge.StopCooldown();
                _gauge.StartPunchScale();
            }
        }
    }
}
