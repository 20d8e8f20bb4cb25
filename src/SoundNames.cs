/*
 * Names sound cues for movement, world events, damage types, status effects, class skills,
 * monsters, props, UI feedback and stage bosses. Only None has an explicit value, and every other
 * member takes the previous value plus one, ending at Character_Spawn = 292. Blank lines and
 * region directives only group the source and never change numbering. Inserting, removing or
 * reordering any member therefore shifts the value of every member declared below it.
 */
namespace ObmeRix
{
    public enum SoundNames
    {
        /// <summary>
        /// None keeps 0, the default of an unassigned field of this enum type, so a value left
        /// unset reads as None rather than as a real cue.
        /// </summary>
        None = 0,

        /// <summary>
        /// Movement cues take 1 to 6 in declaration order, so Movement_Run is 1 and
        /// Movement_ClimbLedge is 6.
        /// </summary>
        Movement_Run,
        Movement_Jump,
        Movement_AirJump,
        Movement_Landing,
        Movement_ClimbLadder,
        Movement_ClimbLedge,

        Event_LevelUp,
        Event_Defense,

        /// <summary>
        /// The count continues at 9 after Event_Defense = 8, and this run ends at Event_Use_Portal
        /// = 21.
        /// </summary>
        Event_Floor_Small_Shock,
        Event_Floor_Large_Shock,
        Event_Earthquake,
        Event_Shake,
        Event_Activate_Waypoint,
        Event_Activate_SpiritStatue,
        Event_Open_Box,
        /// <summary>
        /// The RewardBox_ cues (16 to 18) sit inside the Event_ value run even though they lack its
        /// prefix. A test by name prefix and a test by value range would therefore give different
        /// answers for them.
        /// </summary>
        RewardBox_Spawn,
        RewardBox_Open,
        RewardBox_Unlock,
        Event_Soul_Retrieval,
        Event_Create_Portal,
        Event_Use_Portal,

        /// <summary>
        /// The eight Damage_ cues are contiguous from 22 to 29 in the order Physical, Fire, Cold,
        /// Lightning, Poison, Darkness, Holy, Blood. Any offset taken from Damage_Physical depends
        /// on that order.
        /// </summary>
        Damage_Physical,
        Damage_Fire,
        Damage_Cold,
        Damage_Lightning,
        Damage_Poison,
        Damage_Darkness,
        Damage_Holy,
        Damage_Blood,

        Heal_Vampire,

        Use_Potion,

        /// <summary>
        /// Buff_State_ cues take 32 to 35, and the two Explosion_ cues follow at 36 and 37.
        /// </summary>
        Buff_State_Stun,
        Buff_State_Frozen,
        Buff_State_ElectricShock,
        Buff_State_Slow,
        Explosion_Fire,
        Explosion_Cold,

        #region 마법검사
        /// <summary>
        /// The MagicSwordman region starts here at 38 and ends at MagicSwordman_StormOfFire_Despawn
        /// = 95.
        /// </summary>
        MagicSwordman_WeaponAttack1,
        MagicSwordman_WeaponAttack2,
        MagicSwordman_WeaponAttack3,
        MagicSwordman_LowParry,
        MagicSwordman_LeapSlash,
        /// <summary>
        /// Numbered steps of one skill are consecutive, so FrostSlash1 + 2 is FrostSlash3 (43 + 2 =
        /// 45).
        /// </summary>
        MagicSwordman_FrostSlash1,
        MagicSwordman_FrostSlash2,
        MagicSwordman_FrostSlash3,
        MagicSwordman_LightningFrenzy,
        MagicSwordman_GlacialCutting,
        MagicSwordman_GlacialSplitting1,
        MagicSwordman_GlacialSplitting2,
        MagicSwordman_GlacialSplitting3,
        /// <summary>
        /// The projectile cues take 51 to 53, directly after GlacialSplitting1 to 3 at 48 to 50.
        /// </summary>
        MagicSwordman_GlacialSplitting_Projectile1,
        MagicSwordman_GlacialSplitting_Projectile2,
        MagicSwordman_GlacialSplitting_Projectile3,
        MagicSwordman_SwirlSlash,
        MagicSwordman_Thunder,

