namespace ObmeRix
{
    /// <summary>
    /// Numbering is mostly implicit: each member is one more than the member before it, and blank
    /// or comment-only lines add nothing. Unity stores enum fields as their integer, so inserting
    /// or removing a member renumbers every later implicit value up to the next explicit one.
    /// </summary>
    public enum BuffNames
    {
        /// <summary>
        /// None is 0, the value an unassigned BuffNames field holds.
        /// </summary>
        None = 0,


        /// <summary>
        /// Numbering starts here at 1. PlayerPowerfulDamage is 2, and Slow, after the blank lines,
        /// is 3.
        /// </summary>
        PlayerDamage,                       // 크고 강한 피해적 특성
        PlayerPowerfulDamage,               // 강력한 피해적 특성


        /// <summary>
        /// Slow is 3 here but 1 in CrowdControls, while Stun is 10 in both. The two enums share
        /// names, not a numbering.
        /// </summary>
        Slow,                               // 구속 : 이동을 제한(감속만 장착), 기본공격을 제한(감속만 장착)
        Vulnerable,                         // 취약 : 방어력과 저항력을 낮춤

        EnhancedVulnerable,                 // 더욱 강화된 취약
        Weak,                 // 약화 : 공격력을 낮춤

        Dazed,                              // 멍함 : 이동을 제한


        Paralysis,                   // 마비 : 이동을 제한, 기본공격을 제한
        /// <summary>
        /// Immunities are separate members placed after the status they answer: ImmuneParalysis 9,
        /// ImmuneStun 11, ImmuneElectricShock 17.
        /// </summary>
        ImmuneParalysis,                          // 마비에 면역


        Stun,                               // 기절 : 이동을 제한, 기본공격을 제한, 스킬공격을 제한
        ImmuneStun,                         // 기절에 면역


        Burning,                            // 화상 : 지속적으로 피해를 받음
        Chilled,                            // 냉기 : 방어력을 낮춤, 높은 레벨(3)이면 빙결
        Freeze,                             // 빙결 : 이동을 제한, 기본공격을 제한
        Jolted,                             // 충전 : 필년발작을 터트림, 피격당하면 제거
        ElectricShock,                      // 감전 : 지속적으로 피해를 받음, 높은 레벨(4)이면 기절

        ImmuneElectricShock,                      // 감전에 면역

