/*
 * Declares the item vocabulary as plain enums: a broad kind, an equipment or refill subcategory, a
 * salvage filter, two ways of grouping item options, and one member per concrete item. No type
 * here carries logic, so each member's meaning lies in its name and integer value. ItemNames puts
 * every item into one integer space. Equipment is numbered from 1, and each later family restarts
 * at a fixed anchor such as 4000, 5100 or 8000, so a family can be told apart by its value range.
 * Marker members placed between families give range checks a bound to compare against.
 */
namespace ObmeRix {
    /// <summary>
    /// Members take implicit values in declaration order: None is 0, Equipment 1, Recipe 9, Relic
    /// 10, Prayers 11, Refill 12 and ETC 13. Inserting a member shifts the value of every member
    /// after it.
    /// </summary>
    public enum ItemTypes {
        None = 0,
        Equipment,
        Consumable,
        Rune,
        Essence,
        Soulgem,
        Potion,
        Elixir,
        Food,
        Recipe,

        Relic,
        Prayers,
        Refill,

        ETC,
    }

    /// <summary>
    /// Implicit values run OneHandedSword 1, TwoHandedSword 2, Knife 3 and OneHandedAxe 4, up to
    /// Amulet 14, then Refill 15, Essence 16, OneHandedWeapon 17 and TwoHandedWeapon 18. This order
    /// differs from the weapon blocks in ItemNames, where Knife's block comes sixth and Belt
    /// follows Boots. An ItemNames value therefore can't be turned into a subcategory by ordinal
    /// position.
    /// </summary>
    public enum ItemSubCategories {
        None = 0,

        OneHandedSword,
        TwoHandedSword,
        Knife,

        OneHandedAxe,
        TwoHandedAxe,
        Blunt,

        Talisman,

        Helmet,
        Armor,
        Belt,
        Gloves,
        Boots,

        Ring,
        Amulet,

        Refill,
        Essence,

        OneHandedWeapon,
        TwoHandedWeapon,
    }

    /// <summary>
    /// Normal through Legendary take 2 through 6, bracketed by AllJunk at 1 and AllItems at 7.
    /// Inserting a member anywhere before AllItems changes every later value.
    /// </summary>
    public enum ItemSalvageTypes {
        None = 0,

        AllJunk,
        Normal,
        Magic,
        Rare,
        Unique,
        Legendary,
        AllItems,
    }
    /// <summary>
    /// Values follow declaration order, from None at 0 to SkillDamage at 13.
    /// </summary>
    public enum ItemOptionAttributeTypes {
        None = 0,
        Main,
        RegularOffensive,
        RegularDefensive,
        ResourceGeneration,
        Miscellaneous,
        Movement,
        ElementalAttack,
        MajorAttack,
        AttackSpeed,
        CriticalChance,
        CriticalDamage,
        SkillEnhancement,
        SkillDamage,
    }

    /// <summary>
    /// Base through Unique take 1 to 4. Additional and Potential continue at 5 and 6, because the
    /// blank line between the groups sets no new value.
    /// </summary>
    public enum ItemOptionTypes {
        None = 0,
        Base,
        ByType,
        Sub,
        Unique,

        Additional,
        Potential,
    }

    /// <summary>
    /// Equipment fills fourteen blocks of ten from 1, so block n starts at 10n − 9: OneHandedSword1
    /// is 1, TwoHandedSword1 is 11, Amulet1 is 131 and Amulet10 is 140. Each later family restarts
    /// at an explicit anchor and counts up by one. C# accepts two members with the same value, so a
    /// block that grows past the next anchor shares values with that anchor's names instead of
    /// failing to compile.
    /// </summary>
    public enum ItemNames {
        None,

        // 한손검
        OneHandedSword1,
        /// <summary>
        /// OneHandedSword1 is 1 and OneHandedSword10 is 10. Adding or removing a name anywhere
        /// before East renumbers every later equipment name and East itself. Relic keeps 4000
        /// because its value is explicit.
        /// </summary>
        OneHandedSword2,
        OneHandedSword3,
        OneHandedSword4,
        OneHandedSword5,
        OneHandedSword6,
        OneHandedSword7,
        OneHandedSword8,
        OneHandedSword9,
        OneHandedSword10,