        MagicSwordman_ContinuousSlash1,
        MagicSwordman_ContinuousSlash2,
        MagicSwordman_ContinuousSlash3,
        MagicSwordman_ExpandingFrostSlash,

        MagicSwordman_FireContinuousSlash1,
        MagicSwordman_FireContinuousSlash2,
        MagicSwordman_FireContinuousSlash3,
        MagicSwordman_HeatGenerationCast,
        MagicSwordman_HeatGenerationExecute,
        MagicSwordman_HeatGenerationExplosion,
        MagicSwordman_SpinSlash,
        MagicSwordman_FireSpinSlash,

        MagicSwordman_Blow,
        MagicSwordman_ColdBlow,
        MagicSwordman_FrostAxe,
        MagicSwordman_LightningBlow,
        MagicSwordman_MagicSphere,
        MagicSwordman_Fireball,
        MagicSwordman_ThunderBlow,
        MagicSwordman_ThunderDip,
        MagicSwordman_ChainLightning,

        MagicSwordman_LightningFlash,
        MagicSwordman_LightningRush,
        MagicSwordman_Frenzy,
        MagicSwordman_FireFrenzy,
        MagicSwordman_ColdFrenzy,
        MagicSwordman_FrostShard,

        MagicSwordman_WhirlwindSlash,
        MagicSwordman_FieldOfFlames,
        MagicSwordman_BladeOfFlame,
        MagicSwordman_ThunderousWhirlwindSlash,
        MagicSwordman_ThunderboltWall,

        MagicSwordman_ElementalAmplification,
        MagicSwordman_FireAmplification,
        MagicSwordman_ColdAmplification,
        MagicSwordman_LightningAmplification,
        MagicSwordman_ColdOrb,
        /// <summary>
        /// The Spawn, Move and Despawn cues of StormOfFire take 93, 94 and 95 in that order.
        /// </summary>
        MagicSwordman_StormOfFire_Spawn,
        MagicSwordman_StormOfFire_Move,
        MagicSwordman_StormOfFire_Despawn,
        #endregion 마법검사

        #region 몬스터
        /// <summary>
        /// The monster region starts at 96, right after the last MagicSwordman region value.
        /// </summary>
        Monster_Attack_Warning,
        Monster_Vine_Damage,
        Monster_Vine_Die,
        Monster_Blood_Damage,
        Monster_Blood_Die,
        Monster_Ghost_Damage,
        Monster_Ghost_Die,
        Monster_Human_Damage,
        Monster_Human_Die,
        Monster_Skeleton_Damage,
        Monster_Skeleton_Die,
        /// <summary>
        /// Tormentor_Die is 107 and sits among the generic damage and death cues, apart from the
        /// other Tormentor_ cues at 148 to 154.
        /// </summary>
        Tormentor_Die,

        SkeletonWarrior_Attack,
        SkeletonSpearman_Attack,
        SkeletonArcher_Fire,
        Wolf_Attack,
        Wolf_Dash,
        VineHarvester_Attack,
        VineElder_GhostFiring,
        VineElder_GhostAttack,
        VineHalberd_Attack1,
        VineHalberd_Attack2,
        VineJavelin_Fire1,
        VineJavelin_Fire2,
        FallenKnight_Attack1,
        FallenKnight_Attack2,
        Scourge_Attack,

        /// <summary>
        /// This cue alone takes 123, between Scourge_Attack = 122 and DragonClawStalker_Attack =
        /// 124.
        /// </summary>
        ScourgeDashAttack_DashAttack,

        DragonClawStalker_Attack,
        DragonClawStalker_Skill,
        DragonClawStalker_LifeStealToTarget,
        CrimsonLeeches_Attack,
        CrimsonLeeches_Dash,
        LeechGhoul_Attack,
        LunaticGhoul_Attack,
        WanderingWraith_DashAttack,
        WanderingWraith_Attack,
        ConvictWraith_Attack,
        ConvictWraith_DashAttack,
        GraveRobber_ContinuousAttack,
        GraveSummgler_ThrowDagger,
        GraveSummgler_DaggerStuck,
        CrackedBellWight_Swing,
        CrackedBellWight_ContinuousStabbing,
        BrazierLich_Aiming,
        BrazierLich_CreatingSparks,
        ThunderBat_TeleportDisappear,
        ThunderBat_TeleportAppear,
        ThunderBat_ChargeLightning,
        ThunderBat_FireLightning,
        Executioner_ContinuousAttack,
        Executioner_Whirlwind,

