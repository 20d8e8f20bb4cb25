namespace ObmeRix
{
    // 투사체 이름
    public enum ProjectileNames
    {
        /// <summary>
        /// Blank lines group entries but take no value. Numbering simply continues, so
        /// LightningFrenzyWithThunder is 7 right after FlutteringGlacialCutting at 6. Inserting a
        /// member renumbers everything below it.
        /// </summary>
        None = 0,
        SwordOfLightningWithStalks, // 번개의 검 (기둥 소환)
        OrbOfFire,                  // 화염 구체
        FireballLeapSlash,          // 화염구 도약 베기
        FrostArrow,                 // 서리 화살
        ExpandingFrostSlash,        // 서리 확장 베기
        FlutteringGlacialCutting,   // 펄럭이는 서리 도약 베기

        LightningFrenzyWithThunder,
        LightningRushInThunder,
        RainOfFire,
        ExplodingRainOfFire,        // 폭발하는
        SwirlSlashwithFireball,     // 회오리 베기

        GlacialSplittingWave1,      // 서리 파도 1
        GlacialSplittingWave2,      // 서리 파도 2
        GlacialSplittingWave3,      // 서리 파도 3

        LightningSphere,            // 번개 구체
        LightningSphereWithStalks,  // 번개 구체 (기둥)
        LightningSphereWithThunder, // 뇌신

        LightningStrike,            // 전격

        /// <summary>
        /// Shares its comment with LightningStrike but is a separate value, 19 against 18.
        /// </summary>
        SurroundingLightningStrike, // 전격
        RipplingLightningStrike,    // 파문 전격

        Blizzard,                   // 눈보라
        DestructiveBlizzard,        // 파괴의 눈보라
        BlizzardOfEfficiency,       // 효율성의 눈보라

        LightningStorm,             // 번개폭풍
        LightningStormWithThunder,  // 번개폭풍 (뇌신)

        Firestorm,                  // 화염폭풍
        MultiplyingFirestorm,       // 증식하는 화염폭풍

        MadnessWave,                // 광기의 파동

        QuakingShockwave,           // 흔들리는 충격파
        ExplosiveRuptureDip,        // 폭발하는 파열찌르기
        LiverationOfRageExplosion,  // 분노의 해방 폭발
        BloodRing,                  // 피의 링
        SkeletonArcher,             //! 몬스터
        VineElder,                  // 덩굴장로

        VineJavelin1,
        VineJavelin2,

        LongmoreAttack1,
        LongmoreAttack2,
        LongmoreAttack3,

        LongmoreAttack4,

        Tormentor,                  // 고문자
        GraveSummgler,              // 무덤의 괴인

        BuchaluAttack3,

        BuchaluAttack4,
        BuchaluAttack5,

        BuchaluDeathHand,
        BuchaluSummonGrave,
        BuchaluShockWave,
        BuchaluWave,

        PainSorcerer,               // 고통의 마술사 (컷씬 몬스터)
        AgonizingExecutioner,       // 고통의 집행자 (컷씬 몬스터)
        PenitentPagan,              // 고행자 이교도 (컷씬 몬스터)

        VargasAttack1,              // 바르가스 공격1 - 공격 투사체
        VargasAttack2,              // 바르가스 공격2 - 평타 시 바닥에 떨어지는 바위
        VargasAttack3,              // 바르가스 공격3 - 에너지 파동1, 에너지 파동2
        VargasAttack4,              // 바르가스 공격4 - 에너지 파동 회색
        VargasAttack5,              // 바르가스 공격5 - 퍼지는 충격파, 위에서 떨어지는 바위
        VargasAttack6,              // 바르가스 공격6 - 퍼지는 충격파, 위에서 떨어지는 바위

        BrazierLich,                // 화로의 리치

        ThunderBat,                 //! 몬스터 - 번개 박쥐

        VandeviusSummon,            // 바르바우스 소환
        VandeviusDarkSpear,         // 바르바우스 투사체
        VandeviusSword,             // 바르바우스 검
        VandeviusSpear,             // 바르바우스 투창
        Vandevius2Javelin,          //! 바르바우스 2 투창

        DarkSorcererAttack,         //! 어둠 마술사공격
        RockTrollAttack,            //! 바위 트롤 공격

        BloodWraith1,               // 피의영혼 공격1
        BloodWraith2,               // 피의영혼 공격2

        NightsExecutioner,          // 밤의 집행자 2 공격

        PlateauSkeletonArcher,      // 고원 스켈레톤 아처 공격

        MorrAttack2LightningShockWave, // 모르 2 벼락해머 투사체
        MorrAttack3Cresant,             // 모르 3 벼락 초승달 투사체
        MorrAttack3CresantPhase2,       // 모르 3 벼락 초승달 투사체 - 2단계
        MorrAttack4Cresant,             // 모르 4 검은 초승달 투사체 (대각선 이동)
        MorrAttack4CresantPhase2,       // 모르 4 검은 초승달 투사체 - 2단계
        MorrAttack5LightningLanding,    // 모르 5 벼락 도약 투사체 - 벼락
        MorrAttack5LightningBall,       // 모르 5 벼락 도약 투사체 - 구
        MorrAttack6ChainLightningStalk, // 모르 6 연쇄 벼락 기둥 튜사체

        PoisonJarOldWoman,              // 늙은 여인
        UndertakerWight,                // 장의사

        Rilmozog2_Attack1,              // 릴모즈그 2 공격1
        Rilmozog2_Attack2,              // 릴모즈그 2 공격2
        Rilmozog2_Attack4,              // 릴모즈그 2 공격4
        Rilmozog_Attack7_1,             // 릴모즈그 2 공격7 - 격류2
        Rilmozog_Attack7_2,             // 릴모즈그 2 공격7 - 점화 주문
        Rilmozog_Attack8,               // 릴모즈그 2 공격8 - 기울어진 부메랑
        RilmozogSplinter,               // 릴모즈그 2 파편
        RilmozogPillarOfFire,           // 릴모즈그 2 룬 - 격류2
        RilmozogIgnitionSpell,          // 릴모즈그 2 점화 주문
        RilmozogBoomerang,              // 릴모즈그 2 부메랑

        DesertGhost,                    // 사막 유령
        MariamMaiden,                   // 마이즈 소녀 - 처녀 형태 (전투 시작 전 형태)
        MariamFireWizard,               // 마이즈 소녀 - 마법사 형태

        RahmanLightningSphere,  // 라만 번개 구체
        RahmanFloorImpact,      // 라만 바닥 충격
        RahmanLightningSpear,   // 라만 번개 창
        RahmanLightningShockWave,   // 라만 번개 충격파

        /// <summary>
        /// Mon_ColdAura and Mon_Nova share names with PassiveNames members but not their values.
        /// Cross between the enums by name only.
        /// </summary>
        Mon_FireBlast,                  // 폭발 화염구 몬스터 - 화염구
        Mon_Fireball,                   // 화염구 몬스터 - 화염구
        Mon_ColdBlast,                  // 서리 애벌레 몬스터 - 폭발 냉기구
        Mon_ColdRay,                    // 서리 애벌레 몬스터 - 서리 광선
        Mon_ColdAura,                   // 서리 애벌레 몬스터 - 냉기 오오라
        Mon_ColdAuraExplosion,          // 서리 애벌레 몬스터 - 냉기 폭발
        Mon_Lightning,                  // 선회하는 뇌우 몬스터 - 번개
        Mon_Nova,                       // 선회하는 뇌우 몬스터 - 신성한 빛 공간
        Mon_ToxicProjectile,            // 독 몬스터 - 돌진
        Mon_ToxicProjectileArea,    // 독 몬스터 - 독 웅덩이
        Mon_DarkMagicCircle,            // 어둠 몬스터 - 어둠의 마법진

        /// <summary>
        /// From here, members reuse PassiveNames names. PassiveNames has a single MeteoTracker,
        /// while this enum splits it into MeteoTracker1 and MeteoTracker2, so a name-for-name
        /// mapping has no match for either.
        /// </summary>
        FrostBarbedBlade, // 동상의 날선검
        VolcanicSword,    // 화산의 검
        PhoenixSword,     // 火鳳劍
        BladesOfFrost,    // 서리절단기
        FrostWolfsTeeth,  // 서리 늑대의 이빨
        FrozenBlade,      // 냉동 칼날
        LightningOfSteel, // 쇳물의 번개
        MeteoTracker1,    // 유성 추적기1
        MeteoTracker2,    // 유성 추적기2
        GlacierCrusher,   // 빙하파쇄기
        LightningSeparator, // 번개차단기
        FrenzyDelugeSword, // 포악의 불검

        ThornsOfAgony, // 고통의 가시

        ChillingArrowhead, // 냉기의 화살촉
        LightningHookChain, // 전격 갈고리 사슬

        SealedDevilChest, // 봉인된 악마의 상자

        /// <summary>
        /// These three match PassiveNames members 330 to 332 by name only. Their values here
        /// differ.
        /// </summary>
        ElementsMagicDamageToFireDamage,   // 원소 - 마법 공격력을 화염 공격력으로 전환
        ElementsMagicDamageToColdDamage,   // 원소 - 마법 공격력을 냉기 공격력으로 전환
        ElementsMagicDamageToLightningDamage, // 원소 - 마법 공격력을 번개 공격력으로 전환
    }
}