        Bleeding,                           // 출혈 : 지속적으로 피해를 받음
        Poisoning,                          // 중독 : 지속적으로 피해를 받음
        Shedding,
        /// <summary>
        /// Manaization is 21, and the unbroken run that follows ends with DestructiveFirestorm at
        /// 68.
        /// </summary>
        Manaization,                        // 마나 격체 발현
        ManaAcceleration,                   // 마나 가속기
        SwordOfFire,                        // 불의 검기
        CriticalSwordOfFire,                // 치명적 불의 검기
        DestructiveSwordOfFire,             // 파괴적 불의 검기
        DestructiveSwordOfFrost,            // 파괴적 서리의 검기
        EnhancedChill,                      // 강화된 냉기
        EndlessFire,                        // 무한 화염
        ChargingManaOfFire,                   // 불타는 마나
        DestructiveLinkOfLightning,         // 파괴적 번개 사슬
        BurningOrbOfFire,                   // 불타는 불의 구체
        DestructiveOrbOfFire,               // 파괴적 불의 구체
        LeapSlashOfMana,                    // 도약 마나검
        RapidLeapSlash,                     // 신속한 도약 마나검
        /// <summary>
        /// Each stack level is its own member, 35 and 36. A third level needs a new name, and
        /// adding it here shifts every later implicit value and lands one on the pinned 252.
        /// </summary>
        ChargingFrostArrow1,                // 충전된 서리화살 1번째 스택
        ChargingFrostArrow2,                // 충전된 서리화살 2번째 스택
        DestructiveFrostArrow,              // 파괴적 서리화살
        FrostSlash,                         // 서리의 참격
        DestructiveFrostSlash,              // 파괴적 서리의 참격
        CriticalFrostSlash,
        DestructiveLightningFrenzy,         // 파괴적 번개의 광풍
        DefensiveLightningRush,             // 방어 번개의 급습
        CriticalLightningRush,              // 치명적 번개의 급습
        EliteHunting,                       // 엘리트
        EnhancedHealing,                    // 강화된 치유
        /// <summary>
        /// Amplification stacks also take one member per level, from FireAmplification1 at 46 to
        /// LightningAmplification2 at 51.
        /// </summary>
        FireAmplification1,                 // 화염 강화 스택 1
        FireAmplification2,                 // 화염 강화 스택 2
        ColdAmplification1,                 // 냉기 강화 스택 1
        ColdAmplification2,                 // 냉기 강화 스택 2
        LightningAmplification1,            // 번개 강화 스택 1
        LightningAmplification2,            // 번개 강화 스택 2
        MagicShield,                        // 마법의 보호막
        RegeneratingMagicShield,            // 재생하는 마법의 보호막
        EfficientMagicShield,               // 효율적인 마법의 보호막
        PersistentMagicShield,              // 지속적인 마법의 보호막
        FireEnsnaring,                      // 화염 속박
        ChargeAmplification,                // 충전 증폭
        ChargeAbsorption,                   // 충전 흡수
        PouringRainOfFire,                  // 조화 - 쏟아지는 화염
        LinkingSwirlSlash,                  // 조화 - 연계 휘몰아치는 참격
        PersistentLightningSphere,          // 조화 - 지속적인 번개 구체
        SurroundingLightningStrike,         // 조화 - 휘감기는 번개칼
        CriticalLightningStorm,             // 조화 - 치명적인 번개 폭풍
        OverchargeLightningStorm,           // 조화 - 과충전된 번개 폭풍
        DestructiveBlizzard,                // 조화 - 파괴적인 눈보라
        BlizzardOfEfficiency,               // 조화 - 효율의 눈보라
        Firestorm,                          // 조화 - 화염 폭풍
        DestructiveFirestorm,               // 조화 - 파괴적 화염 폭풍

        /// <summary>
        /// Rampage continues at 69, straight after DestructiveFirestorm (68). The blank line leaves
        /// no gap.
        /// </summary>
        Rampage,                            // 광폭화
        Dash,                               // 돌진
        RisingFury,                         // 분노의 상승
        ForwardStance,                      // 전진 태세
        SurgingBerserk,                     // 광폭의 분출
        FrenzyStrike,                       // 광기의 일격
        RampageFrenzyStrike,                // 광난의 광기의 일격
        CriticalFrenzyStrike,               // 치명적인 광기의 일격
        SwiftFrenzyStrike,                  // 신속한 광기의 일격
        RipOff,                             // 찢어내기
        CriticalRipOff,                     // 치명적 찢어내기
        DebilitatingRipOff,                 // 쇠약하게 하는 찢어내기
        OverflowRipOff,                     // 넘치는 찢어내기
        HardBlowStun,                       // 강타 : 기절
        DestructiveHardBlow,                // 파괴적 강타
        CriticalHardBlow,                   // 치명적 강타
        RampageHardBlow,                    // 격분의 강타
        RagesCraving,                       // 분노의 탐닉
        BeastsInstinct,                     // 광수의 본능
        CriticalWeakPointExposure,          // 치명적 약점 노출
        ExcessiveBleeding,                  // 과다출혈
        DuelStance,                         // 투쟁의 자세
        RuinouslyFervent,                   // 파멸적으로 뜨거운
        MercilessFranticChain,              // 무자비한 광란의 사슬
        EnhancedFranticChain,               // 강화된 광란의 사슬
        DestructiveBloodAxe,                // 파괴적 피의 도끼
        SpinRendBleeding,                   // 찢기는 출혈
        PulverizingSpinRend,                // 분쇄하는 찢기기
        CriticalSpinRend,                   // 치명적 찢기기
        DestructiveMadnessWave,             // 파괴적 광기의 파동
        UnrelentingMadnessWave,             // 가차없는 광기의 파동
        SwiftMadnessWave,                   // 신속한 광기의 파동
        RampageRoar,                        // 격분의 포효
        BerserkRoar,                        // 광폭의 포효
        BloodHarvesting,                    // 피의 수확;
        Dislocation,                        // 탈구;
        Heartless,                          // 잔혹;
        Roar,                               // 포효;
        UnrelentingRoar,                    // 가차없는 포효;
        BeastsRoar,                         // 광수의 포효;
        SwiftRoar,                          // 신속한 포효;
        BloodArmor,                         // 피의 갑주;
        RampageBloodArmor,                  // 격분한 피의 갑주;
        CondensedBloodArmor,                // 응축된 피의 갑주;
        BloodyBerserk,                      // 피에 젖은 광란;
        ThickeningBloodyBerserk,            // 짙어지는 핏빛 광란;
        BurningBloodyBerserk,               // 타오르는 핏빛 광란;
        DestructiveBloodyBerserk,           // 파괴적인 핏빛 광란;
        SavageBeast,                        // 야만의 광수;
        BloodBlessin,                       // 피의 가호
        /// <summary>
        /// Skill-specific stuns have their own values, such as HardBlowStun 82 and
        /// AssaultThrust_Stun 119. A check for Stun (10) does not match them.
        /// </summary>
        AssaultThrust_Stun,                 // 맹렬한 강습 : 기절
        RampageAssaultThrust,               // 난폭한 강습
        ImmortalAssaultThrust,              // 불멸의 강습
        RushOfOppression_Stun,              // 억압의 돌진 : 기절
        RagefulRushOfOppression,            // 격노의 억압의 돌진
        RuthlessCruelStrike,                // 무자비한 잔혹한 일격
        WrathfulCruelStrike,                // 격노한 잔혹한 일격
        EnhancedFranticWirlwind,            // 강화된 광란의 소용돌이
        CriticalFranticWirlwind,            // 치명적인 광란의 소용돌이
        ChaoticRuptureDipStun,              // 혼돈의 파열 강하 : 기절
        Beheading_Stun,                     // 참수 : 기절
        BloodBeheading,                     // 피가 묻은 참수
        FatalBeheading,                     // 치명적인 참수
        FrenziedBloodRing,                  // 광분의 혈륜
        BurstingBloodRing,                  // 폭발하는 혈륜

