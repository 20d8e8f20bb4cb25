namespace ObmeRix
{
    /// <summary>
    /// 캐릭터의 이동 상태. TSCharacter.MovementState가 이 값을 가지며, 능력(CharacterAbility)들이
    /// 바꾸고 서로의 차단 조건(BlockingMovementStates)으로 읽습니다.
    /// </summary>
    public enum MovementStates
    {
        Idle = 0,           // 대기
        Walking,            // 걷기
        Falling,            // 낙하
        Jumping,            // 점프
        Crouching,          // 웅크리기
        Crawling,           // 기어가기
        Dashing,            // 대시
        Attack,             // 공격
        ConsumingPotion,    // 물약 소모
        LadderClimbing,     // 사다리 오르는 중
        LadderClimbed,      // 사다리에 매달림
        LedgeHanging,       // 난간 매달림
        LedgeClimbing,      // 난간 오르기
        Flying,             // 비행
    }
}