        // 양손검
        TwoHandedSword1,
        /// <summary>
        /// TwoHandedSword1 starts at 11. Each block holds exactly ten names, which keeps the
        /// trailing digit in step with the value: TwoHandedSword7 is 17.
        /// </summary>
        TwoHandedSword2,
        TwoHandedSword3,
        TwoHandedSword4,
        TwoHandedSword5,
        TwoHandedSword6,
        TwoHandedSword7,
        TwoHandedSword8,
        TwoHandedSword9,
        TwoHandedSword10,

        // 한손도끼 
        OneHandedAxe1,
        OneHandedAxe2,
        OneHandedAxe3,
        OneHandedAxe4,
        OneHandedAxe5,
        OneHandedAxe6,
        OneHandedAxe7,
        OneHandedAxe8,
        OneHandedAxe9,
        OneHandedAxe10,

        // 양손도끼
        TwoHandedAxe1,
        TwoHandedAxe2,
        TwoHandedAxe3,
        TwoHandedAxe4,
        TwoHandedAxe5,
        TwoHandedAxe6,
        TwoHandedAxe7,
        TwoHandedAxe8,
        TwoHandedAxe9,
        TwoHandedAxe10,

        // 둔기
        Blunt1,
        /// <summary>
        /// Blunt1 is 41, the start of the fifth block (4 × 10 + 1), and Knife1 follows at 51.
        /// </summary>
        Blunt2,
        Blunt3,
        Blunt4,
        Blunt5,
        Blunt6,
        Blunt7,
        Blunt8,
        Blunt9,
        Blunt10,

        // 단검
        Knife1,
        Knife2,
        Knife3,
        Knife4,
        Knife5,
        Knife6,
        Knife7,
        Knife8,
        Knife9,
        Knife10,

        // 부적
        Talisman1,
        Talisman2,
        Talisman3,
        Talisman4,
        Talisman5,
        Talisman6,
        Talisman7,
        Talisman8,
        Talisman9,
        Talisman10,

        // 투구
        Helmet1,
        Helmet2,
        Helmet3,
        Helmet4,
        Helmet5,
        Helmet6,
        Helmet7,
        Helmet8,
        Helmet9,
        Helmet10,

        // 갑옷
        Armor1,
        Armor2,
        Armor3,
        Armor4,
        Armor5,
        Armor6,
        Armor7,
        Armor8,
        Armor9,
        Armor10,

        // 장갑
        Gloves1,
        Gloves2,
        Gloves3,
        Gloves4,
        Gloves5,
        Gloves6,
        Gloves7,
        Gloves8,
        Gloves9,
        Gloves10,

        // 신발
        Boots1,
        Boots2,
        Boots3,
        Boots4,
        Boots5,
        Boots6,
        Boots7,
        Boots8,
        Boots9,
        Boots10,

        // 벨트
        Belt1,
        /// <summary>
        /// Belt1 is 111, since Belt comes after Gloves (91) and Boots (101) in this enum.
        /// </summary>
        Belt2,
        Belt3,
        Belt4,
        Belt5,
        Belt6,
        Belt7,
        Belt8,
        Belt9,
        Belt10,

        // 반지
        Ring1,
        Ring2,
        Ring3,
        Ring4,
        Ring5,
        Ring6,
        Ring7,
        Ring8,
        Ring9,
        Ring10,

        // 목걸이
        Amulet1,
        Amulet2,
        Amulet3,
        Amulet4,
        Amulet5,
        Amulet6,
        Amulet7,
        Amulet8,
        Amulet9,
        /// <summary>
        /// Amulet10 is 140, the last equipment value, and East follows at 141.
        /// </summary>
        Amulet10,

        // Bound read by ItemNameChecker: every name below it is equipment.
        East,

        // 전리품
        Relic = 4000,
        /// <summary>
        /// Relic restarts the count at 4000, so AsceticsVow is 4001. The blank lines between groups
        /// add no gaps, and PledgeOfStrength lands at 4020.
        /// </summary>
        AsceticsVow,
        DwarfKingsWhetstone,
        WyvernsWingLeather,
        ShadowBladeFragment,
        SpectorsHand,
        AmplifyingGrimoire,
        FerociousFlames,
        FrigidCrystals,
        PunishersLightningShards,
        ChaliceOfSilence,
        LuckyBracer,
        DragonsFang,
        SereneOintment,
        PlagueBrazier,
        HuntersFeather,
        ForlornHopesPendant,
        EssenceBead,
        SagesBook,
        MirrorOfSoulLiberation,

