/*
 * Gathers the skill identifiers into one flat enum: player skills and their variants, monster
 * abilities, relic effects, synergy effects, magician effects and equipment effects. Only None and
 * SwordOfSlow carry explicit values, and every later member takes the previous value plus one
 * across all regions. Regions, blank lines and grouping comments only organise the source and
 * change no value. Unity stores enum fields by their integer, so inserting or removing a member
 * anywhere but the end shifts the meaning of every saved value after it.
 */
namespace ObmeRix
{
    /// <summary>
    /// The underlying type is the default int, so the several hundred members fit with room to
    /// spare.
    /// </summary>
    public enum SkillNames
    {
        None = 0,

        /// <summary>
        /// SwordOfSlow = 1 only restates the implicit value after None = 0; the chain below follows
        /// from it, so SwordOfVulnerability is 2 and SwordOfPoisoned is 13.
        /// </summary>
        SwordOfSlow = 1,
        SwordOfVulnerability,
        SwordOfWeakness,
        SwordOfDaze,
        SwordOfStun,
        SwordOfParalyzing, // 마비/둔화
        SwordOfBleeding,
        SwordOfBurning,
        SwordOfChilled,
        SwordOfFreeze,
        SwordOfElectric,
        SwordOfElectricShock,
        SwordOfPoisoned,

        /// <summary>
        /// MagicalWeaponAttack lands at 14, right after the thirteen sword effects; inserting
        /// another sword effect above would move it and every member below by one.
        /// </summary>
        MagicalWeaponAttack,

        /// <summary>
        /// The mana block runs from Shedding at 15 through ManaAcceleration at 19.
        /// </summary>
        Shedding,
        ManaCharging,
        ManaChargingOfDeath,
        Manaization,
        ManaAcceleration,

        /// <summary>
        /// Many skills from here come as a base name followed by three variants, each taking the
        /// next number: SwordOfFire 20, ManaSwordOfFire 21, CriticalSwordOfFire 22,
        /// DestructiveSwordOfFire 23.
        /// </summary>
        SwordOfFire,
        ManaSwordOfFire,
        CriticalSwordOfFire,
        DestructiveSwordOfFire,

        SwordOfFrost,
        DestructiveSwordOfFrost,
        WoundingSwordOfFrost,
        SlowingSwordOfFrost,

        SwordOfLightning,
        DazedSwordOfLightning,
        WoundingSwordOfLightning,
        SwordOfLightningWithStalks,

        /// <summary>
        /// Singles and pairs such as EnhancedChill at 32 and ChillOfMana at 33 sit between the
        /// groups of four and still use one number each, so group boundaries do not fall on
        /// multiples of four.
        /// </summary>
        EnhancedChill,

        ChillOfMana,

        EndlessFire,
        ChargingManaOfFire,

        DestructiveLinkOfLightning,
        QuickLinkOfLightning,

        OrbOfFire,
        BurningOrbOfFire,
        DestructiveOrbOfFire,
        WoundingOrbOfFire,

        LeapSlash,
        LeapSlashOfMana,
        FireballLeapSlash,
        RapidLeapSlash,

        FrostArrow,
        ChargingFrostArrow,
        DestructiveFrostArrow,
        DazedFrostArrow,

        FrostSlash,
        DestructiveFrostSlash,
        CriticalFrostSlash,
        ExpandingFrostSlash,

        LightningFrenzy,
        RagingLightningFrenzy,
        DestructiveLightningFrenzy,
        PouringLightningFrenzy,

        LightningRush,
        LightningRushInThunder,
        DefensiveLightningRush,
        CriticalLightningRush,

        /// <summary>
        /// EliteHunting works out to 62, counting one up from MagicalWeaponAttack at 14 through the
        /// mana block, nine four-member groups, two singles and two pairs.
        /// </summary>
        EliteHunting,

        EnhancedHealing,

        FireAmplification,
        FireAmplificationOfMana,

        ColdAmplification,
        ColdAmplificationOfChiled,

        LightningAmplification,
        LightningAmplificationOfStalks,

        /// <summary>
        /// MagicShield and its three variants take 70 through 73; code that checks for the whole
        /// family has to list each member, since nothing in the enum groups them.
        /// </summary>
        MagicShield,
        RegeneratingMagicShield,
        EfficientMagicShield,
        PersistentMagicShield,

        FireEnsnaring,

        BurningSoul,

        CryoFreeze,

        SevereEvocation,

        ChargeAmplification,
        ChargeAbsorption,

