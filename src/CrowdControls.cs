namespace ObmeRix
{
    public enum CrowdControls
    {
        None = 0,

        Slow,       // 둔화
        Cripple,    // 무력화
        Silence,    // 침묵(무음)
        Blind,      // 실명
        BlockedSight,  // 시야 차단
        Grounding,  // 땅에 속박
        Polymorph,  // 변신
        Disarmed,   // 무장해제
        Root,       // 이동불가
        Stun,       // 기절

        KnockedAirborne,    // 공중에 띄우기
        Knockback,          // 넉백
        Grab,               // 붙잡기
        Taunt,              // 도발
        Charm,              // 매혹
        Flee,               // 도주
        Berserk,            // 광폭
        Suppressed,         // 진압(버프, 디버프, 숨김 강제해제)
        Sleep,              // 수면

    }
}
