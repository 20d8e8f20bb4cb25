/*
 * Defines one identifier per hit mark as a flat enum whose values come only from declaration
 * order, starting at None = 0 and ending at WeaponAttack_Magic = 364, so it holds 365 values.
 * Members are grouped in runs that share a name prefix, and numbered names like Attack1 or Attack2
 * say nothing about the underlying value. Inserting or removing a member anywhere shifts the value
 * of every member after it, so an integer already stored for a later member would then name a
 * different one.
 */
namespace ObmeRix
{
    public enum HitmarkNames
    {
        /// <summary>
        /// None is 0, so a zero-initialized field or default(HitmarkNames) holds None rather than a
        /// real mark; Execution, the first real member, is 1.
        /// </summary>
        None,

        /// <summary>
        /// 처형 히트마크
        /// </summary>
        Execution,

        /// <summary>
        /// Burning, Jolted, Bleeding and Poisoning take 2 to 5, and DamageMyself follows at 6.
        /// </summary>
        Burning,
        Jolted,
        Bleeding,
        Poisoning,
        /// <summary>
        /// 자해 히트마크
        /// </summary>
        DamageMyself,

        //< 마법 무기
        MagicalWeaponAttack1,
        /// <summary>
        /// The numbered members of a run sit next to each other: MagicalWeaponAttack1 is 7, so this
        /// one is 8, the third is 9 and the _Air one is 10. Stepping from the first member by an
        /// offset only lands on the right member while this adjacency holds.
        /// </summary>
        MagicalWeaponAttack2,
        MagicalWeaponAttack3,
        MagicalWeaponAttack_Air,
        Shedding,
        ManaCharging,
        ManaChargingOfDeath,

        //< 불꽃 검
        SwordOfFire1,
        SwordOfFire2,
        SwordOfFire3,
        SwordOfFire_Air,
        /// <summary>
        /// SwordOfFire (18) is its own member, separate from SwordOfFire1 to SwordOfFire3 (14 to
        /// 16) and SwordOfFire_Air (17), and ManaSwordOfFire follows at 19.
        /// </summary>
        SwordOfFire,
        ManaSwordOfFire,

        //< 서리 검
        SwordOfFrost1,
        SwordOfFrost2,
        SwordOfFrost3,
		SwordOfFrost_Air,

        //< 번개 검
        SwordOfLightning1,
        SwordOfLightning2,
        SwordOfLightning3,
        SwordOfLightning_Air,
        /// <summary>
        /// SwordOfLightningWithStalks (28) closes the three sword runs; each run starts with three
        /// numbered members and an _Air member, so the frost run spans 20 to 23 and the lightning
        /// run 24 to 28.
        /// </summary>
        SwordOfLightningWithStalks,

        ChillOfMana,

        //< 불꽃 구체
        OrbOfFire,
        BurningOrbOfFire,
        LeapSlash,
        FireballLeapSlash,

        //< 얼음 화살
        FrostArrow,

        /// <summary>
        /// FrostSlash1 to FrostSlash3 take 35 to 37, right after FrostArrow at 34, with
        /// ExpandingFrostSlash at 38.
        /// </summary>
        FrostSlash1,
        FrostSlash2,
        FrostSlash3,
        ExpandingFrostSlash,

        LightningFrenzy,
        LightningFrenzyWithThunder,
        LightningRush,
        LightningRushInThunder,

        //< 불꽃 강화
        FireAmplification,
        FireAmplificationOfMana,

        //< 서리 강화
        ColdAmplification,

        //< 번개 강화
        LightningAmplification,
        LightningAmplificationOfStalks,

        //< 재생 마력 막 
        RegeneratingMagicShield,

        //< 불꽃 비
        RainOfFire,
        ExplodingRainOfFire,

        SwirlSlash,
        LinkingSwirlSlash,
        SwirlSlashwithFireball,

