namespace ObmeRix
{
    public enum CharacterAbilities
    {
        None = 0,

        /// <summary>
        /// Members are numbered 1 to 17 in alphabetical order except Portal, appended last as 17.
        /// Inserting a name alphabetically renumbers everything after it.
        /// </summary>
        ButtonActivation,	// 버튼 활성화
        ConsumePotion,      // 물약 소비
        Crouch,             // 하강
        Dash,               // 대시
        Dive,               // 강하
        Fly,                // 날기
        Grabbed,            // 붙잡힌 상태
        HandleSkill,        // 스킬 처리
        HandleWeapon,       // 무기 처리
        HorizontalMovement, // 가로 이동
        Jump,               // 점프
        Ladder,             // 사다리
        LedgeHang,          // 낭떨어지 매달림
        Persistence,        // 인내
        Stun,               // 기절
        WallJump,           // 벽 점프
        Portal,             // 포탈 이동(전, 후)
    }
}
