namespace ObmeRix.Data.Character
{
    /// <summary>
    /// 강하. 차단 상태가 아니고 공중에 있을 때만 허가됩니다.
    /// 대시(CharacterDash)는 이 능력이 허가된 동안 아래 입력이면 대시하지 않고 강하에 맡깁니다.
    /// </summary>
    public class TSCharacterDive : CharacterAbility
    {
        public override Types Type
        {
            get { return Types.Dive; }
        }

        public override CharacterConditions[] BlockingConditionStates
        {
            get
            {
                return new CharacterConditions[]
                {
                    CharacterConditions.Frozen,
                    CharacterConditions.Stunned,
                    CharacterConditions.Grabbed,
                    CharacterConditions.Dead,
                };
            }
        }

        public override MovementStates[] BlockingMovementStates
        {
            get
            {
                return new MovementStates[]
                {
                    MovementStates.Dashing,
                    MovementStates.ConsumingPotion,
                    MovementStates.LadderClimbing,
                    MovementStates.LadderClimbed,
                    MovementStates.LedgeHanging,
                    MovementStates.LedgeClimbing,
                };
            }
        }

        /// <summary> 차단 상태가 아니고 공중에 있을 때만 허가됩니다. </summary>
        public override bool AbilityAuthorized
        {
            get
            {
                if (!base.AbilityAuthorized)
                {
                    return false;
                }

                return Controller != null && !Controller.State.IsGrounded;
            }
        }
    }
}