        RainOfFire,
        WoundingRainOfFire,
        PouringRainOfFire,
        ExplodingRainOfFire,

        SwirlSlash,
        ParalyzingSwirlSlash,
        LinkingSwirlSlash,
        SwirlSlashwithFireball,

        GlacialCutting,
        ParalyzingGlacialCutting,
        FlutteringGlacialCutting,
        RapidGlacialCutting,

        GlacialSplitting,
        PreciseGlacialSplitting,
        GlacialSplittingWithWaves,
        GlacialSplittingWithFreeze,

        LightningSphere,
        LightningSphereWithStalks,
        LightningSphereWithThunder,
        PersistentLightningSphere,

        LightningStrike,
        DazedLightningStrike,
        SurroundingLightningStrike,
        RipplingLightningStrike,

        LightningStorm,
        RagingLightningStorm,
        CriticalLightningStorm,
        OverchargeLightningStorm,

        Blizzard,
        EvocationalBlizzard,
        DestructiveBlizzard,
        BlizzardOfEfficiency,

        Firestorm,
        WoundingFirestorm,
        MultiplyingFirestorm,
        DestructiveFirestorm,

        Rampage,

        /// <summary>
        /// WeaponAttack is a separate member from MagicalWeaponAttack at 14, not a variant of it,
        /// and the two sit far apart in the numbering.
        /// </summary>
        WeaponAttack,

        /// <summary>
        /// SkillNames.Dash is 118, while SkillCategories.Dash is 7 and SkillTags.Dash is 9; these
        /// are unrelated enums, so comparing them needs a cast and their integers never match.
        /// </summary>
        Dash,

        /// <summary>
        /// From here the list continues with the same base-plus-variants pattern, numbered straight
        /// on from Dash.
        /// </summary>
        RisingFury,
        UnrelentingFury,
        ForwardStance,
        SurgingBerserk,

        FrenzyStrike,
        RampageFrenzyStrike,
        CriticalFrenzyStrike,
        SwiftFrenzyStrike,

        RipOff,
        CriticalRipOff,
        DebilitatingRipOff,
        OverflowRipOff,

        HardBlow,
        DestructiveHardBlow,
        CriticalHardBlow,
        RampageHardBlow,

        MercilessBerserk,
        RagesCraving,
        BeastsInstinct,
        EndlessHunger,

        CriticalWeakPointExposure,

        ExcessiveBleeding,

        DuelStance,
        RuinouslyFervent,

        FranticChain,
        RechargingFranticChain,
        MercilessFranticChain,
        EnhancedFranticChain,

        BloodAxe,
        VampiricBloodAxe,
        DestructiveBloodAxe,
        BerserkBloodAxe,

        SpinRend,
        PulverizingSpinRend,
        BerserkSpinRend,
        CriticalSpinRend,

        MadnessWave,
        DestructiveMadnessWave,
        UnrelentingMadnessWave,
        SwiftMadnessWave,

        RampageRoar,
        BerserkRoar,

        BloodCirculation,
        BloodHarvesting,
        Dislocation,
        Heartless,

        Roar,
        UnrelentingRoar,
        BeastsRoar,
        SwiftRoar,

        BloodArmor,
        RampageBloodArmor,
        VampiricBloodArmor,
        CondensedBloodArmor,

        BloodyBerserk,
        ThickeningBloodyBerserk,
        BurningBloodyBerserk,
        DestructiveBloodyBerserk,

        ReleasingBloodEnergy,

        SavageBeast,

        BloodSaw,

        BloodBlessin,

        Mutilate,

        Leech,

        BerserkIntoxication,

        UnstoppableForce,

        AssaultThrust,
        AssaultThrustFollowUp,
        RampageAssaultThrust,
        ImmortalAssaultThrust,

        RushOfOppression,
        QuakingShockwave,
        RushingRushOfOppression,
        RagefulRushOfOppression,

        CruelStrike,
        SwiftCruelStrike,
        RuthlessCruelStrike,
        WrathfulCruelStrike,

        FranticWirlwind,
        EnhancedFranticWirlwind,
        CriticalFranticWirlwind,
        RapidFranticWirlwind,

        RuptureDip,
        ExplosiveRuptureDip,
        ChaoticRuptureDip,
        LethalRuptureDip,

        Beheading,
        BloodBeheading,
        EndlessBeheading,
        FatalBeheading,

        BloodRing,
        HealingBloodRing,
        FrenziedBloodRing,
        BurstingBloodRing,

        BladeOfExecution,
        HarvestingBladeOfExecution,
        BloodtideBladeOfExecution,
        RippingBladeOfExecution,


