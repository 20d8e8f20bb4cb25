namespace ObmeRix
{

    public enum TimeLineNames
    {
        /// <summary>
        /// Cutscene keys count up from None with no explicit values. Inserting one in the middle
        /// renumbers every later cutscene held in serialized fields, so add new keys after
        /// RahmanKillsMariam.
        /// </summary>
        None = 0,

        MeetAndes,      // 만우바위에서 안데스를 만나
        AppearGuernian, // 기루니안이 나오도록.
        MeetLongmore,   // 롱모어와 만난
        KillLongmore,   // 롱모어를 처형하
        MeetTormentor,  // 토멘터와 만난
        KillTormentor,  // 토멘터를 처형하

        OperateShrine,  // 비네어 신전에서 정화 이벤트가 발생하면

        MeetVargas,     // 바가스를 만났을 때
        BattleVargas,   // 바가스와 전투 중일 때: 랜덤하게 패턴 법사로 부터 이펙트 뿌리기
        KillVargas,     // 바가스를 처형한 직후

        MeetBuchalu,    // 부찰로를 만났을 때
        KillBuchalu,    // 부찰로를 처형한 직후

        MeetVandevius,			// 반데레무스를 만났을 때
        GroggyVandevius,		// 반데레무스가 그로기 상태일 때
        TalkVandevius,          // 반데레무스와 대화할 때
        KillVandevius,          // 반데레무스를 처형한 직후
        /// <summary>
        /// QuickKillVandevius is a separate value from KillVandevius, one higher, so the two cannot
        /// be merged without remapping stored references.
        /// </summary>
        QuickKillVandevius,     // 반데레무스를 처형한 직후
        UseSwordOfLight,        // 빛의 검 사용

        SpawnPortalByClara,     // 클라라가 포탈을 만듬
        /// <summary>
        /// SpawnPortalToBlackPlateau is a separate value, directly after SpawnPortalByClara.
        /// </summary>
        SpawnPortalToBlackPlateau,  // 클라라가 포탈을 만듬 - 작열하는 흑요석 고원 킹덤으로 이동

        MeetMorr,               // 모르와 만났을 때
        KillMorr,               // 모르를 처형한 직후
        DeathMorr,              // 모르 사망

        EnterDarknessGraveyard, // 암흑 묘지에 들어갔을 때

        MeetRilmozog,           // 릴모조그를 만났을 때
        KillRilmozog,           // 릴모조그를 처형한 직후

        SealTheRift,            // 균열을 봉인한 직후

        ProtectInna,            // 인나를 보호 성공시
        FailedToProtectInna,    // 인나를 보호 실패시
        TalkToInna,             // 인나와 대화

        MeetRahman,             // 라흐만을 만났을 때
        RahmanKillsMariam,      // 라흐만이 마리암을 죽였을 때
    }
}