        PledgeOfStrength,
        PledgeOfAgility,
        PledgeOfIntelligence,
        FruitOfGrowth,
        MagesCloak,
        BabariansProstheticHand,
        CrescentSickle,
        CrimsonCactus,
        SteelSawblade,
        ScorpionsTailVenom,
        SilentFurnace,
        GooseStatue,
        ThiefsWill,
        MarkOfCaravan,
        CatlikeStride,
        BlessedPower,
        SoulStaff,
        Reconciliation,
        GreatSagesJournal,
        HuntersThumbring,
        GraveRobbersBoots,
        EvasionHood,
        PrayerOfModeration,
        HolyPowder,
        MarkOfRegret,

        EternalEmber,
        TearOfTheGoddess,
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
        BlizzardCollectorsOrb,
        DragonsElixir,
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
        SutraOfLiberation,
        SoulWaterskin,
        CenserOfStrength,
        CenserOfAgility,
        CenserOfIntelligence,
        InsigniaOfBlessing,
        RosaryOfBlessing,
        QuiverOfBlessing,
        FrozenMoss,
        HolyLightningRod,
        BrokenSkull,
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
        CursedEatingKey,
        DwarfsVersatileKey,
        RelicDetector,
        ContractsInCaravan,
        LegendaryCrusher,
        HeatedAnvil,
        CraftsmansGrindstone,
        WhiteMask,
        PiecesOfFaith,
        PiecesOfFreedom,

        // 전설
        Unity,
        /// <summary>
        /// Unity is 4109 and TestOfFaith 4141. This group and the two after it continue the relic
        /// count without an anchor of their own. They end at ArchmagesWatch, 4179, which leaves
        /// room up to 4899 before RelicSynergy.
        /// </summary>
        HawkSculpture,
        SmallSword,
        DuelingShoes,
        TrainingManual,
        WizardsShoes,
        MythrilArmor,
        PrinciplesOfRune,
        HeartOfFrostGolem,
        BlessingOfTheMoon,
        MoonsRevenge,
        ProtectionOfArchmage,
        SealedDevilChest,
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
        RootOfAvarice,
        WolfsTornJaw,
        ScorchedClaw,
        FragmentOfResentment,
        EntwinedHatred,
        AbandonedWoodenShield,
        BlueClover,
        TestOfFaith,

        RainbowPendant,
        CainsPendulum,
        MarkOfGreatMerchant,
        GoldenCamelStatue,
        ArtOfNegotiation,
        GreatMerchantsCharm,
        StemOfRecovery,
        SoulReapingScythe,
        PendantOfBalance,
        ReaperStatue,
        DrinkOfAwakening,
        SwiftKukri,
        SoulRing,
        Sedative,
        InterpretationOfMagic,
        OriginOfPlague,
        FrozenShackles,
        TrollsBlood,
        SanctuaryOfTheSoul,
        CelestialTalent,

        // MountUp 이전
        PredatorsBone,
        PredatorsSpinalCord,
        SealOfTheBlackWolf,
        WolfsHeadOrnament,
        ShadowEatingRelics,
        GiantSackOfMoney,
        BlessedRelicBox,
        BlackWolfArmor,
        BrokenHolyLance,
        ArchmagesHat,
        WarriorsPrayer,
        GauntletsOfSoulHarvest,
        InevitableDeath,
        BloodEatingFlower,
        EndlessWillpower,
        ExecutionersBeheadingBlade,
        MagicExplorer,
        ArchmagesWatch,

        // 유물의 조각
        RelicSynergy = 4900,
        /// <summary>
        /// RelicSynergy anchors 4900, and the 28 prayer names, in seven groups of four, take 4901
        /// to 4928.
        /// </summary>
        PrayersOfVulnerability,
        PrayersOfRapidity,
        PrayersOfAssassination,
        PrayersOfElements,

        PrayersOfBalance,
        PrayersOfSkill,
        PrayersOfStrength,
        PrayersOfLuck,

        PrayersOfWinter,
        PrayersOfMomentum,
        PrayersOfHolyOil,
        PrayersOfPunishment,

        PrayersOfPlague,
        PrayersOfLiberation,
        PrayersOfSatiation,
        PrayersOfForlornHope,

        PrayersOfTalent,
        PrayersOfBeast,
        PrayersOfHemophilia,
        PrayersOfExcavation,

