namespace ObmeRix
{
    // 투사체 생성 타입
    public enum ProjectileSpawnTypes
    {
        /// <summary>
        /// None is 0, so an unset spawn type reads as None, not Parent.
        /// </summary>
        None = 0,    // 없음
        Parent,      // 부모 기준
        ParentCharacter,     // 시전자가 바라보는 방향 기준
        Point,       // 포인트 기준
        Target,      // 타겟
        OwnerGround, // 캐릭터의 밑.
        TargetGround, // 타겟 밑에.
        ContinuousPoint,    // 점점 이동하는 포인트에 생성
        RandomGround,       // 랜덤한 지상에 생성
        AttackMonster,      //! 몬스터 공격 (몬스터의 스킬 투사체 프로젝타일)
    }
}