        Tormentor_Continuous_Attack,
        Tormentor_Summon_Sword,
        Tormentor_Sword_Plunges_into_the_Ground,
        Tormentor_Slash_Attack,
        /// <summary>
        /// Soldier_Crawl is 152 and lies between Tormentor_ cues, so the Tormentor_ names do not
        /// form one unbroken value range.
        /// </summary>
        Soldier_Crawl,
        Tormentor_Appearance,
        Tormentor_Eating_Soldiers,
        #endregion 몬스터

        /// <summary>
        /// Candle_Light (155) and Shrine_Purification (156) are the first values after the monster
        /// region.
        /// </summary>
        Candle_Light,   // 촛불
        Shrine_Purification, // 정화의 신전

        /// <summary>
        /// The UI_Sound_ cues run from 157 through 184.
        /// </summary>
        UI_Sound_Move_Button,
        UI_Sound_Click_Button,
        UI_Sound_Press_Button,
        UI_Sound_Full_Gauge,
        UI_Sound_Open_Popup,
        UI_Sound_Close_Popup,
        UI_Sound_Create_Info_Window,
        UI_Sound_Open_Artifact_Slot,
        UI_Sound_Open_Artifact_UniqueSlot,
        UI_Sound_Warning_Message,
        UI_Sound_Weapon_PickUp,
        UI_Sound_Weapon_Drop,
        UI_Sound_Armor_Drop,
        UI_Sound_Accessory_Drop,
        UI_Sound_Miscellaneous_Drop,
        UI_Sound_Gold_Drop,
        UI_Sound_Disassembly_Item,
        UI_Sound_Enhance_Item,
        UI_Sound_Use_Scroll,
        UI_Sound_Buy_Item,
        UI_Sound_Sell_Item,
        UI_Sound_Creating_Quest,
        UI_Sound_Next_Quest,
        UI_Sound_Complete_Quest,
        UI_Sound_Monster_Tracking,
        UI_Sound_Turn_Page,
        UI_Sound_Create_Scroll,
        UI_Sound_Error,

        /// <summary>
        /// Despite the blank line above it, UI_Sound_Select takes 185, so the UI range stays
        /// contiguous from 157 to 185.
        /// </summary>
        UI_Sound_Select,

        /// <summary>
        /// Longmore cues take 186 to 193 in declaration order.
        /// </summary>
        Longmore_Awake,
        Longmore_Activate,
        Longmore_Deactivate,
        Longmore_Shout,
        Longmore_Spawn_Vine_Spear,
        Longmore_Spawn_Vine_Horn,
        Longmore_Spawn_Blood_Chrysalis,
        Longmore_Death,

        /// <summary>
        /// MagicSwordman_Teleport is 194, outside the MagicSwordman region, so the range from 38 to
        /// 95 does not include it.
        /// </summary>
        MagicSwordman_Teleport,

        #region Misc
        /// <summary>
        /// The Misc region holds only 195 and 196.
        /// </summary>
        Boss_Core_Interaction,
        Legendary_Drop,
        #endregion

        #region Stage3 Georgian's Despair
        Berserker_FrenzyStrike,
        Berserker_RipOff_1,
        Berserker_RipOff_2,
        Berserker_HardBlow,
        /// <summary>
        /// The Start, Loop and End cues of FranticChain take 201, 202 and 203; the same three-part
        /// pattern appears for BloodRing at 221 to 223.
        /// </summary>
        Berserker_FranticChain_Start,
        Berserker_FranticChain_Loop,
        Berserker_FranticChain_End,
        Berserker_BloodAxe,
        Berserker_SpinRend_1,
        Berserker_SpinRend_2,
        Berserker_MadnessWave,
        Berserker_Roar,
        Berserker_BloodArmor,
        Berserker_BloodyBerserk,
        Berserker_Assault_1,
        Berserker_Assault_2,
        Berserker_RushOfOppression_1,
        Berserker_RushOfOppression_2,
        Berserker_QuakingShockwave,
        Berserker_CruelStrike,
        Berserker_FranticWirlwind,
        Berserker_RuptureDip_1,
        Berserker_RuptureDip_2,
        Berserker_Beheading,
        Berserker_BloodRing_Start,
        Berserker_BloodRing_Loop,
        Berserker_BloodRing_End,

