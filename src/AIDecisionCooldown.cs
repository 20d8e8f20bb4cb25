/*
 * Cooldown decision: Update adds each frame's time, and Decide passes only when the base decision
 * passes and the elapsed time has reached the current wait, then restarts the timer with
 * CooldownTime as the next wait.
 */
namespace ObmeRix
{
    using ObmeRix.AI;

    public class AIDecisionCooldown : AIDecision
    {
        public bool UsesCustomCooldownForInitial = true; // 여러개의 AI를 다룰 때 ai별 => 초기 진입 대기시간이 달라야 할 경우 체크해제하기
        public float StartCooldownTime = 0.5f; // 스테이지 진입 초기 시간
        public float CooldownTime; // 재사용 대기시간

        private float _currentTime = 0f; // 현재 시간
        private float _cooldownTime;

        public override void AutoNaming()
        {

        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            _currentTime = 0f;
            if (UsesCustomCooldownForInitial)
            {
                _cooldownTime = StartCooldownTime;
            }
            else
            {
                // _currentTime was just reset to 0, so the first wait is zero and the first base
                // decision that passes succeeds at once.
                _cooldownTime = _currentTime;
            }
        }

        public void Update()
        {
            _currentTime += UnityEngine.Time.deltaTime;
        }

        public override bool Decide(out int index)
        {
            if (base.Decide(out index))
            {
                if (EvaluateCooldownTime() == true)
                {
                    LogInfo("재사용 대기를 완료합니다. 대기 시간:{0}", _cooldownTime);

                    _currentTime = 0f;
                    // From here on StartCooldownTime no longer applies; every later wait is
                    // CooldownTime.
                    _cooldownTime = CooldownTime;

                    return true;
                }
            }

            return false;
        }

        protected virtual bool EvaluateCooldownTime()
        {
            if (_currentTime < _cooldownTime)
            {
                return false;
            }

            return true;
        }
    }
}