        /// <summary>
        /// Monster-sourced effects begin at 134 in the same numbering as player buffs, so no value
        /// range separates the two.
        /// </summary>
        DragonClawStalkerGrab,              // 용의 발톱 추적자 : 붙잡기
        WanderingWraithBleeding,            // 떠도는 망령 : 출혈
        StrayExecutionerAttack_Stun,        // 길 잃은 처형인의 기습 : 기절
        BrazierLichBurning,                 // 화로 리치의 작열 : 화상
        UndertakerWightSlow,                // 장의사 유령의 감속 : 이속감소
        VandeviusStun,                      // 반데비우스의 기절 : 기절
        PoisonJarOldWoman_Burning,          // 독병 노파의 화염병 : 화상

        /// <summary>
        /// Rilmozog_Stun is 141, another stun value apart from Stun (10).
        /// </summary>
        Rilmozog_Stun,                      // 릴모조그 : 기절

        DesertShieldManGrab,                // 사막 : 모래 주먹질 
        DesertAssassinPoison,               // 사막 : 독묻은 칼날
        DesertSnakePoison,                  // 사막 : 독
        MariamFireWizardBurning,            // 마리엄 : 스마트 화염구


        /// <summary>
        /// Mon_ entries run from 146 to 165 across the blank lines.
        /// </summary>
        Mon_MaxResource,                    // 자원의 이론적 최대치 증가
        Mon_ResourceRecovery3,              // 자원 회복 (3%)
        Mon_ResourceRecovery5,              // 자원 회복 (5%)
        Mon_ResourceRecovery10,             // 자원 회복 (10%)
        Mon_Concussion,                     // 충격
        /// <summary>
        /// Mon_Freeze (151) and Mon_Burning (152) are values apart from Freeze (14) and Burning
        /// (12). A comparison with one never matches the other.
        /// </summary>
        Mon_Freeze,                         // 빙결 : 이동을 제한, 기본공격을 제한
        Mon_Burning,                        // 화상 : 지속적으로 피해를 받음
        Mon_ColdAura,                       // 한기의 기운
        Mon_ToxicAttacks,                   // 독성 공격
        Mon_DarkCurses,                     // 어둠의 저주
        Mon_DarkMagicCircle,                // 어둠의 마법진

