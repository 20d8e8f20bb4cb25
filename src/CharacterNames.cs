namespace ObmeRix
{
    /// <summary>
    /// 캐릭터 종류
    /// </summary>
    public enum CharacterNames
    {
        /// <summary>
        /// Each group has its own block: player classes 1 to 3, the 1001 entry, normal monsters
        /// from 2001, elites from 3001, bosses from 4001, and Scarecrow at 9999.
        /// </summary>
        None = 0,

        /// <summary>
        /// MagicSwordman is 1, Berserker 2 and Hunter 3; CharacterClasses orders the last two the
        /// other way.
        /// </summary>
        MagicSwordman,      // 마검사(마법사, 검사의 혼합형)
        Berserker,          // 광전사    
        Hunter,             // 추적자



        
        /// <summary>
        /// The explicit 1001 keeps this entry clear of the implicit 1 to 3 above.
        /// </summary>
        Inna = 1001,



        // 일반

        SkeletonWarrior = 2001,               // 스켈레톤 전사
        /// <summary>
        /// Implicit numbering continues from 2001: SkeletonSpearman is 2002, and MariamFireWizard
        /// closes the block at 2050. New entries take 2051 onward, with room up to 2999 before the
        /// elite block.
        /// </summary>
        SkeletonSpearman,           // 스켈레톤 창잡이
        SkeletonArcher,             // 스켈레톤 궁수
        Wolf,                       // 늑대
        VineHarvester,              // 포도나무 청소부        
        VineElder,                  // 포도나무 장로        
        VineJavelin,                // 포도나무 투창병        
        VineHalberd,                // 포도나무 창병        
        VineAssassin,               // 포도나무 암살자        
        FallenKnight,               // 쓰러진 기사
        Scourge,                    // 천벌
        DragonClawStalker,          // 용의 발톱 추적자
        CrimsonLeeches,             // 검은 피 거머리
        LeechGhoul,                 // 거머리 구울
        LunaticGhoul,               // 광신도 구울
        HornedImp,                  // 뿔 달린 임프
        PainSorcerer,               // 고통의 마법사
        AgonizingExecutioner,       // 고뇌하는 처형인
        PenitentPagan,              // 참회하는 이교도
        WanderingWraith,            // 방황하는 망령
        ConvictWraith,              // 유죄의 망령
        GraveRobber,                // 무덤 도적
        GraveSummgler,              // 무덤 밀수꾼
        StrayExecutioner,           // 유랑하는 처형인
        CrackedBellWight,           // 금간 종 유령
        BrazierLich,                // 화로 리치
        ThunderBat,                 // 뇌전의 박쥐
        Executioner,                // 망나니
        WraithOfVandevius,          // 반데비우스의 망령 - 문장수비병     
        RavenWraith,                // 복수귀
        DarkSorcerer,               // 어둠의 마법사
        Follower,                   // 추종자
        RockTroll,                  // 바위 트롤
        BloodWraith,                // 피의 망령
        NightsExecutioner,          // 밤의 망나니
        PlateauSkeletonWarrior,     // 고원 스켈레톤 전사
        PlateauSkeletonSpearman,    // 고원 스켈레톤 창병
        PlateauSkeletonArcher,      // 고원 스켈레톤 궁수
        SlaughterZombie,            // 학살 좀비
        PoisonJarOldWoman,          // 독병 노파
        UndertakerWight,            // 장의사 유령
        DesertShieldMan,            // 사막 방패병
        DesertEvil,                 // 사막 악마
        DesertAssassin,             // 사막 암살자 
        DesertGhost,                // 사막 유령
        SnakeSummoner,              // 뱀 소환술사
        DesertSnake,                // 사막 뱀
        MariamMinion,               // 마리엄 수하
        MariamMaiden,               // 마리엄 시녀
        MariamFireWizard,           // 마리엄 화염 법사

        // 엘리트

        EliteSkeletonWarrior = 3001,          // 정예 스켈레톤 전사
        /// <summary>
        /// Elite value equals normal value plus 1000 only up to Executioner (2028 and 3028).
        /// WraithOfVandevius has no elite entry, so RavenWraith is 2030 but EliteRavenWraith is
        /// 3029.
        /// </summary>
        EliteSkeletonSpearman,      // 정예 스켈레톤 창잡이
        EliteSkeletonArcher,        // 정예 스켈레톤 궁수
        EliteWolf,                  // 정예 늑대
        EliteVineHarvester,         // 정예 포도나무 청소부        
        EliteVineElder,             // 정예 포도나무 장로        
        EliteVineJavelin,           // 정예 포도나무 투창병        
        EliteVineHalberd,           // 정예 포도나무 창병        
        EliteVineAssassin,          // 정예 포도나무 암살자        
        EliteFallenKnight,          // 정예 쓰러진 기사
        EliteScourge,               // 정예 천벌
        EliteDragonClawStalker,     // 정예 용의 발톱 추적자
        EliteCrimsonLeeches,        // 정예 검은 피 거머리
        EliteLeechGhoul,            // 정예 거머리 구울
        EliteLunaticGhoul,          // 정예 광신도 구울
        EliteHornedImp,             // 정예 뿔 달린 임프
        ElitePainSorcerer,          // 정예 고통의 마법사
        EliteAgonizingExecutioner,  // 정예 고뇌하는 처형인
        ElitePenitentPagan,         // 정예 참회하는 이교도
        EliteWanderingWraith,       // 정예 방황하는 망령
        EliteConvictWraith,         // 정예 유죄의 망령
        EliteGraveRobber,           // 정예 무덤 도적
        EliteGraveSummgler,         // 정예 무덤 밀수꾼
        EliteStrayExecutioner,      // 정예 유랑하는 처형인
        EliteCrackedBellWight,      // 정예 금간 종 유령
        EliteBrazierLich,           // 정예 화로 리치        
        EliteThunderBat,            // 정예 뇌전의 박쥐
        EliteExecutioner,           // 정예 망나니
        EliteRavenWraith,           // 정예 방황하는 망령
        EliteDarkSorcerer,          // 정예 어둠의 마법사
        EliteFollower,              // 정예 추종자
        EliteRockTroll,             // 정예 바위 트롤
        EliteBloodWraith,           // 정예 피의 망령
        EliteNightsExecutioner,     // 정예 밤의 망나니
        ElitePlateauSkeletonWarrior,  // 정예 고원 스켈레톤 전사
        ElitePlateauSkeletonSpearman, // 정예 고원 스켈레톤 창병
        ElitePlateauSkeletonArcher,   // 정예 고원 스켈레톤 궁수
        EliteSlaughterZombie,         // 정예 학살 좀비
        ElitePoisonJarOldWoman,       // 정예 독병 노파
        EliteUndertakerWight,         // 정예 장의사 유령
        EliteDesertAssassin,          // 정예 사막 암살자 
        EliteDesertGhost,             // 정예 사막 유령
        EliteSnakeSummoner,           // 정예 뱀 소환술사
        EliteDesertSnake,             // 정예 사막 뱀
        /// <summary>
        /// EliteMariamFireWizard is 3045 against MariamFireWizard's 2050. DesertShieldMan,
        /// DesertEvil, MariamMinion and MariamMaiden also have no elite entry, so the offset ends
        /// at 995.
        /// </summary>
        EliteMariamFireWizard,        // 정예 마리엄 화염 법사




        // 보스

        Longmore = 4001,             // 롱모어
        /// <summary>
        /// Boss values are written out, so inserting or reordering bosses leaves existing numbers
        /// unchanged.
        /// </summary>
        Tormentor = 4002,            // 고문관
        Vargas = 4003,               // 바르가스   
        Morr = 4004,                 // 모르
        Buchalu = 4005,              // 부찰루
        Imithrel = 4006,             // 이미스렐
        Vandevius = 4007,            // 반데비우스
        Rilmozog = 4008,             // 릴모조그
        Rahman = 4009,               // 라흐만
        PerhuKhan = 4010,            // 퍼후 칸
        Guernian = 4011,             // 거니에

        // 기타

        Scarecrow = 9999,           // 허수아비

        Baldur = 10000,
        PlayerSwordsman = 10001,
        PlayerFootman = 10002,
    }



}
