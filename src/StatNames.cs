namespace ObmeRix
{
    /// <summary> 스탯 이름 </summary>
    public enum StatNames
    {
        /// <summary>
        /// General stats count up implicitly from 0 until the explicit anchor at 1_000. Unity
        /// stores enum fields as integers, so inserting here shifts every later general stat. The
        /// shift stops at Stat_MagicSwordman, because each anchor restarts the count. This block
        /// must stay below 1_000, or it would collide with the anchored values.
        /// </summary>
        None = 0,
        Strength,
        Dexterity,
        Intelligence,
        Vitality,
        AllStats,
        /// <summary>
        /// The Rate entries repeat the five base entries in the same order, so each one is its base
        /// value plus five. For example, Strength is 1 and StrengthRate is 6.
        /// </summary>
        StrengthRate,
        DexterityRate,
        IntelligenceRate,
        VitalityRate,
        AllStatsRate,

        /// <summary>
        /// Each By-attribute stat below is paired with a ByMainAttribute variant. The two are
        /// separate values and not aliases.
        /// </summary>
        ArmorBySTR,                         // 근력에 따른 방어력
        PhysicalAttackWithMeleeWeaponBySTR, // 근력에 따른 근접무기를 사용한 물리 공격력
        ArmorByMainAttribute,               // 주스텟에 따른 방어력
        PhysicalAttackWithMeleeWeaponByMainAttribute,   // 주스텟에 따른 근접무기를 사용한 물리 공격력

        DodgeChanceByDEX,           // 민첩성에 따른 회피 확률
        CriticalChanceRateByDEX,    // 민첩성에 따른 치명타 확률 비율
        PhysicalAttackWithRangedWeaponByDEX,    // 민첩성에 따른 원거리무기를 사용한 물리 공격력
        DodgeChanceByMainAttribute,             // 주스텟에 따른 회피 확률
        CriticalChanceRateByMainAttribute,  // 주스텟에 따른 치명타 확률 비율
        PhysicalAttackWithRangedWeaponByMainAttribute,  // 주스텟에 따른 원거리무기를 사용한 물리 공격력

        MagicalAttackWithByINT,         // 지능에 따른 마법 공격력
        AllResistanceRateByINT,         // 지능에 따른 모든 저항 비율
        MagicalAttackByMainAttribute,   // 주스텟에 따른 마법 공격력
        AllResistanceRateByMainAttribute,   // 주스텟에 따른 모든 저항 비율

        LifeByVIT,                  // 체력에 따른 생명력
        LifeRegenerationByVIT,      // 체력에 따른 생명력 재생
        LifeByMainAttribute,        // 주스텟에 따른 생명력
        Life,                       // 생명력
        LifeRate,                   // 생명력 비율
        LifeAmplification,          // 생명력 증폭
        Barrier,                    // 보호막
        BarrierRate,                // 보호막 비율
        BarrierRateBaseOnMaxLife,   // 보호막 비율 (생명력 비례)
        /// <summary>
        /// Resource, Mana and Madness are three distinct values, one after another.
        /// </summary>
        Resource,           // 자원
        ResourceRate,       // 자원 비율
        Mana,               // 마나
        Madness,            // 광기

        CriticalChanceRateOnCurrentResource,    // 보유 자원에 따른 치명타 확률 비율
        PhysicalAttackRateOnMissingLife,        // 유실 생명력에 따른 물리 공격력 비율
        AttackSpeedRateOnMissingLife,           // 유실 생명력에 따른 공격속도 비율
        CriticalChanceRateOnMissingLife,		// 유실 생명력에 따른 치명타 비율

        MagicAttackRateOnMissingResource,		// 유실 자원에 따른 마법 공격력 비율
        CriticalChanceRateOnMissingResource,	// 유실 자원에 따른 치명타 비율

        MainAttack,         // 메인공격력
        PhysicalAttack,     // 물리공격력
        MagicAttack,        // 마법공격력
        MainAttackRate,     // 메인공격력 비율
        PhysicalAttackRate, // 물리공격력 비율
        PhysicalAttackRateOnAttackSpeedRate,    // 공격속도 비율에 따른 물리공격력 비율
        PhysicalAttackRateOnMoveSpeedRate,      // 이동속도 비율에 따른 물리공격력 비율
        PhysicalAttackRateOnCriticalChanceRate, // 치명타 확률에 따른 물리공격력 비율
        MagicAttackRate,            // 마법공격력 비율
        PhysicalAttackAmplification,// 물리공격력 증폭
        MagicAttackAmplification,   // 마법공격력 증폭

        PhysicalDamageRate,         // 물리 피해량
        AllMagicDamageRate,         // 마력 피해량
        FireDamageRate,             // 화염 피해량
        ColdDamageRate,             // 빙결 피해량
        PoisonDamageRate,           // 독 피해량
        LightningDamageRate,        // 번개 피해량
        DarknessDamageRate,         // 암흑 피해량
        HolyDamageRate,             // 신성 피해량
        DotDamageRate,              // 지속 피해량
        ProjectileDamageRate,       // 투사체 피해량

        DamageToEnemies,                // 적 대상 피해량
        DamageToBossEnemies,            // 보스 적 대상 피해량
        DamageToEnemiesWithStateEffect, // (부여된) 상태효과를 가진 적 대상 피해량
        /// <summary>
        /// These two entries count enemies carrying two or three status effects, and sit between
        /// the single-effect and per-effect entries.
        /// </summary>
        DamageToEnemiesWithMore2StatusEffect,
        DamageToEnemiesWithMore3StatusEffect,
        DamageToIncapacitatedEnemies,   // (부여된) 무력화된 적 대상 피해량
        DamageToSlowedEnemies,          // (부여된) 둔화된 적 대상 피해량
        DamageToStunnedEnemies,         // (부여된) 기절한 적 대상 피해량
        DamageToBurningEnemies,         // (부여된) 화상을 입은 적 대상 피해량
        DamageToChiledEnemies,          // (부여된) 냉기를 입은 적 대상 피해량
        DamageToFreezeEnemies,          // (부여된) 냉동상태인 적 대상 피해량
        DamageToJoltedEnemies,          // (부여된) 명중된 적 대상 피해량
        MagicDamageToJoltedEnemies,     // (부여된) 명중된 적 대상 마법 피해량
        DamageToBleedingEnemies,        // 출혈 상태인 적 대상 피해량

        DamageWhileHealthy,         // 온전한 상태일 때, 피해량

        DamageOfSkill,              // 스킬의 피해량
        DamageOfSkillBySkillLevel,
        DamageOfBasicSkill,         // 일반 스킬의 피해량
        DamageOfCoreSkill,          // 핵심 스킬의 피해량
        DamageOfCoreSkillToChiledEnemies,   // 핵심스킬 냉기 입은 적 대상 피해량
        DamageOfPowerSkillToBurningEnemies, // 강화스킬 화상 입은 적 대상 피해량
        DamageOfSecondarySkill,     // 보조 스킬 피해량
        DamageOfPowerSkill,         // 강화 스킬 피해량
        DamageOfUltimateSkill,      // 궁극 스킬 피해량

        VulnerableDamageRate,       // 적의 취약받는 대미지 비율
        DamageRateOnCriticalChanceRate, // 치명타 확률에 따른 피해량
        SkillDamageAmplification,   // 스킬 피해량 증폭
        PhysicalDamageAmplification, // 물리 피해량 증폭
        MagicDamageAmplification,   // 마법 피해량 증폭
        DamageAmplificationToVulnerableEnemies,     // 취약 상태인 대상에게 피해량 증폭
        DamageAmplificationToChilledEnemies,        // 냉기 상태인 대상에게 피해량 증폭
        MagicDamageAmplificationToBurningEnemies,   // 화상 상태인 대상에게 마법 피해량 증폭
        DamageAmplificationToFreezeEnemies,         // 동결 상태인 대상에게 피해량 증폭
        DamageAmplificationToWeakOrDazedOrVulnerableEnemies,   // 나약하거나, 멍하거나, 취약한 상태인 대상에게 피해량 증폭
        DamageAmplificationPowerSkillToDazedEnemies,           // 멍한 상태인게 강화스킬 피해량 증폭
        CriticalDamageAmplificationToJoltedEnemies, // 명중 상태인 적 대상 치명타 증폭
        DotDamageAmplification,     // 지속 피해량 증폭
        DotDamageAmplificationByTick,   // 틱당 지속 피해량 증폭
        TakeDotDamageAmplification, // 받는 지속 피해 증폭
        DamageAmplificationOfCoreSkillToDotDamageEnemies,       // 지속 피해를 입은 적 대상 핵심 스킬 피해량 증폭
        TakePowerSkillDamgeAmplification,   // 받는 강화 스킬 피해 증폭

        CriticalChanceRate,     // 치명타율 비율
        CriticalDamageRate,     // 치명타 피해량 비율
        /// <summary>
        /// The Target variants are separate values from CriticalChanceRate and CriticalDamageRate
        /// just above.
        /// </summary>
        TargetCriticalChanceRate,   // (부여된) 대상의 치명타율 비율
        TargetCriticalDamageRate,   // (부여된) 대상의 치명타 피해량 비율
        CriticalChanceRateOfCoreSkill,  // 핵심 스킬의 치명타율 비율
        CriticalChanceRateOfCoreSkillToBleedingEnemies, // 출혈 상태인 적 대상 핵심 스킬 치명타율 비율
        CriticalChanceRateOfPowerSkill, // 강화 스킬의 치명타율 비율
        CriticalDamageRateOfPowerSkill, // 강화 스킬의 치명타 피해량 비율
        PhysicalCriticalChanceRateToIncapacitatedEnemies,  // 무력화된 적 대상 치명타율
        BleedingDamageRatio,			// 출혈 피해량 비율
        DotDamageIntervalTimeRate,      // 도트 피해량 간격 시간 비율

        Armor,                  // 방어력
        ArmorRate,              // 방어력 비율
        DodgeChance,            // 회피율
        CrowdControlImmune,     // 군중 제어 면역 (무력화 등)

        AllResistanceRate,          // 모든 저항력 비율
        FireResistanceRate,         // 화염 저항력 비율
        BurningResistanceRate,      // 화상 저항력 비율
        ColdResistanceRate,         // 냉기 저항력 비율
        PoisonResistanceRate,       // 독 저항력 비율
        LightningResistanceRate,    // 번개 저항력 비율
        DarknessResistanceRate,     // 암흑 저항력 비율

        WeaponSpeed,    // 무기 속도
        AttackSpeedRate,// 공격 속도 비율
        /// <summary>
        /// AttackSpeedRate and AttackSpeedRatio are separate neighbouring values, 1 apart, so
        /// swapping them remaps stored data.
        /// </summary>
        AttackSpeedRatio,   // 공격 속도 배율

        AttackIntervalRate,         // 공격 간격 비율
        MoveSpeedRate,              // 이동 속도 비율
        CooldownTimeReductionRate,  // 쿨타임 감소율
        PowerSkillCooldownTimeReductionRate,    // 강화후 쿨타임 감소율
        UltimateSkillCooldownTimeReductionRate, // 궁극기 쿨타임 감소율
        DashCooldownTimeReductionRate,          // 대쉬 쿨타임 감소율
        DashCooldownTime,           // 대쉬 쿨타임
        IgnoreCooldownTime,         // 쿨타임 무시

        ResourceRecoveryOnHit,      // 피격시 마나회복
        ResourceRecoveryOnHitRate,
        LifeRecoveryOnHit,          // 피격시 생명력회복
        BleedingChanceOnHit,        // 적중시 출혈 발생 확률
        BleedingDamageOnHit,        // 적중시 출혈 피해량
        LifeRecoveryOnKill,         // 적특시 생명력회복
        ResourceRecoveryOnKill,		// 처치시 자원회복
        LifeStealRate,              // 생명력 탈취율
        ManaStealRate,              // 마나 탈취율
        LifeRecoveryMultiplicationRate,
        ManaRecoveryMultiplicationRate,
        SkillResourceCostRate,      // 스킬 소모 마나 비율
        FixedSkillResourceCost,     // 고정 스킬 소모 마나
        CoreSkillResourceCostRate,  // 핵심 스킬 소모 자원 비율

        LifeRegeneration,       // 생명력 재생
        ResourceRegeneration,		// 자원 재생
        ResourceRegenerationMultiplier,// 자원 재생 배율
        DamageReduction,        // 피해량 감소
        PhysicalDamageReduction,    // 물리 피해량 감소
        MagicalDamageReduction,     // 마법 피해량 감소
        InstantDamageReduction,     // 즉시 피해량 감소
        DotDamageReduction,         // 지속 피해 감소
        ProjectileDamageReduction,  // 투사체 피해량 감소

        DamageReductionFromElites,  // 정예 몬스터의 피해량 감소
        DamageReductionFromBoss,    // 보스 몬스터의 피해량 감소
        IncreasedDamageBySkill,     // 스킬에 의한 피해량 증가
        IncreasedDamageByItem,      // 아이템에 의한 피해량 증가

        GoldDropChance,
        TargetGoldDropChance,
        IncreaseGoldRateByDestroy,
        UseGoldRate,
        RerollGoldBySkill,
        MaxPotionCount,
        AddPotionCount,
        FillUpPotionCount,
        IncreasedExperienceGainRate,
        ManaToLifeConversion,
        CannotBeFrozen,
        AddAllSkillLevel,
        AddAssignSkillLevel,
        AddAwardedSkillLevel,
        AddAwardPoint,

        /// <summary>
        /// IgnoresUnitCollision and InvincibleForCollide are the last general stats. New general
        /// stats go after InvincibleForCollide to keep earlier values.
        /// </summary>
        IgnoresUnitCollision,
        InvincibleForCollide,

        #region 마법검사
        /// <summary>
        /// This explicit anchor pins the class block at 1_000, so WeaponAttackMultiplier is always
        /// 1_001, however many general stats come before it.
        /// </summary>
        Stat_MagicSwordman = 1_000,
        WeaponAttackMultiplier,
        TargetOrbOfFireDamageAmplification,
        FixedLeapSlashResourceCost,
        DamageToChiledEnemiesWithFrostSlash,
        CriticalChanceRateOfFrostSlash,
        DamageToJoltedEnemiesWithLightningFrenzy,
        DamageToEliteWithSecondarySkill,
        HealPowerWithSecondarySkill,
        DurationOfMagicShield,
        FrostArrowSkillCount,
        FrostArrowSkillMaxCount,
        DamageToChilledEnemiesWithFrostArrow,
        ProjectileCountForRainOfFire,
        LinkingSwirlSlash,
        DurationOfLightningSphere,
        SurroundingLightningStrike,
        DurationOfLightningStorm,
        /// <summary>
        /// This is 1_018. The block has room up to 1_999 before reaching Stat_Berserker.
        /// </summary>
        DamageOfFirestormToBurningEnemies,
        #endregion 마법검사

        #region 버서커
        /// <summary>
        /// The Berserker block starts at 2_000, so BurstingBloodRing is 2_012.
        /// </summary>
        Stat_Berserker = 2_000,
        IncreaseRampageDuration,
        DamageOfBloodAxe,
        CriticalChanceRateOfSpinRendToVulnerableEnemies,
        CriticalDamageRateOfSpinRendToVulnerableEnemies,
        DurationOfRoar,
        MaxStackOfBloodyBerserk,
        DurationOfBloodyBerserk,
        CriticalFranticWirlwind,
        RuthlessCruelStrike,
        WrathfulCruelStrike,
        FatalBeheading,
        BurstingBloodRing,
        #endregion 버서커

        #region [S]Legendary - 마법검사
        /// <summary>
        /// Legendary MagicSwordman stats run from 11_001 to 11_010
        /// (LightningSeparatorProjectileCount).
        /// </summary>
        Stat_Legendary_MagicSwordman = 11_000,
        PendantOfVitalBliss,
        HealLifeOnLevelUp,
        RestoreResourceOnLevelUp,
        DancingFlame,
        FrostBarbedBlade,
        VolcanicSword,
        DamageOfOrbOfFire,
        LightningOfSteel,
        MeteoTracker,
        LightningSeparatorProjectileCount,
        #endregion [S]Legendary Synergy - 마법검사

        #region Legendary - 버서커
        /// <summary>
        /// The anchor has no members yet, so the first entry added after it becomes 12_001.
        /// </summary>
        Stat_Legendary_Berserker = 12_000,
        #endregion Legendary - 버서커

        #region [S]Relic Synergy
        /// <summary>
        /// Relic synergy stats start at 20_001. The Synergy_ entries continue the same count, from
        /// 20_010 up to 20_038 for Synergy_Add_MagicRampage.
        /// </summary>
        Stat_RelicSynergy = 20_000,
        JoltedCriticalHit,
        JoltedCreateAdditional,
        HitBurningAmplification,
        ChilledMaxStack,
        IncreaseFreezeDuration,
        IncreaseDotDamageDuration,
        DoubleResourceRecoveryOnHit,
        CoreSkillReturnCost,
        PowerSkillReturnCooldown,

        /// <summary>
        /// The blank line adds no gap: Synergy_FuryMaxStack is 20_010, right after
        /// PowerSkillReturnCooldown at 20_009.
        /// </summary>
        Synergy_FuryMaxStack,
        Synergy_Add_Vulnerability,
        Synergy_Add_Rapidity,
        Synergy_Add_Assassination,
        Synergy_Add_Elements,
        Synergy_Add_Balance,
        Synergy_Add_Skill,
        Synergy_Add_Strength,
        Synergy_Add_Luck,
        Synergy_Add_Winter,
        Synergy_Add_Momentum,
        Synergy_Add_HolyOil,
        Synergy_Add_Punishment,
        Synergy_Add_Plague,
        Synergy_Add_Liberation,
        Synergy_Add_Satiation,
        Synergy_Add_ForlornHope,
        Synergy_Add_Talent,
        Synergy_Add_Beast,
        Synergy_Add_Hemophilia,
        Synergy_Add_Excavation,
        Synergy_Add_Shatter,
        Synergy_Add_Merchant,
        Synergy_Add_MagicalFusion,
        Synergy_Add_Fury,
        Synergy_Add_Surveillance,
        Synergy_Add_Aggression,
        Synergy_Add_HotBlood,
        Synergy_Add_MagicRampage,
        #endregion [S]Relic Synergy

        #region Relic
        /// <summary>
        /// The Relic block starts at 21_000, well above the last synergy value of 20_038.
        /// LockUseGold is 21_005.
        /// </summary>
        Stat_Relic = 21_000,
        LockResourceRecoveryOnHit,
        IncreaseVulnerableDuration,    // 취약상태 지속시간 증가
        IncreaseDazedDuration,         // 멍한상태 지속시간 증가
        IncreaseDamageOfJolted,        // 명중상태 피해량 증가
        LockUseGold,
        #endregion Relic

        PhysicalReduce = 22_000,
        MagicalReduce,
        FireReduce,
        ElectricReduce,
        FrostReduce,
        BurningChanceReduce,
        PoisoningChanceReduce,
        BleedingChanceReduce,
        JoltedChanceReduce,
        TotalChancesReduce,
    }
}