        GlacialCutting,
        FlutteringGlacialCutting,
        GlacialSplitting,
        /// <summary>
        /// The wave members take 57 to 59, between GlacialSplitting at 56 and LightningSphere1 at
        /// 60.
        /// </summary>
        GlacialSplittingWave1,
        GlacialSplittingWave2,
        GlacialSplittingWave3,
        LightningSphere1,
        LightningSphere2,
        LightningSphereWithStalks,
        LightningSphereWithThunder,
        LightningStrike,
        SurroundingLightningStrike,
        RipplingLightningStrike,
        LightningStorm,
        LightningStormWithThunder,

        Blizzard,
        EvocationalBlizzard,
        DestructiveBlizzard,
        BlizzardOfEfficiency,

        Firestorm,
        MultiplyingFirestorm,

        //< 강타
        WeaponAttack1,
        /// <summary>
        /// WeaponAttack1 is 75, this one is 76, and Dash ends the run at 79; the WeaponAttack_Slash
        /// to WeaponAttack_Magic members near the end of the enum are distinct values, 361 to 364.
        /// </summary>
        WeaponAttack2,
        WeaponAttack3,
        WeaponAttack_Air,
        Dash,

        //< 광분
        UnrelentingFury,

        //< 폭발 광분
        SurgingBerserk,

        //< 광란 일섬
        FrenzyStrike,
        FrenzyStrike_Air,

        //< 세도
        RipOff1,
        RipOff2,
        RipOff_Air,
        /// <summary>
        /// RipOff_Bleeding (87) and SpinRendBleeding (100) live inside their own runs, so they are
        /// not adjacent to Bleeding (4), and a range test around Bleeding does not reach them.
        /// </summary>
        RipOff_Bleeding,

        //< 타격
        HardBlow,
        HardBlow_Air,

        //< 무자비한 광분
        MercilessBerserk,

        //<굶주림
        EndlessHunger,

        //< 광란 연속기
        FranticChain,
        RechargingFranticChain,

        //< 피의 도끼
        BloodAxe,
        VampiricBloodAxe,
        BerserkBloodAxe1,
        BerserkBloodAxe2,

        //< 휘몰아치기
        SpinRend1,
        SpinRend2,
        SpinRendBleeding,
        BerserkSpinRend,

        //< 광란 파도
        MadnessWave,

        //< 혈액 순환
        BloodCirculation,

        //< 피 아머
        VampiricBloodArmor,

        //< 핏빛 광분
        BloodyBerserk,

        //< 피의 단도
        BloodSaw,
        AssaultThrust,
        AssaultThrustFollowUp1,
        AssaultThrustFollowUp2,

        //< 억압의 폭주
        RushOfOppression,

        /// <summary>
        /// RushOfOppression2 is 111, one above RushOfOppression at 110; the comment after it
        /// belongs to QuakingShockwave (112).
        /// </summary>
        RushOfOppression2,
        //< 요동치는 충격파
        QuakingShockwave,

        //< 광란의 회오리
        FranticWirlwind,

        //< 잔인한 일격
        CruelStrike,

        //< 파열탈주
        RuptureDip1,
        RuptureDip2,
        ExplosiveRuptureDip,

        //< 참수
        Beheading,

        //< 핏빛 참수
        BloodBeheading,

        //< 피고리
        BloodRing,

        //< 치유의 피고리
        HealingBloodRing,

        //< 처형 칼날
        BladeOfExecution,

        //< 인나
        InnaAttack,

        /// <summary>
        /// The three collision members take 124 to 126, between InnaAttack (123) and
        /// SkeletonWarriorAttack (127).
        /// </summary>
        WeakCollisionWithMonster,
        NormalCollisionWithMonster,
        StrongcollisionWithMonster,

        /// <summary>
        /// From here to RahmanLightningShockWave (284) the members form runs that share a name
        /// prefix, with no group comments between them.
        /// </summary>
        SkeletonWarriorAttack,
        SkeletonSpearmanAttack,
        SkeletonArcherFire,