        // Monster
        Mon_Concussion,
        /// <summary>
        /// The Mon_ prefix is only part of each identifier; monster abilities share the same
        /// counter as player skills, so Mon_Concussion directly follows RippingBladeOfExecution.
        /// </summary>
        Mon_FireBlast,
        Mon_Fireball,
        Mon_ColdBlast,
        Mon_ColdRay,
        Mon_ColdAura,
        Mon_Lightning,
        Mon_Nova,

        Mon_ToxicAttacks,
        Mon_ToxicProjectile,
        Mon_DarkCurses,
        Mon_DarkMagicCircle,

        Mon_Bleed,

        Mon_IncreasedDefense,
        Mon_IncreasedLife,
        Mon_IncreasedMovementSpeed,

        Mon_FireResistance,
        Mon_ColdResistance,
        Mon_LightningResistance,
        Mon_PoisonResistance,
        Mon_DarknessResistance,

    // Relic Skill

    #region Relic: Ordinary

    UpliftingFlower,
        /// <summary>
        /// The region directive above is a preprocessor marker only; relic members keep counting on
        /// from the monster entries, and the uneven indentation of UpliftingFlower has no effect.
        /// </summary>
        LeafOfLife,
        RechargeSeed,

        CloakOfLife,

        LionScapular,
        GuardiansPatience,

        DragonPauldron,
        KeyOfLife,

        LightScreen,
        GuardiansCrown,

        FistOfJustice,

        GauntletsOfLight,
        BlueHeart,

        StoneOfLight,
        SealOfTheGuardian,

        FloatingBrooch,
        ChargeVambraces,

        BoneSpear,

        TranscendentStone,

        ShamansBell,

        BlacksmithsPipe,

        EnchantedGoblet,

        VambracesofRiposte,
        ElixirOfVampire,

        DwarfKingsWhetstone,
        WyvernsWingLeather,
        DragonsFang,
        SereneOintment,
        PlagueBrazier,
        HuntersFeather,
        ForlornHopesPendant,
        CrescentSickle,
        CrimsonCactus,
        SteelSawblade,
        ScorpionsTailVenom,
        SilentFurnace,
        GooseStatue,
        MarkOfCaravan,
        CatlikeStride,
        MarkOfRegret,
        ChillingArrowhead,
        FrozenGothic,
        MysteriousCoins,
        MeltingHeart,
        InsigniaOfDespair,
        IgnitedFlowers,
        HeatedStone,
        FrozenRose,
        MagicalPowderKeg,
        AzureFlameCandle,
        LanguishingDeath,
        HeartOfFrostGolem,
        BlizzardCollectorsOrb,
        DragonsElixir,
        BlessingOfTheMoon,
        IceDragonsScales,
        StatueOfWrath,
        MarkOfJudgment,
        LightningHookChain,
        SilverCross,
        PandemicJoy,
        SnakeheadOrnament,
        DiseasedHerb,
        OathOfPride,
        WarriorsHorn,
        DragonsCondensedBlood,
        DoctrineOfFreedom,
        SoulWaterskin,
        CenserOfStrength,
        CenserOfAgility,
        CenserOfIntelligence,
        InsigniaOfBlessing,
        RosaryOfBlessing,
        QuiverOfBlessing,
        FrozenMoss,
        HolyLightningRod,
        EyesOfGreed,
        EndlessGlass,
        GoldenTooth,
        CloakOfWolf,
        BrokenShackles,
        BloodStainedWolfLeather,
        PotOfGreed,
        BonethoothOrnament,
        WarriorsDrum,
        CorrodedAxeBlade,
        MercilessDestroyer,
        NorthernRedHerb,
        ConcealedBlade,
        BabyLeech,
        BloodDiamond,
        BatStatue,
        LegendaryCrusher,
        HeatedAnvil,
        CraftsmansGrindstone,
        CursedEatingKey,
        DwarfsVersatileKey,
        RelicDetector,
        ContractsInCaravan,
        WhiteMask,

    #endregion


    #region Relic: Rare

    FruitOfGrowth,

        MoonsRevenge,

        ProtectionOfArchmage,

        TrollsBlood,

        SealedDevilChest,
        OriginOfPlague,

        WillpowerOfForlornHope,

        DrakansHunterKnife,

        TheLastOfSoulLiberators,

        SpiritualGuide,

        AsceticismOfEternity,

        TranscendentalFlute,