        PrayersOfShatter,
        PrayersOfMerchant,
        PrayersOfMagicalFusion,
        PrayersOfFury,

        PrayersOfSurveillance,
        PrayersOfAggression,
        PrayersOfHotBlood,
        PrayersOfMagicRampage,

        // 임무
        Quest = 5000,
        /// <summary>
        /// Quest is 5000, and these five names take 5001 to 5005. HolyRelic is set to 5006, the
        /// value it would get implicitly anyway. One more quest name after PurifiedLongmoresHorn
        /// would also be 5006 and share the value with HolyRelic.
        /// </summary>
        BlackFalconMercenariesMark,
        UnidentifiedArtifact,
        SerenityPendant,
        FallenLongmoresHorn,
        PurifiedLongmoresHorn,

        // 신성한 유물
        HolyRelic = 5006,
        SwordOfLu,
        RuneHammer,

        // 룬
        Rune = 5100,
        /// <summary>
        /// Fehu is 5101. The three rune groups run on without gaps to Othala at 5123, 23 runes in
        /// all.
        /// </summary>
        Fehu,
        Uruz,
        Thurisaz,
        Ansuz,
        Raido,
        Kauna,
        Gebo,
        Wunjo,

        // 룬 (2페이지)
        Haglaz,
        Naudiz,
        Isaz,
        Jeran,
        Iwaz,
        Pertho,
        Algiz,
        Sowilo,
        Tiwaz,

        // 룬 (3페이지)
        Berkanan,
        Ehwaz,
        Mannaz,
        Laukaz,
        Ingwaz,
        Othala,

        // 정수 (속성석)
        Elixir = 6100,
        /// <summary>
        /// ElixirOfWill is 6101, and the eight elixirs end at ElixirOfVampire, 6108.
        /// </summary>
        ElixirOfWill,
        ElixirOfThrift,
        ElixirOfAbundance,
        ElixirOfArmor,
        ElixirOfBeast,
        ElixirOfMagic,
        ElixirOfOnslaught,
        ElixirOfVampire,

        // 숙련의 발현
        Essence = 6200,
        /// <summary>
        /// UpliftingFlower is 6201. The 23 names through VambracesofRiposte end at 6223, and
        /// ThinChannel follows at 6224, below the Potion anchor.
        /// </summary>
        UpliftingFlower,        // 체력 재생 향상 배우기
        LeafOfLife,             // 자원 재생 향상 배우기
        RechargeSeed,           // 최대 체력 상승 배우기
        CloakOfLife,            // 베기 계열 무기의 숙련도 향상
        LionScapular,           // 찌르기 계열 무기의 숙련도 향상
        GuardiansPatience,      // 직격 계열 무기의 숙련도 향상
        DragonPauldron,         // 스킬 습득 향상
        KeyOfLife,              // 피해 감소 10%
        LightScreen,            // 스킬 치명타 확률 10%
        GuardiansCrown,         // 적에게 받는 치명타 피해 감소 10%
        FistOfJustice,          // 회피 확률 10%
        GauntletsOfLight,       // 공격 시 치유 확률 10%
        BlueHeart,              // 치유량 추가
        StoneOfLight,           // 치명타 발생 시 자원 회복
        SealOfTheGuardian,      // 자원 회복 조건 발생 시 20% 초과 회복
        FloatingBrooch,         // 4초마다 기력 상승
        ChargeVambraces,        // 기술 사용 시 공격력 4% 상승
        BoneSpear,              // 자원 자동 회복
        TranscendentStone,      // 공격 시 2.0% 자원 회복
        ShamansBell,            // 3초 동안 주변 파티원 체력 초당 3% 회복
        BlacksmithsPipe,        // 3초 동안 주변 파티원 방어력 25% 증가
        EnchantedGoblet,        // 10초 동안 주변 파티원 최대 체력 10% 증가

        VambracesofRiposte,     // 적에게 피해를 입힐 시 경험치 획득

        // Bound read by ItemNameChecker: the potions lie between ThinChannel and ElderWeb.
        ThinChannel,

        /// <summary>
        /// Between ThinChannel at 6224 and ElderWeb at 6311, the only values in use are Potion at
        /// 6300 and the ten potions at 6301 to 6310.
        /// </summary>
        Potion = 6300,
        CrackedHealingPotion,
        LowQualityHealingPotion,
        CrudeHealingPotion,
        MinorHealingPotion,
        ModerateHealingPotion,
        SuperiorHealingPotion,
        GreaterHealingPotion,
        MajorHealingPotion,
        MasterHealingPotion,
        PerfectHealingPotion,