        WolfAttack,
        WolfDashAttack,

        VineHarvesterAttack,
        VineElderFire,
        VineJavelinFire1,
        VineJavelinFire2,
        VineHalberdAttack1,
        VineHalberdAttack2,
        VineAssassinAttack,

        FallenKnightAttack1,
        FallenKnightAttack2,

        ScourgeAttack,
        ScourgeDashAttack,

        DragonClawStalkerAttack,
        DragonClawStalkerSkill,
        DragonClawStalkerLifeStealToTarget,
        DragonClawStalkerLifeStealToMe,

        CrimsonLeechesAttack,
        CrimsonLeechesDash,
        CrimsonLeechesDashEnd,

        LeechGhoulAttack,

        LunaticGhoulAttack,

        HornedImpAttack,

        PainSorcererAttack,

        AgonizingExecutionerAttack1,
        AgonizingExecutionerAttack2,

        PenitentPagan1,
        PenitentPagan2,
        PenitentPagan3,

        WanderingWraithAttack,
        WanderingWraithAttack2,
        WanderingWraithBleeding,
        ConvictWraithAttack,
        ConvictWraithSkill,

        GraveRobberAttack,

        GraveSummglerFire,

        StrayExecutionerAttack,

        CrackedBellWightAttack,
        CrackedBellWightSkill,

        BrazierLichFire,

        ThunderBatAttack,

        ExecutionerDoubleAttack1,
        ExecutionerDoubleAttack2,
        ExecutionerSkill,

        RavenWraithAttack,

        DarkSorcererAttack,

        FollowerDashAttack,

        RockTrollAttack,

        BloodWraithAttack1,
        BloodWraithAttack2,

        NightsExecutionerAttack1,
        NightsExecutionerAttack2,

        PlateauSkeletonWarriorAttack1,
        PlateauSkeletonWarriorAttack2,

        PlateauSkeletonSpearmanAttack,

        PlateauSkeletonArcherAttack,

        SlaughterZombieAttack1,
        SlaughterZombieAttack2,

        PoisonJarOldWomanAttack,
        PoisonJarOldWoman_Burning,

        UndertakerWightAttack,
        UndertakerWightFire,

        /// <summary>
        /// The ten Desert members occupy 192 to 201.
        /// </summary>
        DesertShieldManAttack,
        DesertShieldManSkill,
        DesertEvilAttack,
        DesertAssassinAttack,
        DesertAssassinSkill,
        DesertAssassinPoison,
        DesertGhostAttack,
        DesertSnakeAttack,
        DesertSnakeSuicide,
        DesertSnakePoison,

        MariamMinionAttack,
        MariamMaidenAttack,
        MariamFireWizardAttack,
        MariamFireWizardDashAttack,
        MariamFireWizardFlameBall,

        LongmoreAttack1,
        LongmoreAttack2,
        LongmoreAttack3,
        LongmoreAttack4,

        TormentorAttack1,
        TormentorAttack2,
        TormentorAttack2_2,
        TormentorAttack3,
        TormentorAttack4,

        BuchaluSlam1,
        BuchaluSlam2,
        BuchaluSwing1,
        BuchaluSwing2,
        BuchaluSmash,
        BuchaluShockWave,
        BuchaluWave,

        /// <summary>
        /// VargasAttack1_1 (223) and VargasAttack1_2 (224) split one numbered name with an
        /// underscore suffix while staying adjacent, and the run ends at VargasAttack6 (230).
        /// </summary>
        VargasAttack1_1,
        VargasAttack1_2,
        VargasAttack2_1,
        VargasAttack2_2,
        VargasAttack3,
        VargasAttack4,
        VargasAttack5,
        VargasAttack6,

        VandeviusQuickslash,
        VandeviusDashSlash,
        VandeviusDashSlashEnd,
        VandeviusSwordProjectile,
        VandeviusLeapingSlash,