        Mon_Bleed,                          // 출혈
        Mon_IncreasedDefense,               // 방어력 증가
        Mon_IncreasedLife,                  // 생명력 증가
        Mon_IncreasedMovementSpeed,         // 이동 속도 증가

        Mon_FireResistance,                 // 화염 저항
        Mon_ColdResistance,                 // 한기 저항
        Mon_LightningResistance,            // 번개 저항
        Mon_PoisonResistance,               // 독 저항
        Mon_DarknessResistance,             // 어둠 저항

        // 옵션
        Option_ResourceRecovery,            // 자원 회복
        /// <summary>
        /// Option_ entries run from Option_ResourceRecovery at 166 to Option_PoisonOverTime at 169.
        /// </summary>
        Option_FireOverTime,                // 화염 공격(화상)
        Option_BleedOverTime,               // 출혈 공격(출혈)
        Option_PoisonOverTime,              // 독극물 공격(중독)

        /// <summary>
        /// Several names here repeat EssenceNames entries at other values. GuardiansPatience is 170
        /// here and 6 there, and TranscendentStone is 172 here and 19 there. Map between the two
        /// enums by name.
        /// </summary>
        GuardiansPatience,                  // 수호자의 인내 : 정수 스탯버프
        DragonPauldron,                     // 드래곤 어깨보호대 : 정수 스탯버프
        TranscendentStone,                  // 초월의 돌 : 가호, 지갑, 끈, 병, 장치의 효과를 감소시킴(감소 효율 상승, 재사용 대기 시간 감소, 쿨타임 감소)
        ShamansBell,                        // 샤먼의 방울 : 전설의 영혼석 획득 시, 레벨 1~3을 래벨 4~6으로 올림
        BlacksmithsPipe,                    // 대장장이의 파이프 : 상점 갱신 비용 감소
        EnchantedGoblet,                    // 저주받은 성배 : 저주받은 상자 출현
        VambracesofRiposte,                 // 반격의 건틀릿 : 스킬 고유 변신 지속시간 증가
        DwarfKingsWhetstone,                // 난장이 왕의 숫돌 : 낮은 레벨의 장비부터 점점 강해지는 대장장이의 숫돌
        FruitOfGrowth,                      // 성장의 과실 : 각성을 늘림
        PlagueBrazier,                      // 전염병 화로 : 화상 상태이상의 지속시간 증가, 화상 피해량 증가, 화상 지속 피해 발동 간격 감소(초당 부여되는 화상 피해량 상승)
        HuntersFeather,                     // 사냥꾼의 깃털 : 재사용 대기시간 감소
        ForlornHopesPendant,                // 가망없는 희망의 목걸이 : 게임시간이 길어질 수록 공격속도와 스킬공격력 증대
        CrescentSickle,                     // 눈결 반월낫 : 스킬을 특정 효과간 자원을 소비하지 않게 함
        SteelSawblade,                      // 강철 톱날 : 출혈 상태이상의 지속시간 증가, 출혈 피해량 증가
        ScorpionsTailVenom,                 // 전갈 꼬리에서 나온 독 : 중독 공격능력치 증가
        SilentFurnace,                      // 침묵의 화로 : 원소 스탯
        GooseStatue,                        // 거위 동상 : 추적자 스탯
        CatlikeStride,                      // 고양이 발걸음 : 암살자 스탯
        MarkOfRegret,                       // 후회의 증표 : 체력 최대치 증가, 가호, 지갑, 끈, 병, 장치 번들 수 감소
        ChillingArrowhead,                  // 냉기의 화살촉 : 냉기 피해량 증가
        MysteriousCoins,                    // 신비한 동전 : 일반 상점 비용 증감
        MeltingHeart,                       // 녹아내린 심장 : 이동 속도 증가, 최대 체력 감소
        InsigniaOfDespair,                  // 절망의 휘장 : 감전 상태이상의 지속시간 증가, 감전 피해량 증가
        IgnitedFlowers,                     // 점화된 꽃다발 : 화염 속박
        MagicalPowderKeg,                   // 마법화약통 : 폭발 구의 폭발 수치 증가
        LanguishingDeath,                   // 시들어가는 죽음 : 쇠약 피해량 증가
        StatueOfWrath,                      // 분노의 동상 : 기절 면역
        MarkOfJudgment,                     // 심판의 증표 : 구속 면역
        SilverCross,                        // 은색 십자가 : 정수를 많이 획득 할 수록 체력 재생 증대
        PandemicJoy,                        // 유행병의 기쁨 : 전용소재 감소
        SnakeheadOrnament,                  // 뱀머리 장식품 : 중독 상태이상의 지속시간 증가, 중독 피해량 감소
        DiseasedHerb,                       // 병든 약초 : 치명타 피해량 감소
        OathOfPride,                        // 자만심의 맹세 : 신성상점 표기 변경, 특질(신신구구..) 랜덤 보상 생성
        WarriorsHorn,                       // 전사의 뿔피리 : 피해 흡혈
        DragonsCondensedBlood,              // 드래곤의 응결혈 : 마나 고유 활동
        DoctrineOfFreedom,                  // 자유의 사상 : 스탯포인트 보너스 제한 해제
        SoulWaterskin,                      // 영혼을 담은 물주머니 : 생명력 재생 감소, 획득 가능 정수 양 증가
        CenserOfStrength,                   // 힘을 담은 향로 : 스탯버프
        CenserOfAgility,                    // 민첩을 담은 향로 : 스탯버프
        CenserOfIntelligence,               // 지능을 담은 향로 : 스탯버프
        InsigniaOfBlessing,                 // 가호의 휘장 : 보상 선택에 가호가 출현할 수 있게 되며, 가호 효과 증폭
        RosaryOfBlessing,                   // 축복의 염주 : 보상 선택에 끈(고기, 날개...)的 출현할 수 있게 되며, 끈 효과 증폭
        QuiverOfBlessing,                   // 축복의 화살통 : 보상 선택에 병(힘, 민첩, 지능)的 출현할 수 있게 되며, 병 효과 증폭 (재사용 대기 시간)
        EyesOfGreed,                        // 탐욕의 안구 : 유산의 갯수 만큼 재화를 획득할수록 체력 재생 증대
        EndlessGlass,                       // 끝없는 유리병 : 최대 체력이 비례해서 증가함
        GoldenTooth,                        // 황금치아
        CloakOfWolf,                        // 늑대의 망토 - 출혈 면역
        BrokenShackles,                     // 부서진 족쇄 - 최대 마나 감소
        BloodStainedWolfLeather,            // 핏물이 배인 늑대 가죽
        PotOfGreed,                         // 욕심쟁이 단지
        BonethoothOrnament,                 // 뼈이빨 장식품
        WarriorsDrum,                       // 전사의 북죽
        CorrodedAxeBlade,                   // 부식된 도끼 날
        MercilessDestroyer,                 // 무자비한 파괴자
        NorthernRedHerb,                    // 북부의 붉은 약초
        ConcealedBlade,                     // 숨겨진 칼날
        BabyLeech,                          // 새끼 거머리
        LegendaryCrusher,                   // 전설의 파괴자
        HeatedAnvil,                        // 달궈진 모루
        CraftsmansGrindstone,               // 장인의 숫돌
        ContractsInCaravanLockGold,         // 캐러밴 맹금의 계약서
        WhiteMask,                          // 백색가면
        MoonsRevenge,                       // 달의 복수
        OriginOfPlague,                     // 전염병의 근원
        PredatorsBone,                      // 포식자의 뼈
        WillpowerOfForlornHope,             // 덧없는 희망의 의지
        DrakansHunterKnife,                 // 드라칸의 사냥칼
        TheLastOfSoulLiberators,            // 영혼 해방자의 마지막
        SpiritualGuide,                     // 영혼의 안내자
        AsceticismOfEternity,               // 영원의 고행
        TranscendentalFlute,                // 초월하는 피리
        BlessingOfValor,                    // 용맹의 축복
        BlessingOfTheSniper,                // 조준경의 축복
        BlessingOfWisdom ,                  // 지혜 축복
        BlessingOfDiligence,                // 근면의 축복
        PendantOfDesire,                    // 욕망의 펜던트
        TheIvyOfGreed,                      // 탐욕의 담쟁이
        WolfsTornJaw,                       // 늑대의 찢어진 턱
        ScorchedClaw,                       // 그을린 발톱
        EntwinedHatred,                     // 뒤얽힌 증오