        /// <summary>
        /// The minor enemies of this region take 224 through 236, each group ending with its _Die
        /// cue.
        /// </summary>
        HornedImp_Attack,
        HornedImp_Die,

        PainSorcerer_Cast,
        PainSorcerer_Fire,
        PainSorcerer_Attack,
        PainSorcerer_Die,

        AgonizingExecutioner_Attack,
        AgonizingExecutioner_Explosion,
        AgonizingExecutioner_Die,

        PenitentPagan_Fire,
        PenitentPagan_Receive,
        PenitentPagan_Move,
        PenitentPagan_Die,
        #endregion

        #region Stage4 Boss Vargas, The Broken Emperor
        /// <summary>
        /// Vargas cues take 237 to 252, followed by Buchalu at 253 to 258.
        /// </summary>
        Vargas_Cinematic_Sit_Chair,
        Vargas_Cinematic_Break_Chair,
        Vargas_Cast,
        Vargas_Teleport_Start,
        Vargas_Teleport_End,
        Vargas_Attack1_Smash_Air,
        Vargas_Attack1_Smash,
        Vargas_Attack1_Smash_Wave,
        Vargas_Attack2_FireWall,
        Vargas_Attack2_FireWall_Loop,
        Vargas_Attack2_FireWall_Despawn,
        Vargas_Attack3_Spear,
        Vargas_Attack4_FireBall_Spawn,
        Vargas_Attack4_FireBall_Despawn,
        Vargas_Death_Air,
        Vargas_Death_Ground,

        Buchalu_HighJump,
        Buchalu_Slam,
        Buchalu_Swing,
        Buchalu_Stone_Projectile,
        Buchalu_Golden_Projectile,
        Buchalu_Die,
        #endregion

        #region Stage5 Boss Vandevius, The Fallen Swordmaster
        Vandevius_Cinematic_Door_Operate,
        Vandevius_Cinematic_Door_Closed,
        Vandevius_Cinematic_GetUp,
        Vandevius_Cinematic_Draws,
        Vandevius_Cinematic_Turn,

        /// <summary>
        /// Vandevius cues are numbered cinematic 259 to 263, phase one 264 to 270 and phase two 271
        /// to 279.
        /// </summary>
        Vandevius1_Teleport_Start,
        Vandevius1_Teleport_End,
        Vandevius1_Teleport_Attack,
        Vandevius1_Leaping_Slash,
        Vandevius1_Dash_Attack,
        Vandevius1_Obstacle_Spawn,
        Vandevius1_Obstacle_Destroy,

        Vandevius2_Phase2,
        Vandevius2_Continuous_Attack1,
        Vandevius2_Dash_Attack,
        Vandevius2_Spin_Attack,
        Vandevius2_Javelin,
        Vandevius2_Laser_Small,
        Vandevius2_Laser_Large,
        Vandevius2_Spawn_Skeleton,
        Vandevius2_Burn_Skeleton,

        /// <summary>
        /// Portal_Appear (280) and Portal_Disappear (281) have no boss prefix but sit inside this
        /// boss region.
        /// </summary>
        Portal_Appear,
        Portal_Disappear,

        Clara_Change,
        Clara_Cast_Ready,
        Clara_Cast,

        Vandevius_Die,
        Vandevius_Spawn_Ghost,
        #endregion

        #region Stage5 Boss Morr, The Grave Keeper
        /// <summary>
        /// Morr_Die is 287. Its region carries the same stage number as the Vandevius region.
        /// </summary>
        Morr_Die,
        #endregion

        #region Stage6 Boss Rilmozog, The Blood Witch
        /// <summary>
        /// Rilmozog cues take 288 to 290.
        /// </summary>
        Rilmozog_Blood_Projectile_Cast,
        Rilmozog_Blood_Projectile_Spawn,
        Rilmozog_Die,
        #endregion

        Hitting_The_Ground,

        /// <summary>
        /// Character_Spawn is the highest value at 292. Adding new members after it is the only way
        /// to leave every existing value unchanged.
        /// </summary>
        Character_Spawn,
    }
}