        /// <summary>
        /// The Vandevius2 members (236 to 246) are a run separate from the Vandevius members (231
        /// to 235); the digit is part of the name only.
        /// </summary>
        Vandevius2Smash,
        Vandevius2SpearCreation_1,
        Vandevius2SpearCreation_2,
        Vandevius2SpearCreation_3,
        Vandevius2SummonSkeleton,
        Vandevius2Javelin,
        Vandevius2JavelinEnd,
        Vandevius2LeapingStab,
        Vandevius2LeapingStabEnd,
        Vandevius2LeapingStabAnother,
        Vandevius2SwingingSpear,

        MorrDashAttack,
        MorrDashAttack2,
        MorrAttack2LightningShockWave,
        MorrAttack3Cresant,
        MorrAttack3CresantPhase2,
        MorrAttack4Cresant,
        MorrAttack4CresantPhase2,
        MorrAttack5LightningBall,
        MorrAttack5LightningLanding,
        /// <summary>
        /// The four MorrAttack6ChainLightningStalk members are 256 to 259.
        /// </summary>
        MorrAttack6ChainLightningStalk,
        MorrAttack6ChainLightningStalk1,
        MorrAttack6ChainLightningStalk2,
        MorrAttack6ChainLightningStalk3,

        Rilmozog_Attack1,
        Rilmozog_Attack2,
        Rilmozog_Attack3,
        Rilmozog_Attack4,
        Rilmozog_Attack5,
        Rilmozog_Attack6_1,
        Rilmozog_Attack6_2,
        Rilmozog_Attack6_3,
        Rilmozog_Attack7_1,
        Rilmozog_Attack7_2,
        Rilmozog_Attack8,

        /// <summary>
        /// Rilmozog2 names skip Attack3, Attack5 and Attack6, yet the values stay dense:
        /// Rilmozog2_Attack1 is 271 and Rilmozog2_Attack8 is 276.
        /// </summary>
        Rilmozog2_Attack1,
        Rilmozog2_Attack2,
        Rilmozog2_Attack4,
        Rilmozog2_Attack7,
        Rilmozog2_Attack7_2,
        Rilmozog2_Attack8,

        RahmanDashAttack1,
        RahmanDashAttack2,
        RahmanLightningSphere,
        RahmanLightningSpear,
        RahmanFloorImpact,
        RahmanLightningBoom,
        RahmanLightningSpike,
        RahmanLightningShockWave,

        //< 몬스터 전용: 불꽃
        Mon_FireBlast,
        /// <summary>
        /// The Mon_ members run from Mon_FireBlast at 285 to Mon_Bleed at 300.
        /// </summary>
        Mon_Burning,
        Mon_Fireball,

        //< 몬스터 전용: 서리
        Mon_ColdBlast,
        Mon_ColdRay,
        Mon_ColdAura,
        Mon_ColdAuraExplosion,

        //< 몬스터 전용: 번개
        Mon_Lightning,
        Mon_Nova,
        Mon_NovaRecovery,

        //< 몬스터 전용: 독
        Mon_ToxicAttacks,
        Mon_ToxicProjectile,
        Mon_ToxicProjectileArea,

        //< 몬스터 전용: 암흑
        Mon_DarkCurses,
        Mon_DarkMagicCircle,

        //< 몬스터 전용: 출혈
        Mon_Bleed,

        // + 옵션
        Option_PhysicalAttack,
        /// <summary>
        /// The Option_ members take 301 to 310, with Option_PhysicalAttack first and
        /// Option_ResourceRecovery last.
        /// </summary>
        Option_FireAttack,
        Option_ColdAttack,
        Option_LightningAttack,
        Option_PoisonAttack,
        Option_DarknessAttack,
        Option_HolyAttack,
        Option_BleedOverTimeAttack,
        Option_PoisonOverTimeAttack,
        Option_ResourceRecovery,