        BlessingOfValor,
        BlessingOfTheSniper,
        BlessingOfWisdom,
        BlessingOfDiligence,

        PendantOfDesire,

        TheIvyOfGreed,

        WolfsTornJaw,
        ScorchedClaw,

        FragmentOfResentment,

        EntwinedHatred,

        /// <summary>
        /// AbandonedWoodenShield1 and AbandonedWoodenShield2 are two separate members with
        /// consecutive values, not one member with a level, and code must handle each.
        /// </summary>
        AbandonedWoodenShield1,
        AbandonedWoodenShield2,

        BlueClover,

        /// <summary>
        /// Pairs sharing a prefix, such as the two TestOfFaith members here and the two
        /// ArtOfNegotiation members below, are distinct values that a switch must cover separately.
        /// </summary>
        TestOfFaithIncreaseHighestBaseStat,
        TestOfFaithAddSkillPointByDestroyLegendaryRelic,

        RainbowPendant,

        CainsPendulum,

        MarkOfGreatMerchant,
        GoldenCamelStatue,

        ArtOfNegotiationHighestBaseStat,
        ArtOfNegotiationIncreaseDamageForBuyCount,

        StemOfRecovery,

    #endregion


    #region Relic: Legendary

    SwiftKukri,

        SoulRing,

        Sedative,

        FrozenShackles,

        SanctuaryOfTheSoul,

        PredatorsBone,
        PredatorsSpinalCord,
        SealOfTheBlackWolf,
        WolfsHeadOrnament,

        ShadowEatingRelics,

        GiantSackOfMoney,

        BlessedRelicBox,

        BlackWolfArmor,

        BloodEatingFlower,

        EndlessWillpower,

        ExecutionersBeheadingBlade,

        /// <summary>
        /// MagicExplorer1 and MagicExplorer2 follow the same rule: the trailing digit makes a new
        /// member with the next value.
        /// </summary>
        MagicExplorer1,
        MagicExplorer2,

        ArchmagesWatch,

    #endregion


    #region Synergy

    /// <summary>
    /// Synergy members carry prefixes matching RelicSynergyNames entries such as Vulnerability or
    /// Luck, but the two enums number independently: RelicSynergyNames.Vulnerability is 1 while
    /// this member sits hundreds higher, so an integer cast between them does not map one onto the
    /// other.
    /// </summary>
    VulnerabilityBaseSkillToVulnerable,
        VulnerabilityDamageAmplification,
        VulnerabilityEnhance,

        RapidityReducePowerSkill,
        RapidityReduceUltimateSkill,

        AssassinationIncreaseCoreSkillCriticalRate,
        AssassinationIncreaseCriticalDamage,

        ElementsIncreaseMagicAttackRate,
        ElementsMagicDamageToOrderDamage,
        ElementsThreeAttackToMagicDamage,

        BalanceIncreseSpeed,
        BalanceIncreaseDashToSkillDamageAmplification,
        BalanceUseCoreSkillToReduceCoreSkillCost,

        SkillDashIncreaseSpeed,
        SkillDashReduceCooldown,
        SkillDashReduceCooldownUsingSkill,

        StrengthBaseAttackToIncreaseArmorRate,
        StrengthDamagedToHeal,
        StrengthCrwodControlToProtect,

        /// <summary>
        /// Synergy_Luck1 to Synergy_Luck3 are three ordinary members; the underscore and digit
        /// carry no meaning to the compiler.
        /// </summary>
        Synergy_Luck1,
        Synergy_Luck2,
        Synergy_Luck3,

        WinterDamageAmplificationToChilled,
        WinterReduceChilledMaxStackAndBossVulnerable,
        WinterAddChilledToIncreaseMagicAttackRate,

        MomentumAttackMonsterToRendomStateEffect,
        MomentumIncreaseCriticalRateAndDamage,
        MomentumIncreaseDamageAmplificationToStateEnemies,

        HolyOilBurningAmplification,
        HolyOilBurningAmplificationByHalfLife,

        PunishmentJoltedToCriticalDamage,
        PunishmentJoltedCreateAdditional,
        ThunderboltOfPunishment,

        PlagueIncreaseDuration,
        PlagueIncreaseDotDamge,
        PlagueReduceInterval,

        ForlornHopeIncreaseAttackSpeedRate,
        ForlornHopeIncreaseSkillDamageAmplification,

        LiberationIncreasePowerSkillDamageByResource,
        LiberationIncreaseCriticalByResource,
        LiberationPowerSkillOnHitReduceCooldown,