        /// <summary>
        /// AbandonedWoodenShield1 and 2 take 250 and 251, the last implicit values before the
        /// pinned block.
        /// </summary>
        AbandonedWoodenShield1,             // 버려진 나무 방패 1
        AbandonedWoodenShield2,             // 버려진 나무 방패 2




        /// <summary>
        /// 252 is exactly the next implicit value after AbandonedWoodenShield2 (251). Adding a
        /// member anywhere above makes that member 252 as well, so two names share one value.
        /// Removing one leaves 251 unused.
        /// </summary>
        TestOfFaithIncreaseHighestBaseStat = 252,               // 신앙의 시련(최고 기본 스탯 증가)
        TestOfFaithAddSkillPointByDestroyLegendaryRelic = 253,  // 신앙의 시련(부숴진 전설 유산 마다 스킬 포인트 추가)
        RainbowPendant = 254,
        MarkOfGreatMerchant = 255,                    // 위대한 상인의 증표
        GoldenCamelStatue = 256,                      // 황금빛 낙타 상
        ArtOfNegotiationHighestBaseStat = 257,        // 흥정의 기술(최고 기본 스탯 증가)
        ArtOfNegotiationIncreaseDamageForBuyCount = 258,        // 흥정의 기술(구매 횟수 마다 공격력 증가)
        StemOfRecovery = 259,
        /// <summary>
        /// SwiftKukri through WolfsHeadOrnament continue implicitly from StemOfRecovery (259),
        /// taking 260 to 268.
        /// </summary>
        SwiftKukri,
        SoulRing,
        Sedative,
        FrozenShackles,
        TrollsBlood,
        SanctuaryOfTheSoul,
        PredatorsSpinalCord,
        SealOfTheBlackWolf,
        WolfsHeadOrnament,                            // 원혼성 유산 - 늑대의 머리장식
        /// <summary>
        /// 269 matches the value this line would get anyway, since WolfsHeadOrnament is 268.
        /// Inserting a member between SwiftKukri and WolfsHeadOrnament makes two names 269.
        /// </summary>
        ShadowEatingRelics = 269,                     // 원혼성 유산 - 그림자 먹는 유산
        GiantSackOfMoney = 270,                       // 돈자루
        BlackWolfArmor = 271,                         // 검은 늑대 갑옷
        BloodEatingFlower = 272,
        ExecutionersBeheadingBlade = 273,             // 사형집행인의 참수검
        MagicExplorer = 274,                          // 마법 탐험가
        ArchmagesWatch = 275,                         // 대마법사의 손목시계
        /// <summary>
        /// Implicit numbering resumes after ArchmagesWatch (275). VulnerabilityDamageAmplification
        /// is 276, and MagicRampage3 ends the run at 347.
        /// </summary>
        VulnerabilityDamageAmplification,   // 공략 : 취약 스테이지에서 받는 피해량 증가
        RapidityReducePowerSkill,           // 신속 : 이동속도 증가, 재사용 대기시간 감소
        RapidityReduceUltimateSkill,        // 신속 : 이동속도 증가, 재사용 대기시간 감소
        AssassinationIncreaseCoreSkillCriticalRate, // 급소 : 핵심 스킬 치명타 적중률 100% 증가
        AssassinationIncreaseCriticalDamage,        // 급소 : 치명타 피해를 25% 감소시킴
        ElementsIncreaseMagicAttackRate,    // 원소 : 스킬 공격력 30% 증가
        ElementsThreeAttackToMagicFireDamage, // 원소 : 3타 화염피해 스킬 피해로 추가
        ElementsThreeAttackToMagicColdDamage, // 원소 : 3타 냉기피해 스킬 피해로 추가
        ElementsThreeAttackToMagicLightningDamage, // 원소 : 3타 번개피해 스킬 피해로 추가
        BalanceIncreseSpeed,                // 균형 : 이동속도 증가
        BalanceIncreaseDashToSkillDamageAmplification,  // 균형 : 대쉬 시 스킬피해량 증대
        BalanceUseCoreSkillToReduceCoreSkillCost,       // 핵심스킬 사용 시 핵심스킬의 자원 사용 비용 감소시키는 보너스
        SkillDashIncreaseSpeed,             // 돌격 : 대쉬 속도 증가
        SkillDashReduceCooldown,            // 돌격 : 대쉬의 재사용 대기시간 감소
        SkillDashReduceCooldownUsingSkill,  // 돌격 : 핵심스킬 사용 시 대쉬의 재사용 대기시간 감소
        StrengthBaseAttackToIncreaseArmorRate,     // 힘 : 기본공격하면 방어 비례 방어력 증가
        StrengthDamagedToHeal,              // 힘 : 1차례 피해 입으면 체력 회복
        StrengthCrwodControlToProtect,      // 힘 : 군중제어 상태이상이 되면 1초간 무적이 되고 3초 후 사용 가능
        StrengthIncreaseAllResistanceRate,  // 힘 : 5초마다 모든 저항력 13% 증가
        /// <summary>
        /// Synergy_Luck1 and Synergy_Luck2 are 295 and 296, distinct values despite the same
        /// description.
        /// </summary>
        Synergy_Luck1,                      // 행운
        Synergy_Luck2,                      // 행운
        WinterDamageAmplificationToChilled, // 겨울 : 서리 화살 및 한기 피해량 증가
        WinterReduceChilledMaxStack,        // 겨울 : 한기 핵심 소모 절감 스택 감소
        WinterAddChilledToIncreaseMagicAttackRate, // 겨울 : 피해 적중 시 성역 효과 발동 지정 수치 만큼 한기 스택 쌓으면 공격력 증가
        MomentumIncreaseCriticalRateAndDamage, // 탄력 : 이속 증가에 따라 치명타 확률 증가, 대쉬 치명타 피해량 증가
        MomentumIncreaseDamageAmplificationToStateEnemies, // 탄력 : 군중제어 상태이상 된 적의 피해량 증가
        HolyOilBurningAmplification,        // 신성한 기름 : 화염 지속 피해량 증가
        HolyOilBurningAmplificationByHalfLife,        // 신성한 기름 : 생명력이 처음의 절반일 때 체력 회복
        PunishmentJoltedToCriticalDamage,   // 혹형 : 충전 상태인 적에게 치명타 피해 증가
        PunishmentJoltedCreateAdditional,   // 혹형 : 극한 스킬 사용 후 충격파 생성
        PlagueIncreaseDuration,             // 전염병 : 화상 지속시간 증가
        PlagueIncreaseDotDamge,             // 전염병 : 화상 지속 피해량 증가
        PlagueReduceInterval,               // 전염병 : 화상 지속 피해 발동 간격 감소
        ForlornHopeIncreaseAttackSpeedRate, // 덧없는 희망 : 공격속도 증가
        ForlornHopeIncreaseSkillDamageAmplification,    // 덧없는 희망 : 스킬 피해량 증가
        LiberationIncreasePowerSkillDamageByResource, // 해방 : 자원 소모 비례로 강한 스킬 피해량 증가
        LiberationIncreaseCriticalByResource,         // 해방 : 자원 소모 비례로 치명타 확률 및 치명타 피해량 증가
        BeastBaseSkillAttackToIncreaseHitDamageEnemies, // 야수 : 3타의 스킬 피해량이 피격당한 적 수 만큼 증가
        BeastIncreasePhysicalAttackRate,                // 야수 : 물리 공격력 증가
        TalentIncreaseBaseStatByLevelup,                // 재능 : 레벨업 시 기본 스탯 증가
        TalentIncreaseBaseStatRateByMoreStat,           // 재능 : 기본 스탯+1 마다 기본 스탯이 비례해서 증가
        TalentAddAssignSkillLevel,                      // 재능 : 랜덤한 기본 스탯 +3 -> 랜덤한 스킬 레벨 +1 보상 수령
        SatiationIncreaseLifeByEat,                     // 포식 : 고기를 먹으면 생명력 회복
        SatiationIncreaseLife,                          // 포식 : 최대 생명력 증가
        SatiationIncreaseLifeRegeneration,              // 포식 : 생명력 재생 증가
        ExcavationIncreaseDamageForMagicMoreRelic,      // 발굴 : 마법 계열의 유산 갯수에 비례하여 신성 효과의 공격력 증가
        Shatter1,                                       // 원형 : 균열
        Shatter2,                                       // 원형 : 파편
        MerchantAddGoldMoveToStage,                     // 상인 : 금화 증가, 상점방으로 이동 시
        MerchantReduceUseGoldInCamp,                    // 상인 : 캠프방에서 사용비용 감소
        MerchantIncreaseDamageByGold,                   // 상인 : 금화에 비례하여 공격력 증가
        HemophiliaIncreaseDamageToBleedingEnemies,      // 혈우 : 출혈 상태이상 된 적에게 피해량 증가
        HemophiliaIncreaseBleedingDamage,               // 혈우 : 출혈 지속 피해량 증가
        /// <summary>
        /// Levelled entries use one member per level; MagicalFusion1 to 3 are 329 to 331.
        /// </summary>
        MagicalFusion1,                                 // 마법의 융합 1
        MagicalFusion2,                                 // 마법의 융합 2
        MagicalFusion3,                                 // 마법의 융합 3
        /// <summary>
        /// TargetFury is 332, and Fury1 to Fury3 follow as 333 to 335.
        /// </summary>
        TargetFury,                                     // 배우 맹노
        Fury1,                                          // 배우 맹노
        Fury2,                                          // 배우 맹노
        Fury3,                                          // 배우 맹노
        Surveillance1,                                  // 정찰 1
        Surveillance2,                                  // 정찰 2
        Surveillance3,                                  // 정찰 3
        Aggression1,                                    // 공격성 1
        Aggression2,                                    // 공격성 2
        Aggression3,                                    // 공격성 3
        HotBlood1,                                      // 흥분 1
        HotBlood2,                                      // 흥분 2
        HotBlood3,                                      // 흥분 3
        MagicRampage1,                                  // 마법 폭주 1
        MagicRampage2,                                  // 마법 폭주 2
        /// <summary>
        /// 347 is the last implicit value. The next member jumps to 20001, so additions here stay
        /// well below that block.
        /// </summary>
        MagicRampage3,                                  // 마법 폭주 3