        // + 특별한 연고
        SereneOintment,

        // + 허망했던 소원의 펜던트
        ForlornHopesPendant,

        // + 붉은 가시 선인장
        CrimsonCactus,

        // + 차가운 화살촉
        ChillingArrowhead,

        // + 불타는 꽃
        IgnitedFlowers,

        // + 마법 가루통
        MagicalPowderKeg,

        // + 프로스트 골렘의 심장 
        HeartOfFrostGolem,

        // + 번뜩이는 번개 고리
        LightningHookChain,

        // + 숨겨진 칼날
        ConcealedBlade,

        // + 피의 다이아몬드
        BloodDiamond,

        // + 박쥐 조각상 
        BatStatue,

        // + 달의 복수
        MoonsRevenge,

        // + 트롤의 피
        TrollsBlood,

        // + 봉인된 악마의 상자
        SealedDevilChest,

        // + 원한의 조각
        FragmentOfResentment,

        //-------------------------------------------------
        // 장비
        // - 모루 기운
        ElementsMagicDamageToFireDamage,
        /// <summary>
        /// The members of each three-member run here (326 to 328, then 329 to 331) differ only in
        /// their element word and keep the same Fire, Cold, Lightning order.
        /// </summary>
        ElementsMagicDamageToColdDamage,
        ElementsMagicDamageToLightningDamage,
        // - 곱쳐진 삼지창
        ElementsThreeAttackToMagicFireDamage,
        ElementsThreeAttackToMagicColdDamage,
        ElementsThreeAttackToMagicLightningDamage,
        // - 샤먼의 조약돌 목걸이
        StrengthDamagedToHeal,
        // - 붉게 물든 야수코어
        BeastCoreSKillAttackToOrderDamage,
        //-------------------------------------------------

        // 친룡
        // - 구미호 친룡
        HemophiliaBleedingDamageToHeal,

        // - 뱀파이어 친룡
        ElixirOfVampire,

        // - 무한 반지
        InfiniteRing,

        // - 강력한 열정
        PowerfulPassions,

        // - 프로스트 가시검
        FrostBarbedBlade,
        /// <summary>
        /// FrostBarbedBlade2 is 339, directly after FrostBarbedBlade at 338.
        /// </summary>
        FrostBarbedBlade2,

        // - 화산 검
        VolcanicSword,

        // - 불사조 검
        PhoenixSword,

        // - 성난 머릿카락
        BladesOfFrost,

        // - 얼음늑대 이빨
        FrostWolfsTeeth,

        // - 우박 검
        Hailstorm,

        // - 얼어붙은 칼날
        FrozenBlade,

        // - 강철 번개검
        LightningOfSteel,

        // - 기운 검
        MeteoTracker1,
        /// <summary>
        /// MeteoTracker2 is 348, directly after MeteoTracker1 at 347.
        /// </summary>
        MeteoTracker2,

        // - 빙하 분쇄자
        GlacierCrusher,

        // - 뇌격기
        LightningSeparator,

        // - 상처의 전조증상
        PreludeToBleeding,

        // - 광분의 보도 검
        FrenzyDelugeSword,

        // - 무자비한 칼질
        Bloodlust,

        // - 고통의 역류
        ThornsOfAgony,

        /// <summary>
        /// Edge (355) through WeaponAttack_Magic (364) have no group comment; Ground here is
        /// HitmarkNames.Ground, a different type and value from GameTags.Ground, which is 5.
        /// </summary>
        Edge,
        Ground,
        Wall,
        FrostBullet,
        FrostBulletExplosion,
        FrostSlashBullet,
        WeaponAttack_Slash,
        WeaponAttack_Pierce,
        WeaponAttack_Blunt,
        /// <summary>
        /// WeaponAttack_Magic is last at 364, so appending new members after it keeps every
        /// existing value unchanged.
        /// </summary>
        WeaponAttack_Magic,
    }
}