        BeastBaseSkillAttackToIncreaseHitDamageEnemies,
        BeastCoreSKillAttackToOrderDamage,
        BeastIncreasePhysicalAttackRate,

        TalentIncreaseBaseStatByLevelup,
        TalentIncreaseBaseStatRateByMoreStat,
        TalentAddAssignSkillLevel,

        SatiationIncreaseLifeByEat,
        SatiationIncreaseLife,
        SatiationIncreaseLifeRegeneration,

        ExcavationAddRelic,
        ExcavationIncreaseDamageForMagicMoreRelic,

        /// <summary>
        /// Shatter has only two members here, while most synergies above have three, so code that
        /// assumes a fixed count per synergy would misread these.
        /// </summary>
        Shatter1,
        Shatter2,

        MerchantAddGoldMoveToStage,
        MerchantReduceUseGoldInCamp,
        MerchantIncreaseDamageByGold,

        HemophiliaIncreaseDamageToBleedingEnemies,
        HemophiliaIncreaseBleedingDamage,
        HemophiliaBleedingDamageToHeal,
    #endregion


    //Magician
    #region

    MagicalFusion1,
        /// <summary>
        /// The untitled region holds three numbered members for each magician synergy listed in
        /// RelicSynergyNames, MagicalFusion through MagicRampage, eighteen values in all, in the
        /// same order as that list.
        /// </summary>
        MagicalFusion2,
        MagicalFusion3,

        Fury1,
        Fury2,
        Fury3,

        Surveillance1,
        Surveillance2,
        Surveillance3,

        Aggression1,
        Aggression2,
        Aggression3,

        HotBlood1,
        HotBlood2,
        HotBlood3,

        MagicRampage1,
        MagicRampage2,
        MagicRampage3,
    #endregion


    #region Equipment

    // Armor: Head
    MonaxensHelmet,
        /// <summary>
        /// Equipment members follow MagicRampage3 without a gap; the Armor, Ring and Pendant
        /// comments and the nested weapon regions group lines but never reset the numbering.
        /// </summary>
        CamarasBeliefs,
        ClarasHood,
        FirmVow,

        // Armor: Chest
        HighPaladinArmor,
        CelestialArmor,
        RuansWill,
        RedDragonScaleArmor,

        // Armor: Hand
        WarriorsSpikedGloves,
        HanksWill,
        SpiritLordsGloves,

        // Armor: Feet
        MorrsBattleBoots,
        VandeviusBoots,
        DragonkinPlateBoots,
        WandererWingedBoots,

        // Ring
        InfiniteRing,
        PowerfulPassions,
        RingOfMighty,
        RingOfRedSpirit,
        RuthlessCycling,
        DragonsWrath,
        CurseShackles,
        CrushersRing,

        // Pendant
        PendantOfVitalBliss,

        #region Wepon: Sword

        // Magic
        DancingFlame,

        // Mana
        FrostBarbedBlade,
        /// <summary>
        /// The sword weapon entries are split by the Magic, Mana, Elite and Exclusive comments, but
        /// all of them stay in one continuous run of values.
        /// </summary>
        VolcanicSword,
        PhoenixSword,

        // Elite
        BladesOfFrost,
        FrostWolfsTeeth,
        Hailstorm,
        AncientBroochOfFlame,
        FrozenBlade,
        LightningOfSteel,
        EnchantedShroudArmor,
        HighPyromancersSword,
        MeteoTracker,
        FrostLotus,
        GlacierCrusher,
        Stormbringer,
        LightningSeparator,
        WintersSeal,
        InfernoStormHerald,
        HeavensWrath,

        // Exclusive
        FrostWave,
        FrostBlade,
        FrostAxe,
        LightningSpike,
        CrashLightning,
        Meteor,

        // Bleeding
        PreludeToBleeding,

        #endregion


        #region Wepon: Brutal Slash

        // Magic
        FrenzyDelugeSword,

        // Elite
        ScorpionGreatsword,
        Bloodlust,
        BloodforgeAxe,
        BerserkStalker,
        Roarblade,

        // Exclusive
        Quakebringer,
        ThornsOfAgony,
        /// <summary>
        /// After Thrillblade only SoulDecapitator and ExecutionersAxe remain, with ExecutionersAxe
        /// the highest value in the enum; adding new members after it is the only edit that leaves
        /// every earlier value unchanged.
        /// </summary>
        Thrillblade,

        #endregion


        #region Wepon: Execution Edge

        // Magic
        SoulDecapitator,

        // Elite
        ExecutionersAxe,

    #endregion

    #endregion
    }
}