        /// <summary>
        /// From here every value is written out, 20001 to 20020, so edits above never move these
        /// numbers.
        /// </summary>
        FirmVow = 20001,                   // 맹세
        HighPaladinArmor = 20002,           // 성기사의 갑주
        CelestialArmor = 20003,           // 하늘에 양날개 갑주
        RuansWill = 20004,           // 루앙의 의지
        RedDragonScaleArmor = 20005,           // 홍룡갑주
        PowerfulPassions = 20006,           // 강력한 열정
        PendantOfVitalBliss = 20007,           // 생명의 희열 펜던트
        MonaxensHelmet = 20008,           // 모나그센 사령관의 투구
        CamarasBeliefs = 20009,           // 카마라의 신념
        ClarasHood = 20010,           // 클라라의 두건


        // * 장비 무기
        DancingFlame = 20011,                   // 춤추는 화염
        /// <summary>
        /// DancingFlame (20011) continues straight on from ClarasHood (20010) across the section
        /// comment.
        /// </summary>
        FrostBarbedBlade = 20012,           // 서리 가시 검
        VolcanicSword = 20013,           // 화산격메
        LightningOfSteel = 20014,           // 강철의 번개
        MeteoTracker = 20015,           // 별똥 추적기

        LightningSeparatorProjectileCount = 20016,     // 번개 분리 투사체 개수
        PreludeToBleeding = 20017,                      // 출혈의 시작
        Roarblade = 20018,                      // 로어블레이드
      
        /// <summary>
        /// One item has two members, one per effect: ThornsOfAgony_Rampage 20019 and
        /// ThornsOfAgony_Stun 20020.
        /// </summary>
        ThornsOfAgony_Rampage = 20019,                  // 신체유기 : 공격력 증가  
        ThornsOfAgony_Stun = 20020,                     // 신체유기 : 기절
    }
}