        // Bound read by ItemNameChecker: the soul gems lie between ElderWeb and Succubus.
        ElderWeb,

        /// <summary>
        /// SoulGem is 6400. The eleven plain gems take 6401 to 6411 and the eleven Advanced ones
        /// take 6412 to 6422, so Succubus lands at 6423.
        /// </summary>
        SoulGem = 6400,
        StrengthSoulGem,
        IntelligenceSoulGem,
        DexteritySoulGem,
        LifeSoulGem,
        ResourceSoulGem,
        SkillSoulGem,
        ArmorSoulGem,
        ResistanceSoulGem,
        SoulGemOfBasicSkill,
        SoulGemOfCoreSkill,
        SoulGemOfMasterySkill,

        AdvancedStrengthSoulGem,
        AdvancedDexteritySoulGem,
        AdvancedIntelligenceSoulGem,
        AdvancedLifeSoulGem,
        AdvancedResourceSoulGem,
        AdvancedSkillSoulGem,
        AdvancedArmorSoulGem,
        AdvancedResistanceSoulGem,
        AdvancedSoulGemOfBasicSkill,
        AdvancedSoulGemOfCoreSkill,
        AdvancedSoulGemOfMasterySkill,

        // Bound read by ItemNameChecker: ends the soul gems.
        Succubus,

        // 재화
        Currency = 6500,
        /// <summary>
        /// RubyKey is 6501, the only name between the Currency and Food anchors.
        /// </summary>
        RubyKey,

        /// <summary>
        /// Food anchors 6600. The ten dishes take 6601 to 6610, so Necronomicon lands at 6611, well
        /// below the 8000 anchor.
        /// </summary>
        Food = 6600,
        MeatSkewer,
        SeafoodSkewer,
        BeastSteak,
        VegetableMilkSoup,
        MeatPie,
        ApplePie,
        AssortedSkewer,
        AdvancedBeastStake,     // 고급 굽기
        AdvancedFishBake,       // 고급 굽기
        FruitPie,

        // Bound read by ItemNameChecker: every name above it is legendary.
        Necronomicon,

        // 전설(Legendary_Common) (8000)
        Legendary_Common = 8000,
        /// <summary>
        /// Legendary_Common is 8000, and its 24 names run to PendantOfVitalBliss at 8024.
        /// </summary>
        MonaxensHelmet,
        CamarasBeliefs,
        ClarasHood,

        FirmVow,
        HighPaladinArmor,
        CelestialArmor,
        RuansWill,
        RedDragonScaleArmor,

        WarriorsSpikedGloves,
        HanksWill,
        SpiritLordsGloves,

        MorrsBattleBoots,
        VandeviusBoots,
        DragonkinPlateBoots,
        WandererWingedBoots,

        InfiniteRing,
        PowerfulPassions,
        RingOfMighty,
        RingOfRedSpirit,
        RuthlessCycling,
        DragonsWrath,
        CurseShackles,
        CrushersRing,

        PendantOfVitalBliss,

        // 전설(Legendary_Magicswordman) (8100)
        Legendary_Magicswordman = 8100,
        /// <summary>
        /// DancingFlame is 8101, and this block of 20 ends at HeavensWrath, 8120.
        /// </summary>
        DancingFlame,
        FrostBarbedBlade,
        VolcanicSword,
        PhoenixSword,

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

        // 전설(Legendary_Berserker) (8200)
        Legendary_Berserker = 8200,
        /// <summary>
        /// PreludeToBleeding is 8201, and the twelve names end at ExecutionersAxe, 8212.
        /// </summary>
        PreludeToBleeding,
        FrenzyDelugeSword,
        ScorpionGreatsword,
        Bloodlust,

        BloodforgeAxe,
        BerserkStalker,
        Roarblade,
        Quakebringer,

        ThornsOfAgony,
        Thrillblade,
        SoulDecapitator,
        ExecutionersAxe,

        /// <summary>
        /// ETC anchors 9000, so CenserOfOblivion is 9001, the largest value in the enum.
        /// </summary>
        ETC = 9000,
        CenserOfOblivion,
    }
}
