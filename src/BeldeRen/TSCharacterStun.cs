using ObmeRix;

namespace BeldeRen
{
    /// <summary>
    /// 기절. 캐릭터 상태가 기절(Stunned)일 때 ExitStun이 불리면 정상(Normal)으로 되돌립니다.
    /// </summary>
    public class TSCharacterStun : CharacterAbility
    {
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

        /// <summary> 기절을 끝내고 캐릭터 상태를 정상으로 되돌립니다. 기절 중이 아니면 아무 일도 없습니다. </summary>
        public void ExitStun()
        {
            if (_condition == null || _condition.CurrentState != CharacterConditions.Stunned)
            {
                return;
            }

            LogInfo("기절에서 깨어납니다.");

            Owner.ChangeConditionState(CharacterConditions.Normal);

            StopStartFeedbacks();
            PlayAbilityStopFeedbacks();
        }

        public override void ResetAbility()
        {
            base.ResetAbility();

            ExitStun();
        }
    }
}
