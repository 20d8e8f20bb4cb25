/*
 * Turns one hitmark's damage entries into DamageResult records. For each entry in
 * HitmarkAssetData.Damages it picks a reference value, then dispatches on the entry's damage type
 * to one of several formulas: heal or restore, cooldown reduction, or physical or magical damage,
 * instant or over time. It appends each result to DamageResults. Callers set the hitmark,
 * Attacker, target vital and collider, reference values, level, stack, tick and decrescence rate
 * first, then call Compute for a live hit or ComputeUI for a pass without crowd-control, critical,
 * direction or VFX steps. The damage formulas share one shape: [base attack × damage ratio ×
 * additive multiplier + fixed damage] × reduction factor × amplification factor, with a vulnerable
 * multiplier for instant hits and a floor at the entry's MinDamageValue. Most stat reads go
 * through helpers that fall back to the stat table's default when no character is present, and
 * calculation text is gathered in one shared StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Projectiles;
using ObmeRix.Resource;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// An instance keeps its state between calls. The target, reference values, Level, Stack, Tick
    /// and DecrescenceRate stay as last set until a caller or ApplySkillLevel changes them, so a
    /// reused calculator carries them into the next hit.
    /// </summary>
    [Serializable]
    public class DamageCalculator
    {
        /// <summary>
        /// Target set through SetTargetVital. TargetCharacter, the collider index and floaty text
        /// return early or neutral when it is null. The target-life cases of RefreshReferenceValue
        /// read it without a check and need it set.
        /// </summary>
        private          Vital    _targetVital;
        /// <summary>
        /// Only this collider's index within the target vital is copied into results, by Compute
        /// through TargetVitalColliderIndex.
        /// </summary>
        private          Collider2D _targetVitalCollider;

        /// <summary>
        /// Shared buffer for the multi-line calculation log. Each Compute*Damage method clears it,
        /// helpers append fragments, and headers are inserted at remembered positions. A helper's
        /// text reaches the output only if it runs between that clear and the final LogInfo.
        /// </summary>
        private readonly StringBuilder _stringBuilder = new StringBuilder();

        /// <summary>
        /// Source of the damage entries, skill name, entity type, crowd-control flag and VFX
        /// prefabs. DeterminCompute rejects the calculation when this or its Damages is invalid.
        /// SetDecrescenceRate and several multiplier helpers read it without a null check.
        /// </summary>
        public HitmarkAssetData HitmarkAssetData { get; set; }

        /// <summary>
        /// Character dealing the hit. The stat helpers fall back to table defaults when it is null.
        /// The magical formulas, the life and resource reference values, life-based additional
        /// damage and the formula log lines read it directly.
        /// </summary>
        public TSCharacter Attacker { get; set; }

        public AttackEntity AttackEntity { get; set; }

        /// <summary>
        /// When set, its facing decides the damage direction ahead of the Attacker's facing.
        /// </summary>
        public Projectile AttackProjectile { get; set; }

        public Vital TargetVital {
            get {
                return _targetVital;
            }
        }

        public Collider2D TargetVitalCollider {
            get {
                return _targetVitalCollider;
            }
        }

        /// <summary>
        /// Owner of the target vital, or null when no vital is set. Most target-side checks in this
        /// class go through it.
        /// </summary>
        public TSCharacter TargetCharacter {
            get {
                return _targetVital?.Owner;
            }
        }

        /// <summary>
        /// Returns -1 when no vital is set; otherwise it returns whatever the vital reports for the
        /// current collider.
        /// </summary>
        public int TargetVitalColliderIndex {
            get {
                if (TargetVital != null)
                {
                    return TargetVital.GetColliderIndex(TargetVitalCollider);
                }

                return -1;
            }
        }

        /// <summary>
        /// Created by the first compute and then cleared rather than replaced. A reference held by
        /// a caller therefore sees its contents swapped at the next Compute or ComputeUI.
        /// </summary>
        public List<DamageResult> DamageResults { get; private set; }

        /// <summary>
        /// Hitmark level used for ratio growth, fixed damage and linked magnification growth. It
        /// starts at 1 and keeps its last value between computes. ApplySkillLevel replaces it with
        /// the learned skill level for player skills.
        /// </summary>
        public int Level { get; private set; } = 1;

        /// <summary>
        /// Base quantity that the heal, restore and cooldown formulas scale. RefreshReferenceValue
        /// overwrites it per damage entry, except for the None link type, which leaves a caller-set
        /// or earlier value in place.
        /// </summary>
        public float ReferenceValue { get; set; }

        /// <summary>
        /// Holds the int given to SetDamageRefrenceValue. It is copied into ReferenceValue for
        /// entries linked to Attack.
        /// </summary>
        public float DamageReferenceValue { get; private set; }

        /// <summary>
        /// Holds the int given to SetManaCostRefrenceValue. It is copied into ReferenceValue for
        /// entries linked to ResourceCost.
        /// </summary>
        public float ManaCostReferenceValue { get; private set; }

        /// <summary>
        /// Holds the float given to SetCooldownRefrenceValue, so unlike the other two it can keep a
        /// fraction. It is copied into ReferenceValue for entries linked to SkillCooldownTime.
        /// </summary>
        public float CooldownReferenceValue { get; private set; }

        /// <summary>
        /// Offset added to the physical and magical damage ratio. For hitmark rates between 0 and 1
        /// it is negative and grows in size with the hit count; 0 leaves the ratio untouched.
        /// </summary>
        public float DecrescenceRate { get; private set; }

        /// <summary>
        /// Stack count. Over-time formulas add stack − 1 to the damage multiplier, and the heal and
        /// cooldown formulas add stack − 1 times the per-stack magnification. A value of 1 or less
        /// adds nothing.
        /// </summary>
        public int Stack { get; set; }

        /// <summary>
        /// Tick number of an over-time hit, read only by GetDamageAmplificationByTick.
        /// </summary>
        public int Tick { get; set; }

        /// <summary>
        /// Fetched from GameApp on every access. Runeword options and the equipped weapon are
        /// therefore read from whichever profile is selected at that moment.
        /// </summary>
        private VProfile ProfileInfo {
            get {
                return GameApp.GetSelectedProfile();
            }
        }

        /// <summary>
        /// Guard for both compute entry points. When the hitmark or its damage list is invalid it
        /// logs an error and returns false before anything is reset, so DamageResults keeps
        /// whatever the previous call left in it.
        /// </summary>
        private bool DeterminCompute()
        {
            if (!DataValidator.IsValid(HitmarkAssetData))
            {
                LogError("설정된 히트마크가 없습니다.");
                return false;
            }

            if (!DataValidator.IsValid(HitmarkAssetData.Damages))
            {
                LogError("설정된 히트마크의 DamageAssetData가 없습니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills DamageResults for every entry without the crowd-control check, critical roll,
        /// direction or VFX of Compute. IsCritical stays false and the results get no entity,
        /// projectile or target fields. The execution check and the percent-damage cheat read the
        /// result's TargetVital, so they see null here.
        /// </summary>
        public void ComputeUI()
        {
            if (!DeterminCompute())
            {
                return;
            }

            // Results are cleared and the skill level applied before the loop, so each entry's
            // HitmarkLevel records the same level the formulas use.
            ResetDamageResults();
            ApplySkillLevel();

            for (int i = 0; i < HitmarkAssetData.Damages.Length; ++i)
            {
                // Only asset, skill, VFX damage type, level and Attacker are filled. All other
                // result fields keep the defaults of a new DamageResult.
                var damageResult = new DamageResult()
                {
                    IsDodge = false,
                    IsCritical = false,
                    Asset = HitmarkAssetData.Damages[i],
                    Skill = HitmarkAssetData.SkillName,
                    InstantVFXDamageType = HitmarkAssetData.InstantVFXDamageType,
                    HitmarkLevel = Level,
                    Attacker = Attacker,
                };

                // The reference value has to be chosen before ComputeByType because heal, restore
                // and cooldown read it. An entry linked to None carries the previous entry's value
                // forward.
                RefreshReferenceValue(HitmarkAssetData.Damages[i]);
                ComputeByType(HitmarkAssetData.Damages[i], ref damageResult);

                DamageResults.Add(damageResult);
            }
        }

        /// <summary>
        /// Fills DamageResults for a live hit. It checks crowd-control immunity once and rolls
        /// critical once for the whole hitmark. Then, for each entry, it copies target and Attacker
        /// context into a result, sets direction, computes the value by type and picks a damage
        /// VFX.
        /// </summary>
        public void Compute()
        {
            if (!DeterminCompute())
            {
                return;
            }

            ResetDamageResults();
            ApplySkillLevel();

            // Only the 'Immune' floating text this call spawns takes effect here. The returned
            // flag is not stored, and the entries below are computed whether or not the target
            // resisted.
            DetermineImmuneCC(HitmarkAssetData.IsCrowdControl);
            // One roll is shared by every entry, so all entries of a hitmark are critical together
            // or none are.
            var isCritical = DetermineCritical(HitmarkAssetData);

            for (int i = 0; i < HitmarkAssetData.Damages.Length; ++i)
            {
                // Every result of this hitmark copies the same target, collider index, entity,
                // projectile and critical flag. Only the asset differs between entries.
                var damageResult = new DamageResult()
                {
                    IsDodge = false,
                    IsCritical = isCritical,
                    Asset = HitmarkAssetData.Damages[i],
                    Skill = HitmarkAssetData.SkillName,
                    InstantVFXDamageType = HitmarkAssetData.InstantVFXDamageType,
                    HitmarkLevel = Level,
                    Attacker = Attacker,
                    AttackEntity = AttackEntity,
                    AttackProjectile = AttackProjectile,
                    TargetVital = TargetVital,
                    TargetVitalCollider = TargetVitalCollider,
                    TargetVitalColliderIndex = TargetVitalColliderIndex,
                };

                // The critical event is sent once per entry, before direction, damage value and
                // VFX are written, so listeners see the result without them.
                if (isCritical)
                {
                    GlobalEvent<DamageResult>.Send(GlobalEventType.PLAYER_CHARACTER_ATTACK_MONSTER_CRITICAL, damageResult);
                }

                // Direction is set before the type formula and VFX after it. The formulas read
                // neither field, so this order only matters to code reading the result later.
                SetDamageDirection(ref damageResult);

                // As in ComputeUI, the reference value is refreshed per entry immediately before
                // that entry's formula runs.
                RefreshReferenceValue(HitmarkAssetData.Damages[i]);
                ComputeByType(HitmarkAssetData.Damages[i], ref damageResult);

                SetDamageVFX(ref damageResult);

                DamageResults.Add(damageResult);
            }
        }

        /// <summary>
        /// Writes DamageValue, and ReducedDamageValue for the formulas, according to damage type.
        /// Cheat overrides run first and skip dodge and execution. Instant physical and magical
        /// hits check dodge, then execution, then compute; Grab skips execution. Over-time, heal,
        /// restore and cooldown types have no dodge or execution check. Charge, and any type not
        /// listed, leave DamageValue as constructed.
        /// </summary>
        private void ComputeByType(DamageAssetData damageAsset, ref DamageResult damageResult)
        {
            if (TryCheatDamage(damageAsset, ref damageResult))
            {
                return;
            }

            switch (damageAsset.DamageType)
            {
                case DamageTypes.Heal:
                case DamageTypes.HealOverTime:
                case DamageTypes.Restore:
                    ComputeVitalValue(damageAsset, ReferenceValue, ref damageResult);
                    return;

                case DamageTypes.CooldownTimeReduction:
                    CooldownTimeReduction(damageAsset, ref damageResult);
                    return;

                case DamageTypes.Physical:
                    // A dodge only sets IsDodge and leaves DamageValue at its default. Execution
                    // is checked only when the dodge check returns false.
                    if (DetermineDodge(damageResult))
                    {
                        damageResult.IsDodge = true;
                    }
                    else if (DetermineExecute(damageResult))
                    {
                        damageResult.DamageValue = float.MaxValue;
                    }
                    else
                    {
                        ComputePhysicalDamage(damageAsset, Level, ref damageResult);
                    }

                    return;

                // Grab uses the physical formula and physical damage rate but never executes, even
                // at low target life.
                case DamageTypes.Grab:
                    if (DetermineDodge(damageResult))
                    {
                        damageResult.IsDodge = true;
                    }
                    else
                    {
                        ComputePhysicalDamage(damageAsset, Level, ref damageResult);
                    }

                    return;

                // Bleed passes the Stack property, so stacks raise its multiplier. Instant
                // physical hits pass a stack of 0 inside their formula.
                case DamageTypes.BleedOverTime:
                    ComputePhysicalDamageOverTime(damageAsset, Level, Stack, ref damageResult);
                    return;

                // All elemental instant types share the magical path. Inside it, the element
                // decides the resistance stat and the element damage rate.
                case DamageTypes.Magical:
                case DamageTypes.Fire:
                case DamageTypes.Cold:
                case DamageTypes.Lightning:
                case DamageTypes.Poison:
                case DamageTypes.Darkness:
                case DamageTypes.Holy:
                    if (DetermineDodge(damageResult))
                    {
                        damageResult.IsDodge = true;
                    }
                    else if (DetermineExecute(damageResult))
                    {
                        damageResult.DamageValue = float.MaxValue;
                    }
                    else
                    {
                        ComputeMagicalDamage(damageAsset, Level, ref damageResult);
                    }

                    return;

                case DamageTypes.FireOverTime:
                case DamageTypes.ColdOverTime:
                case DamageTypes.LightningOverTime:
                case DamageTypes.PoisonOverTime:
                case DamageTypes.DarknessOverTime:
                case DamageTypes.HolyOverTime:
                    ComputeMagicalDamageOverTime(damageAsset, Level, Stack, ref damageResult);
                    return;

                // Execution entries need no dodge or life-rate check. They always write
                // float.MaxValue unless a cheat override ran first.
                case DamageTypes.Execution:
                    damageResult.DamageValue = float.MaxValue;
                    return;

                // Charge entries produce a result with no value written.
                case DamageTypes.Charge:
                    return;
            }
        }

        /// <summary>
        /// Applies debug settings from GameSetting, for damage types only. For a player Attacker,
        /// infinite damage writes float.MaxValue; otherwise percent damage writes a tenth of the
        /// result's target max life, so 500 max life gives 50. For a non-player Attacker, the
        /// one-damage setting writes 1. Returning true skips the normal formula. With no Attacker
        /// it returns false.
        /// </summary>
        private bool TryCheatDamage(DamageAssetData damageAsset, ref DamageResult damageResult)
        {
            if (Attacker != null && HitmarkEnumChecker.IsDamage(damageAsset.DamageType))
            {
                if (Attacker.IsPlayer)
                {
                    // Infinite damage is checked before percent damage, so it wins when both
                    // settings are on.
                    if (Singleton<GameSetting>.Instance.Cheat.InfinityDamage)
                    {
                        damageResult.DamageValue = float.MaxValue;
                        return true;
                    }
                    else if (Singleton<GameSetting>.Instance.Cheat.PercentDamage && damageResult.TargetVital != null)
                    {
                        // Percent damage needs the result's TargetVital. ComputeUI never sets it,
                        // so in that pass this branch falls through to the formula.
                        damageResult.DamageValue = damageResult.TargetVital.MaxLife * 0.1f;
                        return true;
                    }
                }
                else
                {
                    // Only entries with a non-zero damage ratio or fixed damage become 1. Entries
                    // with neither are left to the normal formula.
                    if (Singleton<GameSetting>.Instance.Cheat.ReceiveDamageOnlyOne)
                    {
                        if (!TSValueEx.IsZero(damageAsset.DamageRatio) || damageAsset.FixedDamage != 0)
                        {
                            damageResult.DamageValue = 1;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps one list instance for the lifetime of the calculator, creating it on first use.
        /// </summary>
        private void ResetDamageResults()
        {
            if (DamageResults == null)
            {
                DamageResults = new List<DamageResult>();
            }
            else
            {
                DamageResults.Clear();
            }
        }

        /// <summary>
        /// Replaces Level with the Attacker's level in the hitmark's skill. That happens only for a
        /// player Attacker, a hitmark with a skill name, and a skill that the Attacker's skill list
        /// finds. In every other case Level keeps whatever was set before.
        /// </summary>
        private void ApplySkillLevel()
        {
            if (Attacker == null)
            {
                return;
            }

            if (Attacker.IsPlayer == false)
            {
                return;
            }

            // Hitmarks without a skill keep the existing Level, which may be a value left from an
            // earlier hitmark.
            if (HitmarkAssetData.SkillName == SkillNames.None)
            {
                return;
            }

            // Finds the skill on the Attacker rather than in the static skill data, so the level
            // reflects what that character has learned.
            SkillEntity skill = Attacker.Skill.Find(HitmarkAssetData.SkillName);
            if (skill != null)
            {
                SetLevel(skill.Level);
                // The two branches differ only in the log language.
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress("Retrieves the level of skill ({0}) when calculating damage. Level: {1}", HitmarkAssetData.SkillName.ToLogString(), Level.ToSelectString());
                }
                else
                {
                    LogProgress("피해 계산시 기술({0})의 레벨을 불러옵니다. 레벨: {1}", HitmarkAssetData.SkillName.ToLogString(), Level.ToSelectString());
                }
            }
        }

        /// <summary>
        /// Null clears the target and any other value replaces it. The collider is set separately
        /// and is not cleared here.
        /// </summary>
        public void SetTargetVital(Vital vital)
        {
            if (vital != null)
            {
                _targetVital = vital;
            }
            else if (_targetVital != null)
            {
                _targetVital = null;
            }
        }

        public void SetTargetVitalCollider(Collider2D targetVitalCollider)
        {
            _targetVitalCollider = targetVitalCollider;
        }

        /// <summary>
        /// The three reference setters store their arguments as floats. RefreshReferenceValue
        /// copies one of them into ReferenceValue depending on each entry's link type, so they must
        /// be set before Compute.
        /// </summary>
        public void SetManaCostRefrenceValue(int manaCost)
        {
            ManaCostReferenceValue = manaCost;
        }

        public void SetDamageRefrenceValue(int damageValue)
        {
            DamageReferenceValue = damageValue;
        }

        public void SetCooldownRefrenceValue(float cooldownTime)
        {
            CooldownReferenceValue = cooldownTime;
        }

        /// <summary>
        /// Needs HitmarkAssetData set first. With a positive hitmark rate r and n hits, the offset
        /// is (1 − r)^n − 1. For r = 0.1 and n = 3 that is 0.729 − 1 = −0.271, so a damage ratio of
        /// 1.5 becomes 1.229. n = 0 gives 0, and a rate of 0 or below gives 0.
        /// </summary>
        public void SetDecrescenceRate(int hitCountAtTime)
        {
            if (HitmarkAssetData.DecrescenceRate > 0)
            {
                // MathF.Pow on a base of 1 − r gives a shrinking remainder for each extra hit in
                // the same moment. Subtracting 1 turns that remainder into an offset to add rather
                // than a factor to multiply.
                DecrescenceRate = MathF.Pow(
                    1 - HitmarkAssetData.DecrescenceRate,
                    hitCountAtTime) - 1;
            }
            else
            {
                DecrescenceRate = 0f;
            }
        }

        public void SetLevel(int level)
        {
            Level = level;
        }

        /// <summary>
        /// Projectile facing wins over Attacker facing. With no target, or with neither a
        /// projectile nor an Attacker, DamageDirection keeps its previous value.
        /// </summary>
        private void SetDamageDirection(ref DamageResult damageResult)
        {
            // No direction is set for results without a target vital.
            if (TargetVital != null)
            {
                if (AttackProjectile != null)
                {
                    if (AttackProjectile.IsAttackingRight)
                    {
                        damageResult.DamageDirection = Vector3.right;
                    }
                    else
                    {
                        damageResult.DamageDirection = Vector3.left;
                    }
                }
                else if (Attacker != null)
                {
                    if (Attacker.IsFacingRight)
                    {
                        damageResult.DamageDirection = Vector3.right;
                    }
                    else
                    {
                        damageResult.DamageDirection = Vector3.left;
                    }
                }
            }
        }

        /// <summary>
        /// With one prefab it is used directly. With several, TSRandomEx picks an index per entry,
        /// so entries of one hitmark can show different effects. When the array check fails the
        /// field is left as it was.
        /// </summary>
        private void SetDamageVFX(ref DamageResult damageResult)
        {
            if (DataValidator.IsValidArray(HitmarkAssetData.DamageVFXPrefabs))
            {
                if (HitmarkAssetData.DamageVFXPrefabs.Length == 0)
                {
                    damageResult.DamageVFXPrefab = null;
                }
                else if (HitmarkAssetData.DamageVFXPrefabs.Length == 1)
                {
                    damageResult.DamageVFXPrefab = HitmarkAssetData.DamageVFXPrefabs[0];
                }
                else
                {
                    // The index is drawn between 0 and the array length and used directly as the
                    // array index.
                    int index = TSRandomEx.Range(0, HitmarkAssetData.DamageVFXPrefabs.Length);
                    damageResult.DamageVFXPrefab = HitmarkAssetData.DamageVFXPrefabs[index];
                }
            }
        }

        /// <summary>
        /// Picks the quantity that the heal, restore and cooldown formulas scale, using the entry's
        /// LinkedDamageType. The recovery, life and resource cases read Attacker and its vital
        /// directly, and the target cases read TargetVital directly, so those link types need that
        /// side set. None keeps the current ReferenceValue. An unlisted type resets it to 0 and
        /// logs an error.
        /// </summary>
        public void RefreshReferenceValue(DamageAssetData damageAsset)
        {
            switch (damageAsset.LinkedDamageType)
            {
                case LinkedDamageTypes.Attack:
                    ReferenceValue = DamageReferenceValue;
                    LogProgress("피해량을 참조값을 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.ResourceCost:
                    ReferenceValue = ManaCostReferenceValue;
                    LogProgress("전투 자원 소모량을 참조값을 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.ArmorOfAttacker:
                    ReferenceValue = FindAttackerCalculateStatValue(StatNames.Armor);
                    LogProgress("공격자의 방어력을 참조값으로 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                // Recovery is the flat recovery stat times the recovery rate stat, so 10 × 1.5 =
                // 15.
                case LinkedDamageTypes.ResourceRecoveryOnHit:
                    ReferenceValue = FindAttackerStatValue(StatNames.ResourceRecoveryOnHit);
                    ReferenceValue *= FindAttackerStatValue(StatNames.ResourceRecoveryOnHitRate);

                    // A Berserk resource scales the recovery to a fifth, so 15 becomes 3. The lock
                    // check below then runs after both steps.
                    if (Attacker.MyVital.ResourceType == VitalResourceTypes.Berserk)
                    {
                        ReferenceValue *= 0.2f;
                    }

                    // A lock stat of exactly 1 zeroes the value and skips the normal progress log.
                    if (Attacker.Stat.FindValue(StatNames.LockResourceRecoveryOnHit) == 1)
                    {
                        ReferenceValue = 0;
                        LogProgress("적중 시 자원 회복이 제한되어 있습니다.");
                        break;
                    }

                    LogProgress("전투자원 참조값을 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.CurrentLifeOfAttacker:
                    ReferenceValue = Attacker.CurrentLife;
                    LogProgress("공격자의 현재 생명력을 참조값으로 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.MaxLifeOfAttacker:
                    ReferenceValue = Attacker.MaxLife;
                    LogProgress("공격자의 최대 생명력을 참조값으로 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.CurrentLifeOfTarget:
                    ReferenceValue = TargetVital.CurrentLife;
                    LogProgress("피격자의 현재 생명력을 참조값으로 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.MaxLifeOfTarget:
                    ReferenceValue = TargetVital.MaxLife;
                    LogProgress("피격자의 최대 생명력을 참조값으로 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.CurrentResourceOfAttacker:
                    // Reads the Berserk resource specifically, whatever resource type the Attacker
                    // uses.
                    ReferenceValue = Attacker.MyVital.GetCurrent(VitalResourceTypes.Berserk);
                    LogProgress("공격자의 현재 광기를 참조값으로 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.SkillCooldownTime:
                    ReferenceValue = CooldownReferenceValue;
                    LogProgress("기술의 재사용 대기시간을 참조값으로 설정합니다. Value: {0}", ReferenceValue.ToSelectString());
                    break;

                case LinkedDamageTypes.None:
                    break;

                // The value is set to 0 before logging, so the message always reports 0 as the
                // reference value.
                default:
                    ReferenceValue = 0;
                    LogError("참조값을 설정할 수 없습니다. 참조피해타입: {0}, 참조값: {1}", damageAsset.LinkedDamageType, ReferenceValue.ToSelectString());
                    break;
            }
        }

        /// <summary>
        /// Returns false for entries marked IgnoreDodge and for results without a target character.
        /// Otherwise it compares the target's calculated dodge chance with a random float: with a
        /// 0.25 chance, a roll of 0.1 dodges and 0.3 does not. A dodge spawns floating text on the
        /// target and sends the dodge event with the result as it stands.
        /// </summary>
        private bool DetermineDodge(DamageResult damageResult)
        {
            if (damageResult.Asset.IgnoreDodge)
            {
                return false;
            }

            if (damageResult.TargetCharacter == null)
            {
                return false;
            }

            // Uses the calculated value of the dodge stat, read directly from the target's stat
            // container.
            float dodgeChance = damageResult.TargetCharacter.Stat.FindCalculateValue(StatNames.DodgeChance);
            if (TSRandomEx.GetFloatValue() < dodgeChance)
            {
                SpawnFloatyText(JsonDataManager.FindStringClone("Dodge"));
                GlobalEvent<DamageResult>.Send(GlobalEventType.PLAYER_CHARACTER_DODGE, damageResult);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks in this order: not a crowd-control hitmark, no target, the player-only cheat, the
        /// target's IgnoreCrowdControl flag, then the immune stat. Each of the last three spawns
        /// the 'Immune' text and returns true, so at most one text appears per hitmark.
        /// </summary>
        private bool DetermineImmuneCC(bool isCrowdControl)
        {
            if (isCrowdControl == false)
            {
                return false;
            }

            if (TargetCharacter == null)
            {
                return false;
            }

            if (TargetCharacter.IsPlayer)
            {
                if (Singleton<GameSetting>.Instance.Cheat.NotCrowdControl)
                {
                    SpawnFloatyText(JsonDataManager.FindStringClone("Immune"));
                    return true;
                }
            }

            if (TargetCharacter.IgnoreCrowdControl)
            {
                SpawnFloatyText(JsonDataManager.FindStringClone("Immune"));
                return true;
            }

            // Any positive value of the immune stat counts as full immunity; its size is not used.
            float crowdControlResistanceRate = FindTargetStatValue(StatNames.CrowdControlImmune);
            if (crowdControlResistanceRate > 0)
            {
                SpawnFloatyText(JsonDataManager.FindStringClone("Immune"));
                return true;
            }

            return false;
        }

        /// <summary>
        /// If any entry is not instant damage, the hitmark can crit only when TryCriticalable
        /// allows it. Next, the player cheat forces a crit. Otherwise the chance is the Attacker's
        /// rate plus skill, missing-vital and incapacitated bonuses, plus the target's received
        /// rate, capped at the game maximum. For example, 0.2 + 0.05 + 0.1 + 0.05 = 0.4 under a 0.5
        /// cap, and a roll of 0.33 crits.
        /// </summary>
        private bool DetermineCritical(HitmarkAssetData hitmarkAssetData)
        {
            // TryCriticalable ignores the index, so one non-instant entry without permission is
            // enough to end the roll with no critical.
            for (int i = 0; i < hitmarkAssetData.Damages.Length; ++i)
            {
                if (HitmarkEnumChecker.IsInstantDamage(hitmarkAssetData.Damages[i].DamageType) == false)
                {
                    if (TryCriticalable(hitmarkAssetData) == false)
                    {
                        return false;
                    }
                }
            }

            // The cheat flag is tested first, so Attacker is read here only when the cheat is on.
            if (Singleton<GameSetting>.Instance.Cheat.FixedCritical && Attacker.IsPlayer)
            {
                LogInfo("치트를 통해 치명타를 적용합니다.");
                return true;
            }

            // The Attacker's chance uses the calculated stat value, while the target's received
            // chance uses the stored value.
            float criticalChanceRate = FindAttackerCalculateStatValue(StatNames.CriticalChanceRate);
            float targetCritialChanceRate = FindTargetStatValue(StatNames.TargetCriticalChanceRate);

            criticalChanceRate += GetCriticalChanceWithSkill(hitmarkAssetData.SkillName);
            criticalChanceRate += GetCriticalChanceOnMissingVital();

            // The incapacitated bonus looks only at the first damage entry's type, so a hitmark
            // whose first entry is not Physical never gets it.
            if (TargetCharacter != null)
            {
                if (TargetCharacter.Buff.ContainsStateEffect(StateEffects.Incapacitated))
                {
                    bool isPhysicalDamage = false;

                    if (DataValidator.IsValid(hitmarkAssetData.Damages))
                    {
                        if (hitmarkAssetData.Damages[0].DamageType == DamageTypes.Physical)
                        {
                            isPhysicalDamage = true;
                        }
                    }

                    if (isPhysicalDamage)
                    {
                        float randAddCritRate = FindAttackerStatValue(StatNames.PhysicalCriticalChanceRateToIncapacitatedEnemies);
                        criticalChanceRate += randAddCritRate;

                        LogProgress("행동 불가 적에게 물리 공격 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", randAddCritRate.GetPercentString(true));
                    }
                }
            }

            GameDefineAsset gameDefineAsset = ScriptableDataManager.GetGameDefine();
            float finalCriticalChanceRate = criticalChanceRate + targetCritialChanceRate;

            // The cap is applied after the target's received rate is added, so it limits the
            // combined chance.
            if (finalCriticalChanceRate > gameDefineAsset.MAX_CRITICAL_CHANCE_RATE)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
                {
                    LogInfo("최대 치명타 확률을 초과하여 최대 치명타확률을 적용합니다. {0} ▶ {1}", finalCriticalChanceRate.GetPercentString(), gameDefineAsset.MAX_CRITICAL_CHANCE_RATE.GetPercentString());
                }
                else
                {
                    LogInfo("Exceeds the maximum critical chance and applies the maximum critical chance. {0} ▶ {1}", finalCriticalChanceRate.GetPercentString(), gameDefineAsset.MAX_CRITICAL_CHANCE_RATE.GetPercentString());
                }

                finalCriticalChanceRate = gameDefineAsset.MAX_CRITICAL_CHANCE_RATE;
            }

            // A final chance of 0 or below never crits, whatever the roll.
            float rand = TSRandomEx.GetFloatValue();
            if (finalCriticalChanceRate > 0 && rand < finalCriticalChanceRate)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogInfo("Applying critical hit. Crit chance: {0} \n Calculated probability: {1}, Target receives: {2}", finalCriticalChanceRate.GetPercentString(0f), criticalChanceRate.GetPercentString(0f), targetCritialChanceRate.GetPercentString(0f));
                }
                else
                {
                    LogInfo("치명타를 적용합니다. 치명타확률: {0} \n 계산식 확률: {1}, 타겟이 받는 확률: {2}", finalCriticalChanceRate.GetPercentString(0f), criticalChanceRate.GetPercentString(0f), targetCritialChanceRate.GetPercentString(0f));
                }

                return true;
            }
            else
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogInfo("Does not apply critical hit. Critical Chance: {0} \n Calculated probability: {1}, Target receives: {2}", finalCriticalChanceRate.GetPercentString(0f), criticalChanceRate.GetPercentString(0f), targetCritialChanceRate.GetPercentString(0f));
                }
                else
                {
                    LogInfo("치명타를 적용하지 않습니다. 치명타확률: {0} \n 계산식 확률: {1}, 타겟이 받는 확률: {2}", finalCriticalChanceRate.GetPercentString(0f), criticalChanceRate.GetPercentString(0f), targetCritialChanceRate.GetPercentString(0f));
                }
            }

            return false;
        }

        /// <summary>
        /// Executes when the target's life rate is at or below the entry's threshold. With a
        /// threshold of 0.2, a target at 0.15 or exactly 0.2 is executed and gets float.MaxValue. A
        /// result without a target vital is never executed.
        /// </summary>
        private bool DetermineExecute(DamageResult damageResult)
        {
            if (damageResult.TargetVital != null)
            {
                if (damageResult.TargetVital.LifeRate <= damageResult.Asset.ExecutionConditionalTargetLifeRate)
                {
                    LogInfo("피해량 계산 시 처형을 적용합니다. 피격자의 생명력 비율:{0}, 처형의 조건 생명력 비율:{1}", damageResult.TargetVital.LifeRate.GetPercentString(), damageResult.Asset.ExecutionConditionalTargetLifeRate.GetPercentString());
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds critical-chance bonuses for specific skills, at most one named-skill branch, then a
        /// category bonus for core or power skills. Both parts can apply to the same skill. Returns
        /// 0 for no skill name or invalid skill data.
        /// </summary>
        private float GetCriticalChanceWithSkill(SkillNames skillName)
        {
            if (skillName == SkillNames.None)
            {
                return 0f;
            }

            float addCriticalRate = 0f;
            var skillData = JsonDataManager.FindSkillDataClone(skillName);

            if (DataValidator.IsValid(skillData) == false)
            {
                return 0f;
            }

            if (skillData.Name == SkillNames.FrostSlash)
            {
                var skillValue = FindAttackerStatValue(StatNames.CriticalChanceRateOfFrostSlash);

                if (TSValueEx.IsZero(skillValue) == false)
                {
                    addCriticalRate += skillValue;
                    LogProgress("마검사 핵심 기술 [서리 베기]의 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", skillValue.GetPercentString(true));
                }
            }
            else if (skillData.Name == SkillNames.FranticWirlwind)
            {
                var skillValue = FindAttackerStatValue(StatNames.CriticalFranticWirlwind);

                if (TSValueEx.IsZero(skillValue) == false)
                {
                    addCriticalRate += skillValue;
                    LogProgress("광전사 강한 기술 [광란의 회오리]의 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", skillValue.GetPercentString(true));
                }
            }
            else if (skillData.Name == SkillNames.CruelStrike)
            {
                var skillValue = FindAttackerStatValue(StatNames.WrathfulCruelStrike);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    // Scales the stat by the Attacker's resource rate, so a 0.2 stat at half
                    // resource adds 0.1 and an empty resource adds nothing.
                    if (TSValueEx.IsZero(Attacker.MyVital.ResourceRate) == false)
                    {
                        skillValue = skillValue * Attacker.MyVital.ResourceRate;
                        addCriticalRate += skillValue;
                        LogProgress("광전사 강한 기술 [잔혹한 타격]의 현재 자원 비례 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", skillValue.GetPercentString(true));
                    }
                }
            }
            else if (skillData.Name == SkillNames.SpinRend)
            {
                // The same stat is also added to critical damage for the SpinRend hitmarks in
                // CalculateCriticalDamageMultiplier, so one stat raises both chance and damage.
                if (ContainsTargetCharacterStateEffect(StateEffects.Vulnerable)
                    || ContainsTargetCharacterStateEffect(StateEffects.EnhancedVulnerable))
                {
                    var skillValue = FindAttackerStatValue(StatNames.CriticalChanceRateOfSpinRendToVulnerableEnemies);
                    addCriticalRate += skillValue;

                    LogProgress("취약 상태의 적에게 광전사의 핵심기술 [회전 분쇄]의 추가 치명타 확률({0})을 적용합니다.", skillValue.GetPercentString(true));
                }
            }

            // Category bonuses apply after the named-skill branch, so a named core skill can
            // collect both.
            if (skillData.Category == SkillCategories.Core)
            {
                var skillValue = FindAttackerStatValue(StatNames.CriticalChanceRateOfCoreSkill);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    addCriticalRate += skillValue;
                    LogProgress("핵심 기술의 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", skillValue.GetPercentString(true));
                }

                // The bleeding bonus applies to core skills only and stacks with the general core
                // bonus.
                if (ContainsTargetCharacterStateEffect(StateEffects.Bleeding))
                {
                    skillValue = FindAttackerStatValue(StatNames.CriticalChanceRateOfCoreSkillToBleedingEnemies);
                    if (TSValueEx.IsZero(skillValue) == false)
                    {
                        addCriticalRate += skillValue;
                        LogProgress("출혈 중인 적에게 핵심 기술의 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", skillValue.GetPercentString(true));
                    }
                }
            }
            else if (skillData.Category == SkillCategories.Power)
            {
                var skillValue = FindAttackerStatValue(StatNames.CriticalChanceRateOfPowerSkill);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    addCriticalRate += skillValue;
                    LogProgress("강한 기술의 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", skillValue.GetPercentString(true));
                }
            }

            return addCriticalRate;
        }

        /// <summary>
        /// The bonus grows with what the Attacker is missing: a 0.3 stat at 40% life adds 0.3 × 0.6
        /// = 0.18, and at full life it adds nothing. The resource bonus works the same way with the
        /// resource rate. Without an Attacker it returns 0.
        /// </summary>
        private float GetCriticalChanceOnMissingVital()
        {
            float addCriticalRate = 0f;

            if (Attacker != null)
            {
                var rate = FindAttackerStatValue(StatNames.CriticalChanceRateOnMissingLife);
                if (TSValueEx.IsZero(rate) == false)
                {
                    rate = rate * (1f - Attacker.MyVital.LifeRate);
                    addCriticalRate += rate;
                    LogProgress("잃은 생명력 비례 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", rate.GetPercentString(true));
                }

                float fervorRate = FindAttackerStatValue(StatNames.CriticalChanceRateOnMissingResource);
                if (TSValueEx.IsZero(fervorRate) == false)
                {
                    fervorRate = fervorRate * (1f - Attacker.MyVital.ResourceRate);
                    addCriticalRate += fervorRate;
                    LogProgress("잃은 자원 비례 추가 치명타 확률을 적용합니다. 치명타 확률: {0}", fervorRate.GetPercentString(true));
                }
            }

            return addCriticalRate;
        }

        /// <summary>
        /// Only the Jolted hitmark, with the Attacker's JoltedCriticalHit stat equal to 1, may crit
        /// while it has non-instant entries. It reads Attacker directly.
        /// </summary>
        private bool TryCriticalable(HitmarkAssetData hitmarkAssetData)
        {
            if (hitmarkAssetData.Name == HitmarkNames.Jolted)
            {
                if (Attacker.Stat.FindValueToInt(StatNames.JoltedCriticalHit) == 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Needs a target vital for placement. The text is spawned on the vital's transform and
        /// started facing right.
        /// </summary>
        private void SpawnFloatyText(string content)
        {
            if (TargetVital == null)
            {
                return;
            }

            UIFloatyText floatyText = ResourcesManager.SpawnFloatyText(content, TargetVital.transform);
            if (floatyText != null)
            {
                floatyText.SetFacingRight(true);
                floatyText.StartMove();
            }
        }

        /// <summary>
        /// The log helpers prefix messages with the hitmark name when HitmarkAssetData is set.
        /// Progress and Info skip the prefix otherwise. Warning and Error always append a comma,
        /// producing just ', ' when the hitmark is null. Error is written without the damage log
        /// tag.
        /// </summary>
        protected void LogProgress(string format, params object[] args)
        {
            if (HitmarkAssetData != null)
            {
                string prefix = HitmarkAssetData.Name.ToLogString() + ", ";
                Log.Progress(LogTags.Damage, prefix + format, args);
            }
            else
            {
                Log.Progress(LogTags.Damage, format, args);
            }
        }

        protected void LogInfo(string format, params object[] args)
        {
            if (HitmarkAssetData != null)
            {
                string prefix = HitmarkAssetData.Name.ToLogString() + ", ";
                Log.Info(LogTags.Damage, prefix + format, args);
            }
            else
            {
                Log.Info(LogTags.Damage, format, args);
            }
        }

        protected void LogWarning(string format, params object[] args)
        {
            // The null-conditional turns a missing hitmark into an empty name before the comma is
            // appended.
            string prefix = HitmarkAssetData?.Name.ToLogString() + ", ";
            Log.Warning(LogTags.Damage, prefix + format, args);
        }

        private void LogError(string format, params object[] args)
        {
            string prefix = HitmarkAssetData?.Name.ToLogString() + ", ";
            Log.Error(prefix + format, args);
        }

        /// <summary>
        /// The stat helpers read from the relevant character: with the character present they
        /// return its stored (FindValue) or calculated (FindCalculateValue) value. Without it they
        /// return the stat table's default, or 0 when the stat has no valid data. The Attacker
        /// helpers follow Attacker and the target helpers follow TargetCharacter.
        /// </summary>
        private float FindAttackerStatValue(StatNames statName)
        {
            if (Attacker != null)
            {
                return Attacker.Stat.FindValue(statName);
            }

            StatData statData = JsonDataManager.FindStatDataClone(statName);
            if (DataValidator.IsValid(statData))
            {
                return statData.DefaultValue;
            }

            return 0f;
        }

        private float FindAttackerCalculateStatValue(StatNames statName)
        {
            if (Attacker != null)
            {
                return Attacker.Stat.FindCalculateValue(statName);
            }

            StatData statData = JsonDataManager.FindStatDataClone(statName);
            if (DataValidator.IsValid(statData))
            {
                return statData.DefaultValue;
            }

            return 0f;
        }

        private float FindTargetStatValue(StatNames statName)
        {
            if (TargetCharacter != null)
            {
                return TargetCharacter.Stat.FindValue(statName);
            }

            StatData statData = JsonDataManager.FindStatDataClone(statName);
            if (DataValidator.IsValid(statData))
            {
                return statData.DefaultValue;
            }

            return 0f;
        }

        private float FindTargetCalculateStatValue(StatNames statName)
        {
            if (TargetCharacter != null)
            {
                return TargetCharacter.Stat.FindCalculateValue(statName);
            }

            StatData statData = JsonDataManager.FindStatDataClone(statName);
            if (DataValidator.IsValid(statData))
            {
                return statData.DefaultValue;
            }

            return 0f;
        }

        /// <summary>
        /// Returns false when there is no target character, so state-dependent bonuses stay off for
        /// targets without an owner.
        /// </summary>
        private bool ContainsTargetCharacterStateEffect(StateEffects stateEffect)
        {
            return TargetCharacter != null && TargetCharacter.Buff.ContainsStateEffect(stateEffect);
        }

        /// <summary>
        /// The legendary loaders read the runeword option equipped for this hitmark in the selected
        /// profile's inventory, returning 0 when none is equipped. The ratio and vital formulas use
        /// them only when the entry's matching minimum field is positive.
        /// </summary>
        private float LoadDamageRatioOfLegendary(HitmarkNames hitmarkName)
        {
            RunewordOption runewordOption = ProfileInfo.Inventory.GetEquipedRunewordOption(hitmarkName);
            if (runewordOption != null)
            {
                return runewordOption.DamageRatio;
            }

            return 0f;
        }

        private float LoadFixedDamageOfLegendary(HitmarkNames hitmarkName)
        {
            RunewordOption runewordOption = ProfileInfo.Inventory.GetEquipedRunewordOption(hitmarkName);
            if (runewordOption != null)
            {
                return runewordOption.FixedDamage;
            }

            return 0f;
        }

        private float LoadLinkedMagnificationOfLegendary(HitmarkNames hitmarkName)
        {
            RunewordOption runewordOption = ProfileInfo.Inventory.GetEquipedRunewordOption(hitmarkName);
            if (runewordOption != null)
            {
                return runewordOption.LinkedMagnification;
            }

            return 0f;
        }

        #region 공격력 및 피해량 계수

        /// <summary>
        /// Returns 0 without an Attacker, which makes the ratio part of physical damage 0 and
        /// leaves only fixed damage.
        /// </summary>
        private float CalculatePhysicalAttack()
        {
            if (Attacker != null)
            {
                return Attacker.Stat.CalculateTotalPhysicalAttack();
            }

            return 0f;
        }

        /// <summary>
        /// Chooses the ratio in priority order. A positive MinDamageRatio takes the equipped
        /// runeword ratio (0 if none). Otherwise a level above 1 takes the level-scaled ratio, and
        /// level 1 takes the base ratio. DecrescenceRate is added last, so a base of 1.2 with
        /// −0.271 becomes 0.929. The log shows the asset's base and growth values, not the runeword
        /// ratio.
        /// </summary>
        private float CalculatePhysicalDamageRatio(DamageAssetData damageAssetData, int hitmarkLevel)
        {
            float damageRatio;
            if (damageAssetData.MinDamageRatio > 0f)
            {
                damageRatio = LoadDamageRatioOfLegendary(damageAssetData.Hitmark);
            }
            else if (hitmarkLevel > 1)
            {
                damageRatio = damageAssetData.DamageRatio.GetValueByLevel(damageAssetData.DamageRatioByLevel, hitmarkLevel);
            }
            else
            {
                damageRatio = damageAssetData.DamageRatio;
            }

            // The offset is added even to a runeword ratio, and a large enough negative offset can
            // take the ratio below 0.
            if (TSValueEx.IsZero(DecrescenceRate) == false)
            {
                damageRatio += DecrescenceRate;
            }

            string format;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                format = "Calculate the attacker's physical damage coefficient. physical Attack Damage Factor ({0}), physical Attack Damage Growth Factor ({1}), Hitmark Level ({2}), Damage diminishing returns ({3}) => {4}";
            }
            else
            {
                format = "공격자의 물리 공격력 계수를 계산합니다. 마법 공격력 계수({0}), 마법 공격력 성장 계수({1}), 히트마크 레벨({2}), 피해 점감({3}) => {4}";
            }

            LogProgress(format, damageAssetData.DamageRatio.GetPercentString(1f),
                                damageAssetData.DamageRatioByLevel.GetPercentString(1f),
                                ((float)hitmarkLevel).GetValueString(hitmarkLevel > 1),
                                DecrescenceRate.GetPercentString(0f),
                                damageRatio.GetPercentString(1f));

            return damageRatio;
        }

        /// <summary>
        /// Uses the same ratio choice as the physical version; only the log text differs.
        /// </summary>
        private float CalculateMagicalDamageRatio(DamageAssetData damageAssetData, int hitmarkLevel)
        {
            float damageRatio;
            if (damageAssetData.MinDamageRatio > 0f)
            {
                damageRatio = LoadDamageRatioOfLegendary(damageAssetData.Hitmark);
            }
            else if (hitmarkLevel > 1)
            {
                damageRatio = damageAssetData.DamageRatio.GetValueByLevel(damageAssetData.DamageRatioByLevel, hitmarkLevel);
            }
            else
            {
                damageRatio = damageAssetData.DamageRatio;
            }

            if (TSValueEx.IsZero(DecrescenceRate) == false)
            {
                damageRatio += DecrescenceRate;
            }

            string format;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                format = "Calculate the attacker's magic damage coefficient. Magical Attack Damage Factor ({0}), Magical Attack Damage Growth Factor ({1}), Hitmark Level ({2}), Damage diminishing returns ({3}) => {4}";
            }
            else
            {
                format = "공격자의 마법 공격력 계수를 계산합니다. 마법 공격력 계수({0}), 마법 공격력 성장 계수({1}), 히트마크 레벨({2}), 피해 점감({3}) => {4}";
            }

            LogProgress(format, damageAssetData.DamageRatio.GetPercentString(1f),
                                damageAssetData.DamageRatioByLevel.GetPercentString(1f),
                                ((float)hitmarkLevel).GetValueString(hitmarkLevel > 1),
                                DecrescenceRate.GetPercentString(0f),
                                damageRatio.GetPercentString(1f));

            return damageRatio;
        }

        /// <summary>
        /// Gives flat bonus damage from the hitmark's additional-damage entries marked Fixed.
        /// Entries whose condition skill has not been learned are skipped. Each qualifying entry
        /// assigns result rather than adding to it, so the return value comes from the last entry
        /// that reaches the switch. Stat entries use the stat's excess over its default: 150 with a
        /// default of 100 and magnification 0.4 gives 20.
        /// </summary>
        private float CalculateAdditionalDamage(DamageResult damageResult, int hitmarkLevel)
        {
            // Looks the hitmark up again by the result's hitmark name and reads its Data without a
            // null check.
            var additionalDamages = ScriptableDataManager.FindHitmark(damageResult.HitmarkName).Data.AdditionalDamages;

            if (DataValidator.IsValid(additionalDamages) == false)
            {
                return 0f;
            }

            float result = 0f;
            for (int i = 0; i < additionalDamages.Length; ++i)
            {
                if (additionalDamages[i].Application != AdditionalDamageApplications.Fixed)
                {
                    continue;
                }

                // When a condition skill is set, the result's Attacker skills are read without a
                // null check.
                if (additionalDamages[i].ConditionSkill != SkillNames.None && damageResult.Attacker.Skill.CheckLearned(additionalDamages[i].ConditionSkill) == false)
                {
                    continue;
                }

                switch (additionalDamages[i].AdditionalDamageType)
                {
                    case AdditionalDamageTypes.StatOfAttacker:
                        {
                            var statName = additionalDamages[i].StatNameForStatProportionalDamage;
                            if (statName == StatNames.None)
                            {
                                continue;
                            }

                            var statData = JsonDataManager.FindStatDataClone(statName);
                            if (DataValidator.IsValid(statData) == false)
                            {
                                continue;
                            }

                            // Subtracting the default means only stat points above the base value
                            // produce damage. A stat at its default gives 0.
                            var value = FindAttackerStatValue(statName) - statData.DefaultValue;
                            var magnification = additionalDamages[i].GetMagnification(hitmarkLevel);

                            result = value * magnification;

                            _stringBuilder.Append("능력치 비례 추가 피해량을 계산합니다.");
                            _stringBuilder.Append(" 능력치 이름(" + statName.ToLogString() + ")");
                            _stringBuilder.Append(", 능력치 값(" + value.GetValueString(0f) + ")");
                            _stringBuilder.Append("* 능력치 비율(" + magnification.GetPercentString(1f) + ") ");
                            _stringBuilder.AppendLine("= 최종 능력치 비례 추가 피해량:(" + result.GetValueString(1f) + ")");
                            break;
                        }

                    // The life-based entries read Attacker directly rather than the result's
                    // Attacker. Their text is appended only when the result is positive.
                    case AdditionalDamageTypes.CurrentLifeOfAttacker:
                        {
                            float currentLife = Attacker.MyVital.CurrentLife;
                            float magnification = additionalDamages[i].GetMagnification(hitmarkLevel);

                            result = currentLife * magnification;
                            if (result > 0f)
                            {
                                _stringBuilder.Append("현재 생명력 비례 추가 피해량을 계산합니다.");
                                _stringBuilder.Append("공격자의 현재 생명력: " + currentLife.GetValueString());
                                _stringBuilder.Append(" * 생명력 피해 계수: " + magnification.GetPercentString(0f));
                                _stringBuilder.AppendLine(" = 현재 생명력 비례 추가 피해: " + result.GetValueString());
                            }

                            break;
                        }

                    case AdditionalDamageTypes.MaxLifeOfAttacker:
                        {
                            float maxLife = Attacker.MyVital.MaxLife;
                            float magnification = additionalDamages[i].GetMagnification(hitmarkLevel);

                            result = maxLife * magnification;
                            if (result > 0f)
                            {
                                _stringBuilder.Append("최대 생명력 비례 피해량을 계산합니다.");
                                _stringBuilder.Append("공격자의 최대 생명력: " + maxLife.GetValueString());
                                _stringBuilder.Append(" * 생명력 피해 계수: " + magnification.GetPercentString(0f));
                                _stringBuilder.AppendLine(" = 최대 생명력 비례 추가 피해: " + result.GetValueString());
                            }

                            break;
                        }
                }
            }

            return result;
        }

        #endregion

        #region 피해량 증폭

        /// <summary>
        /// Multiplies eight factors, each of which is 1 when its condition does not apply. For
        /// example, skill 1.1 × damage type 1.2 × critical 1.5 = 1.98. Because the critical factor
        /// is applied here, after fixed damage is added, a critical hit also multiplies fixed
        /// damage.
        /// </summary>
        private float CalculateDamageAmplification(DamageAssetData damageAssetData, DamageResult damageResult)
        {
            float damageAmplification = 1f;

            damageAmplification *= GetDamageAmplificationBySkill(damageResult);
            damageAmplification *= GetDamageAmplificationByHitmark(damageAssetData);
            damageAmplification *= GetDamageAmplificationByDamageType(damageResult);
            damageAmplification *= GetDamageAmplificationByTick(damageResult);
            damageAmplification *= GetDotDamageAmplificationByDamageType(damageResult);
            damageAmplification *= GetDotDamageAmplificationBySkillCategory(damageResult);
            damageAmplification *= GetCriticalDamageMultiplier(damageResult);
            damageAmplification *= GetDamageAmplificationFromTarget(damageResult);

            return damageAmplification;
        }

        /// <summary>
        /// Over-time types never take the critical multiplier, even when the hitmark rolled
        /// critical.
        /// </summary>
        private float GetCriticalDamageMultiplier(DamageResult damageResult)
        {
            if (damageResult.IsCritical && HitmarkEnumChecker.IsDamageOverTime(damageResult.DamageType) == false)
            {
                return CalculateCriticalDamageMultiplier(damageResult);
            }

            return 1f;
        }

        /// <summary>
        /// Applies only to the OrbOfFire hitmark. The value is read from the target's stats and
        /// used only when it differs from 1.
        /// </summary>
        private float GetDamageAmplificationByHitmark(DamageAssetData damageAssetData)
        {
            if (damageAssetData.Hitmark == HitmarkNames.OrbOfFire)
            {
                float statValue = FindTargetStatValue(StatNames.TargetOrbOfFireDamageAmplification);
                if (TSValueEx.IsEqual(statValue, 1f) == false)
                {
                    LogDamageAmplificationByStat(StatNames.TargetOrbOfFireDamageAmplification, statValue);
                    return statValue;
                }
            }

            return 1f;
        }

        /// <summary>
        /// Covers fire, lightning, poison and bleed over time; cold, darkness and holy over time
        /// get 1. The Attacker's and the target's stats multiply together, so 1.2 × 1.1 = 1.32.
        /// </summary>
        private float GetDotDamageAmplificationByDamageType(DamageResult damageResult)
        {
            float result = 1f;

            switch (damageResult.DamageType)
            {
                case DamageTypes.FireOverTime:
                case DamageTypes.LightningOverTime:
                case DamageTypes.PoisonOverTime:
                case DamageTypes.BleedOverTime:
                    {
                        float statValue = FindAttackerStatValue(StatNames.DotDamageAmplification);
                        if (TSValueEx.IsEqual(statValue, 1f) == false)
                        {
                            LogDamageAmplificationByStat(StatNames.DotDamageAmplification, statValue);
                            result *= statValue;
                        }

                        statValue = FindTargetStatValue(StatNames.TakeDotDamageAmplification);
                        if (TSValueEx.IsEqual(statValue, 1f) == false)
                        {
                            LogDamageAmplificationByStat(StatNames.TakeDotDamageAmplification, statValue);
                            result *= statValue;
                        }
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// For core skills, a target with a damage-over-time effect brings in the Attacker's
        /// core-skill stat. For power skills, a dazed target brings in the Attacker's power stat,
        /// multiplied by the target's taken-power-skill stat, which applies whether or not the
        /// target is dazed. Other categories, no skill or missing data give 1.
        /// </summary>
        private float GetDotDamageAmplificationBySkillCategory(DamageResult damageResult)
        {
            if (damageResult.Skill == SkillNames.None)
            {
                return 1f;
            }

            var skillData = JsonDataManager.FindSkillDataClone(damageResult.Skill);
            if (DataValidator.IsValid(skillData) == false)
            {
                return 1f;
            }

            if (skillData.Category == SkillCategories.Core)
            {
                if (ContainsTargetCharacterStateEffect(StateEffects.DamageOverTime))
                {
                    float statValue = FindAttackerStatValue(StatNames.DamageAmplificationOfCoreSkillToDotDamageEnemies);
                    if (TSValueEx.IsEqual(statValue, 1f) == false)
                    {
                        LogDamageAmplificationByStat(StatNames.DamageAmplificationOfCoreSkillToDotDamageEnemies, statValue);
                        return statValue;
                    }
                }
            }
            else if (skillData.Category == SkillCategories.Power)
            {
                float result = 1f;
                float statValue;

                if (ContainsTargetCharacterStateEffect(StateEffects.Dazed))
                {
                    statValue = FindAttackerStatValue(StatNames.DamageAmplificationPowerSkillToDazedEnemies);
                    if (TSValueEx.IsEqual(statValue, 1f) == false)
                    {
                        LogDamageAmplificationByStat(StatNames.DamageAmplificationPowerSkillToDazedEnemies, statValue);
                        result *= statValue;
                    }
                }

                statValue = FindTargetStatValue(StatNames.TakePowerSkillDamgeAmplification);
                if (TSValueEx.IsEqual(statValue, 1f) == false)
                {
                    LogDamageAmplificationByStat(StatNames.TakePowerSkillDamgeAmplification, statValue);
                    result *= statValue;
                }

                return result;
            }

            return 1f;
        }

        /// <summary>
        /// Only the exact Physical and Magical types are amplified here. Grab, elemental and
        /// over-time types get 1.
        /// </summary>
        private float GetDamageAmplificationByDamageType(DamageResult damageResult)
        {
            switch (damageResult.DamageType)
            {
                case DamageTypes.Physical:
                    {
                        float statValue = FindAttackerStatValue(StatNames.PhysicalDamageAmplification);
                        if (TSValueEx.IsEqual(statValue, 1f) == false)
                        {
                            LogDamageAmplificationByStat(StatNames.PhysicalDamageAmplification, statValue);
                            return statValue;
                        }
                    }
                    break;

                case DamageTypes.Magical:
                    {
                        float statValue = FindAttackerStatValue(StatNames.MagicDamageAmplification);
                        if (TSValueEx.IsEqual(statValue, 1f) == false)
                        {
                            LogDamageAmplificationByStat(StatNames.MagicDamageAmplification, statValue);
                            return statValue;
                        }
                    }
                    break;
            }

            return 1f;
        }

        /// <summary>
        /// Grows linearly per tick and is capped at three steps: 1 + (stat − 1) × (Tick − 1) up to
        /// Tick 4, then 1 + (stat − 1) × 3. With a stat of 1.1, Tick 3 gives 1.2 and Tick 7 gives
        /// 1.3. Tick 1 gives 1, and Tick 0 also takes the first branch and gives 0.9.
        /// </summary>
        private float GetDamageAmplificationByTick(DamageResult damageResult)
        {
            switch (damageResult.DamageType)
            {
                case DamageTypes.FireOverTime:
                case DamageTypes.LightningOverTime:
                case DamageTypes.PoisonOverTime:
                case DamageTypes.BleedOverTime:
                    {
                        float statValue = FindAttackerStatValue(StatNames.DotDamageAmplificationByTick);
                        float result = 1f;
                        if (Tick <= 4)
                        {
                            result += (statValue - 1f) * (Tick - 1);
                        }
                        else
                        {
                            result += (statValue - 1f) * 3f;
                        }

                        if (TSValueEx.IsEqual(result, 1f) == false)
                        {
                            LogProgress("틱({0} : 최대 적용횟수 3 )에 비례한 능력치({1})에 따른 피해량 증폭을 곱셈합니다. {2}", Tick, StatNames.DotDamageAmplificationByTick.ToLogString(), statValue.GetPercentString(1f));
                            return result;
                        }
                    }
                    break;
            }

            return 1f;
        }

        /// <summary>
        /// Applies to any entry that names a skill, whatever the skill's category.
        /// </summary>
        private float GetDamageAmplificationBySkill(DamageResult damageResult)
        {
            if (damageResult.Skill != SkillNames.None)
            {
                float statValue = FindAttackerStatValue(StatNames.SkillDamageAmplification);
                if (TSValueEx.IsEqual(statValue, 1f) == false)
                {
                    LogDamageAmplificationByStat(StatNames.SkillDamageAmplification, statValue);
                    return statValue;
                }
            }

            return 1f;
        }

        /// <summary>
        /// Multiplies stats read from the target's side, one factor per matching condition. A
        /// vulnerable target matches both the vulnerable check and TryMultiplierState, so it
        /// receives both factors. Without a target character or buff container the factor is 1.
        /// </summary>
        private float GetDamageAmplificationFromTarget(DamageResult damageResult)
        {
            float result = 1f;

            if (TargetCharacter != null && TargetCharacter.Buff != null)
            {
                float statValue;

                // Unlike the other helpers, these factors are multiplied in even when the stat
                // equals 1; the log helper simply skips them.
                if (ContainsTargetCharacterStateEffect(StateEffects.Vulnerable) || ContainsTargetCharacterStateEffect(StateEffects.EnhancedVulnerable))
                {
                    statValue = FindTargetStatValue(StatNames.DamageAmplificationToVulnerableEnemies);
                    LogDamageAmplificationByStat(StatNames.DamageAmplificationToVulnerableEnemies, statValue);
                    result *= statValue;
                }

                if (ContainsTargetCharacterStateEffect(StateEffects.Chilled))
                {
                    statValue = FindTargetStatValue(StatNames.DamageAmplificationToChilledEnemies);
                    LogDamageAmplificationByStat(StatNames.DamageAmplificationToChilledEnemies, statValue);
                    result *= statValue;
                }

                if (ContainsTargetCharacterStateEffect(StateEffects.Jolted) && damageResult.IsCritical)
                {
                    statValue = FindTargetStatValue(StatNames.CriticalDamageAmplificationToJoltedEnemies);
                    LogDamageAmplificationByStat(StatNames.CriticalDamageAmplificationToJoltedEnemies, statValue);
                    result *= statValue;
                }

                if (ContainsTargetCharacterStateEffect(StateEffects.Burning) && HitmarkEnumChecker.IsMagical(damageResult.DamageType))
                {
                    statValue = FindTargetStatValue(StatNames.MagicDamageAmplificationToBurningEnemies);
                    LogDamageAmplificationByStat(StatNames.MagicDamageAmplificationToBurningEnemies, statValue);
                    result *= statValue;
                }

                if (ContainsTargetCharacterStateEffect(StateEffects.Freeze) && HitmarkEnumChecker.IsDamage(damageResult.DamageType))
                {
                    statValue = FindTargetStatValue(StatNames.DamageAmplificationToFreezeEnemies);
                    LogDamageAmplificationByStat(StatNames.DamageAmplificationToFreezeEnemies, statValue);
                    result *= statValue;
                }

                if (TryMultiplierState())
                {
                    statValue = FindTargetStatValue(StatNames.DamageAmplificationToWeakOrDazedOrVulnerableEnemies);
                    LogDamageAmplificationByStat(StatNames.DamageAmplificationToWeakOrDazedOrVulnerableEnemies, statValue);
                    result *= statValue;
                }

                // For FireOverTime, a HitBurningAmplification other than 1 is returned on its own,
                // replacing the product built above.
                if (damageResult.DamageType == DamageTypes.FireOverTime)
                {
                    statValue = FindTargetStatValue(StatNames.HitBurningAmplification);
                    if (TSValueEx.IsEqual(statValue, 1f) == false)
                    {
                        LogDamageAmplificationByStat(StatNames.HitBurningAmplification, statValue);
                        return statValue;
                    }
                }

                return result;
            }

            return 1f;
        }

        /// <summary>
        /// Skips values of exactly 1 so the log lists only factors that change damage.
        /// </summary>
        private void LogDamageAmplificationByStat(StatNames statName, float statValue)
        {
            if (TSValueEx.IsEqual(statValue, 1f))
            {
                return;
            }

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                LogProgress("Multiply damage amplification by stat ({0}). {1}", statName.ToLogString(), statValue.GetPercentString(1f));
            }
            else
            {
                LogProgress("능력치({0})에 따른 피해량 증폭을 곱셈합니다. {1}", statName.ToLogString(), statValue.GetPercentString(1f));
            }
        }

        /// <summary>
        /// Returns true for weak, dazed, vulnerable or enhanced vulnerable targets.
        /// </summary>
        private bool TryMultiplierState()
        {
            if (ContainsTargetCharacterStateEffect(StateEffects.Weak)
                || ContainsTargetCharacterStateEffect(StateEffects.Dazed)
                || ContainsTargetCharacterStateEffect(StateEffects.Vulnerable)
                || ContainsTargetCharacterStateEffect(StateEffects.EnhancedVulnerable))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region 방어력 관련

        /// <summary> 물리 피해 감소량를 계산합니다. </summary>
        private float CalculatePhysicalDamageReduction(DamageResult damageResult)
        {
            // Remembers where this method's text starts, so a header can be inserted in front of
            // it once the total is known.
            int workingIndex = _stringBuilder.Length;

            // The result is a factor multiplied into damage, not a percentage removed. A common
            // factor of 0.9 with a stat reduction of 0.1 gives 0.81, and armor of 0.3 then gives
            // 0.7 × 0.81 = 0.567, about 43% less damage.
            float damageReduction = CalculateCommonDamageReduction(damageResult);

            float damageReductionRateFromStat = FindTargetStatValue(StatNames.PhysicalDamageReduction);
            float damageReductionRateFromArmor = TargetCharacter != null ? TargetCharacter.Stat.CalculateDamageReductionFromArmor() : 0f;

            if (TSValueEx.IsZero(damageReductionRateFromStat) == false)
            {
                damageReduction = damageReduction * (1f - damageReductionRateFromStat);
            }

            if (TSValueEx.IsZero(damageReduction) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format("{0}(Physical Damage Rduction By Stat)", (damageReduction - 1).GetPercentString(0f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format("{0}(능력치에 의한 물리 피해 감소)", (damageReduction - 1).GetPercentString(0f)));
                }
            }

            if (TSValueEx.IsZero(damageReductionRateFromArmor) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format("* {0}(Physical Damage Reduction by Armor)", (damageReductionRateFromArmor - 1).GetPercentString(0f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format("* {0}(방어력을 통한 물리 피해 감소)", (damageReductionRateFromArmor - 1).GetPercentString(0f)));
                }
            }

            var gameDefineAsset = ScriptableDataManager.GetGameDefine();
            // When the combined factor falls below 1 minus MAX_DAMAGE_REDUCTION_RATE, it is
            // replaced by that value. The replacement is the value the rest of the method uses.
            if (damageReduction < 1f - gameDefineAsset.MAX_DAMAGE_REDUCTION_RATE)
            {
                damageReduction = 1f - gameDefineAsset.MAX_DAMAGE_REDUCTION_RATE;
            }

            // Armor is applied after the clamp above, so the armor part can push the final factor
            // below 1 − MAX_DAMAGE_REDUCTION_RATE.
            float decrescenceDamageReduction = (1f - damageReductionRateFromArmor) * damageReduction;
            // The header and closing text are written only when the total differs from 1, so a hit
            // without reductions adds no block to the log.
            if (TSValueEx.IsEqual(decrescenceDamageReduction, 1f) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Insert(workingIndex, "Calculate the Total Physical damage reduction. [");
                }
                else
                {
                    _stringBuilder.Insert(workingIndex, "최종 물리 피해 감소량을 계산합니다. [");
                }

                _stringBuilder.AppendLine("] => " + (decrescenceDamageReduction - 1f).GetPercentString(0f));
            }

            return decrescenceDamageReduction;
        }

        /// <summary> 마법 피해 감소량를 계산합니다. </summary>
        private float CalculateMagicDamageReduction(DamageResult damageResult)
        {
            // Follows the physical reduction, but with the magic reduction stat, the armor call's
            // true argument, and an elemental resistance factor. For example, common 0.9 with a
            // magic stat of 0.1 gives 0.81; armor 0.2 and resistance 0.3 then give 0.8 × 0.7 ×
            // 0.81 = 0.4536.
            int workingIndex = _stringBuilder.Length;

            float damageReduction = CalculateCommonDamageReduction(damageResult);

            float damageReductionRateFromStat = FindTargetStatValue(StatNames.MagicalDamageReduction);
            float damageReductionRateFromArmor = TargetCharacter != null ? TargetCharacter.Stat.CalculateDamageReductionFromArmor(true) : 0f;

            // Resistance comes back as a rate, already halved and capped, and is turned into a
            // factor through 1 − rate below.
            float damageReductionRateFromResistance = CalculateDamageReductionFromResistance(damageResult.Asset);

            if (TSValueEx.IsZero(damageReductionRateFromStat) == false)
            {
                damageReduction = damageReduction * (1f - damageReductionRateFromStat);
            }

            // 능력치 적용된 옵션 항목
            if (TSValueEx.IsZero(damageReduction) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format("{0}(Magic Damage Rduction By Stat)", (damageReduction - 1).GetPercentString(0f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format("{0}(능력치에 의한 마법 피해 감소)", (damageReduction - 1).GetPercentString(0f)));
                }
            }

            if (TSValueEx.IsZero(damageReductionRateFromArmor) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" * {0}(Magic Damage Reduction by Armor)", (damageReductionRateFromArmor - 1).GetPercentString(0f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" * {0}(방어력을 통한 마법 피해 감소)", (damageReductionRateFromArmor - 1).GetPercentString(0f)));
                }
            }

            if (TSValueEx.IsZero(damageReductionRateFromResistance) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" * {0}(Magic Damage Reduction by Resistance)", (damageReductionRateFromResistance - 1).GetPercentString(0f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" * {0}(저항력을 통한 마법 피해 감소)", (damageReductionRateFromResistance - 1).GetPercentString(0f)));
                }
            }

            var gameDefineAsset = ScriptableDataManager.GetGameDefine();
            if (damageReduction < 1f - gameDefineAsset.MAX_DAMAGE_REDUCTION_RATE)
            {
                damageReduction = 1f - gameDefineAsset.MAX_DAMAGE_REDUCTION_RATE;
            }

            // Armor and resistance are applied after the clamp, as armor is in the physical
            // version.
            float decrescenceDamageReduction = (1f - damageReductionRateFromArmor) * (1f - damageReductionRateFromResistance) * damageReduction;
            if (TSValueEx.IsEqual(decrescenceDamageReduction, 1f) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Insert(workingIndex, "Calculate The Total Magic Damage Reduction. [");
                }
                else
                {
                    _stringBuilder.Insert(workingIndex, "최종 마법 피해 감소량을 계산합니다. [");
                }

                _stringBuilder.AppendLine("] => " + (decrescenceDamageReduction - 1f).GetPercentString(0f));
            }

            return decrescenceDamageReduction;
        }

        /// <summary>
        /// Multiplies 1 − r for each reduction rate, all read from the target's stats. General 0.1,
        /// type 0.2 and elite 0.1 give 0.9 × 0.8 × 0.9 = 0.648. Its parts go straight to
        /// LogProgress instead of into the shared builder.
        /// </summary>
        private float CalculateCommonDamageReduction(DamageResult damageResult)
        {
            float damageReduction = FindTargetStatValue(StatNames.DamageReduction);
            float damageReductionFromDamageType = CalculateDamageReductionFromDamageType(damageResult.Asset);
            float damageReductionFromMonster = CalculateDamageReductionFromMonster();
            float damageReductionFromDistance = CalculateDamageReductionFromDistance();

            float commonDamageReduction = 1f;
            if (TSValueEx.IsZero(damageReduction) == false)
            {
                commonDamageReduction *= 1f - damageReduction;

                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress("{0}(Reduces Target's Stat Damage)", (-damageReduction).GetPercentString(0f));
                }
                else
                {
                    LogProgress("{0}(피격자의 능력치 피해 감소)", (-damageReduction).GetPercentString(0f));
                }
            }

            if (TSValueEx.IsZero(damageReductionFromDamageType) == false)
            {
                commonDamageReduction *= 1f - damageReductionFromDamageType;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress("{0}(Damage reduction based on damage type({1}))", (-damageReductionFromDamageType).GetPercentString(0f), damageResult.Asset.DamageType);
                }
                else
                {
                    LogProgress("{0}(피해 종류({1})에 따른 피해 감소)", (-damageReductionFromDamageType).GetPercentString(0f), damageResult.Asset.DamageType);
                }
            }

            if (TSValueEx.IsZero(damageReductionFromMonster) == false)
            {
                commonDamageReduction *= 1f - damageReductionFromMonster;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress("{0}(Damage reduction based on enemy grade)", (-damageReductionFromMonster).GetPercentString(0f));
                }
                else
                {
                    LogProgress("{0}(적 등급에 통한 피해 감소)", (-damageReductionFromMonster).GetPercentString(0f));
                }
            }

            if (TSValueEx.IsZero(damageReductionFromDistance) == false)
            {
                commonDamageReduction *= 1f - damageReductionFromDistance;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress("{0}(Damage Reduction by Attack Distance)", (-damageReductionFromDistance).GetPercentString(0f));
                }
                else
                {
                    LogProgress("{0}(공격 거리에 따른 피해 감소)", (-damageReductionFromDistance).GetPercentString(0f));
                }
            }

            return commonDamageReduction;
        }

        /// <summary>
        /// Over-time types use the DoT reduction stat and instant types the instant reduction stat.
        /// Any other type gets none.
        /// </summary>
        private float CalculateDamageReductionFromDamageType(DamageAssetData damageAssetData)
        {
            if (HitmarkEnumChecker.IsDamageOverTime(damageAssetData.DamageType))
            {
                return FindTargetStatValue(StatNames.DotDamageReduction);
            }
            else if (HitmarkEnumChecker.IsInstantDamage(damageAssetData.DamageType))
            {
                return FindTargetStatValue(StatNames.InstantDamageReduction);
            }

            return 0f;
        }

        /// <summary>
        /// Blue and Red grades use the elite reduction stat and Boss uses the boss stat. Other
        /// grades, Elite included, get none.
        /// </summary>
        private float CalculateDamageReductionFromMonster()
        {
            if (TargetCharacter != null)
            {
                switch (TargetCharacter.Grade)
                {
                    case MonsterGrades.Blue:
                    case MonsterGrades.Red:
                        return FindTargetStatValue(StatNames.DamageReductionFromElites);

                    case MonsterGrades.Boss:
                        return FindTargetStatValue(StatNames.DamageReductionFromBoss);
                }
            }

            return 0f;
        }

        /// <summary>
        /// Applies only to projectile hitmarks. The hitmark's entity type decides this, not whether
        /// AttackProjectile is set.
        /// </summary>
        private float CalculateDamageReductionFromDistance()
        {
            if (HitmarkAssetData.EntityType == AttackEntityTypes.Projectile)
            {
                return FindTargetStatValue(StatNames.ProjectileDamageReduction);
            }

            return 0f;
        }

        /// <summary>
        /// Returns a resistance rate that is later used as 1 − rate. The element resistance plus
        /// all-resistance is halved and capped: FireOverTime with all 0.3, fire 0.2 and burning 0.1
        /// gives (0.3 + 0.3) × 0.5 = 0.3. Magical, Holy and HolyOverTime add no element term, so
        /// only half the all-resistance applies.
        /// </summary>
        private float CalculateDamageReductionFromResistance(DamageAssetData damageAsset)
        {
            float resistanceAll = FindTargetCalculateStatValue(StatNames.AllResistanceRate);
            float resistance = 0f;
            switch (damageAsset.DamageType)
            {
                case DamageTypes.Fire:
                    resistance += FindTargetStatValue(StatNames.FireResistanceRate);
                    break;

                case DamageTypes.FireOverTime:
                    resistance += FindTargetStatValue(StatNames.FireResistanceRate);
                    resistance += FindTargetStatValue(StatNames.BurningResistanceRate);
                    break;

                case DamageTypes.Cold:
                case DamageTypes.ColdOverTime:
                    resistance += FindTargetStatValue(StatNames.ColdResistanceRate);
                    break;

                case DamageTypes.Poison:
                case DamageTypes.PoisonOverTime:
                    resistance += FindTargetStatValue(StatNames.PoisonResistanceRate);
                    break;

                case DamageTypes.Lightning:
                case DamageTypes.LightningOverTime:
                    resistance += FindTargetStatValue(StatNames.LightningResistanceRate);
                    break;

                case DamageTypes.Darkness:
                case DamageTypes.DarknessOverTime:
                    resistance += FindTargetStatValue(StatNames.DarknessResistanceRate);
                    break;
            }

            GameDefineAsset gameDefineAsset = ScriptableDataManager.GetGameDefine();
            // The cap is applied after halving, so it limits the final rate.
            float totalResistance = (resistanceAll + resistance) * 0.5f;
            if (totalResistance > gameDefineAsset.MAX_DAMAGE_RESISTANCE_REDUCTION_RATE)
            {
                totalResistance = gameDefineAsset.MAX_DAMAGE_RESISTANCE_REDUCTION_RATE;
            }

            return totalResistance;
        }

        #endregion

        #region 피해량 배율 계산

        /// <summary>
        /// Builds an additive multiplier: the damage-type rate plus each other component plus stack
        /// − 1. For example, type 1.0 + state 0.2 + skill 0.15 = 1.35, and a stack of 3 adds 2 for
        /// 3.35. The header holding the type rate is inserted at the remembered position at the
        /// end, so the log reads in formula order.
        /// </summary>
        private float CalculatePhysicalDamageMultiplier(
            DamageResult damageResult,
            int hitmarkLevel,
            int stack)
        {
            int workingIndex = _stringBuilder.Length;
            float finalDamageMultiplier = 0f;

            float damageMultiplierByType = CalculateDamageMultiplierByDamageType(damageResult.Asset.DamageType);
            float damageMultiplierByEntityType = CalculateDamageMultiplierByEntityType();
            float damageMultiplierByHitmark = CalculateDamageMultiplierFromHitmark();
            float damageMultiplierByStatus = CalculateDamageMultiplierFromStatus(damageResult.Asset);
            float damageMultiplierBySkill = CalculateDamageMultiplierFromSkill(damageResult);
            float damageMultiplierBySkillCategory = CalculateDamageMultiplierFromSkillCategory(damageResult);
            float damageMutiplierBySkillLevel = CalculateDamageMultiplierFromSkillByLevel(damageResult);
            float damageMultiplierByAttacker = CalculateDamageMultiplierFromAttackerStat();
            // Every component is a rate to add, so a component of 0 contributes nothing; the zero
            // checks below decide only what is logged.
            float addDamageMultipier = CalculateAdditionalDamageMultiplier(damageResult, hitmarkLevel);

            finalDamageMultiplier += damageMultiplierByType;

            if (TSValueEx.IsZero(damageMultiplierByEntityType) == false)
            {
                finalDamageMultiplier += damageMultiplierByEntityType;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
                {
                    _stringBuilder.Append(string.Format(" + {0}(발사체 피해량 배율)", damageMultiplierByEntityType.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(Projectile Damage Multiplier)", damageMultiplierByEntityType.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierByHitmark) == false)
            {
                finalDamageMultiplier += damageMultiplierByHitmark;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Hitmark)", damageMultiplierByHitmark.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(히트마크에 의한 피해량 배율)", damageMultiplierByHitmark.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierByStatus) == false)
            {
                finalDamageMultiplier += damageMultiplierByStatus;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by State Effect)", damageMultiplierByStatus.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(상태에 의한 피해량 배율)", damageMultiplierByStatus.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierBySkill) == false)
            {
                finalDamageMultiplier += damageMultiplierBySkill;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Skill)", damageMultiplierBySkill.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(기술에 의한 피해량 배율)", damageMultiplierBySkill.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierBySkillCategory) == false)
            {
                finalDamageMultiplier += damageMultiplierBySkillCategory;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Skill Category)", damageMultiplierBySkillCategory.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(기술 범주에 의한 피해량 배율)", damageMultiplierBySkillCategory.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMutiplierBySkillLevel) == false)
            {
                finalDamageMultiplier += damageMutiplierBySkillLevel;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Skill Level)", damageMutiplierBySkillLevel.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(기술 레벨 비례에 의한 피해량 배율)", damageMutiplierBySkillLevel.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierByAttacker) == false)
            {
                finalDamageMultiplier += damageMultiplierByAttacker;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Attacker Stat)", damageMultiplierByAttacker.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(능력치 비례에 의한 피해량 배율)", damageMultiplierByAttacker.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(addDamageMultipier) == false)
            {
                finalDamageMultiplier += addDamageMultipier;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Additional Damage Multiplier)", addDamageMultipier.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(추가 피해량 배율)", addDamageMultipier.GetPercentString(1f)));
                }
            }

            // Stacks of 1 or less, including the 0 passed by instant formulas, add nothing.
            if (stack > 1)
            {
                finalDamageMultiplier += stack - 1;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Stack)", ((float)(stack - 1)).GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(스택에 따른 피해량 배율)", ((float)(stack - 1)).GetPercentString(1f)));
                }
            }

            string prefix;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = string.Format("Calculates the Physical Damage Multiplier. [Stat Physical Damage Multiplier: {0}", damageMultiplierByType.GetPercentString(1f));
            }
            else
            {
                prefix = string.Format("물리 피해량 배율을 계산합니다. [능력치 물리 피해량 배율: {0}", damageMultiplierByType.GetPercentString(1f));
            }

            // Inserting the prefix at workingIndex puts it in front of the '+' fragments appended
            // above.
            _stringBuilder.Insert(workingIndex, prefix);
            _stringBuilder.AppendFormat("] => {0}", finalDamageMultiplier.GetPercentString(1f));
            _stringBuilder.AppendLine();
            
            return finalDamageMultiplier;
        }

        /// <summary>
        /// Computes the same sum as the physical multiplier; only the header text differs.
        /// </summary>
        private float CalculateMagicDamageMultiplier(
            DamageResult damageResult,
            int hitmarkLevel,
            int stack)
        {
            int workingIndex = _stringBuilder.Length;
            float finalDamageMultiplier = 0;

            float damageMultiplierByType = CalculateDamageMultiplierByDamageType(damageResult.Asset.DamageType);
            float damageMultiplierByEntityType = CalculateDamageMultiplierByEntityType();
            float damageMultiplierByHitmark = CalculateDamageMultiplierFromHitmark();
            float damageMultiplierByStatus = CalculateDamageMultiplierFromStatus(damageResult.Asset);
            float damageMultiplierBySkill = CalculateDamageMultiplierFromSkill(damageResult);
            float damageMultiplierBySkillCategory = CalculateDamageMultiplierFromSkillCategory(damageResult);
            float damageMutiplierBySkillLevel = CalculateDamageMultiplierFromSkillByLevel(damageResult);
            float damageMultiplierByAttacker = CalculateDamageMultiplierFromAttackerStat();
            float addDamageMultipier = CalculateAdditionalDamageMultiplier(damageResult, hitmarkLevel);

            finalDamageMultiplier += damageMultiplierByType;

            if (TSValueEx.IsZero(damageMultiplierByEntityType) == false)
            {
                finalDamageMultiplier += damageMultiplierByEntityType;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
                {
                    _stringBuilder.Append(string.Format(" + {0}(발사체 피해량 배율)", damageMultiplierByEntityType.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(Projectile Damage Multiplier)", damageMultiplierByEntityType.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierByHitmark) == false)
            {
                finalDamageMultiplier += damageMultiplierByHitmark;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Hitmark)", damageMultiplierByHitmark.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(히트마크에 의한 피해량 배율)", damageMultiplierByHitmark.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierByStatus) == false)
            {
                finalDamageMultiplier += damageMultiplierByStatus;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by State Effect)", damageMultiplierByStatus.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(상태에 의한 피해량 배율)", damageMultiplierByStatus.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierBySkill) == false)
            {
                finalDamageMultiplier += damageMultiplierBySkill;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Skill)", damageMultiplierBySkill.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(기술에 의한 피해량 배율)", damageMultiplierBySkill.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierBySkillCategory) == false)
            {
                finalDamageMultiplier += damageMultiplierBySkillCategory;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Skill Category)", damageMultiplierBySkillCategory.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(기술 범주에 의한 피해량 배율)", damageMultiplierBySkillCategory.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMutiplierBySkillLevel) == false)
            {
                finalDamageMultiplier += damageMutiplierBySkillLevel;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Skill Level)", damageMutiplierBySkillLevel.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(기술 레벨 비례에 의한 피해량 배율)", damageMutiplierBySkillLevel.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(damageMultiplierByAttacker) == false)
            {
                finalDamageMultiplier += damageMultiplierByAttacker;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Attacker Stat)", damageMultiplierByAttacker.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(능력치 비례에 의한 피해량 배율)", damageMultiplierByAttacker.GetPercentString(1f)));
                }
            }

            if (TSValueEx.IsZero(addDamageMultipier) == false)
            {
                finalDamageMultiplier += addDamageMultipier;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Additional Damage Multiplier)", addDamageMultipier.GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(추가 피해량 배율)", addDamageMultipier.GetPercentString(1f)));
                }
            }

            if (stack > 1)
            {
                finalDamageMultiplier += stack - 1;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    _stringBuilder.Append(string.Format(" + {0}(Damage Multiplier by Stack)", ((float)(stack - 1)).GetPercentString(1f)));
                }
                else
                {
                    _stringBuilder.Append(string.Format(" + {0}(스택에 따른 피해량 배율)", ((float)(stack - 1)).GetPercentString(1f)));
                }
            }

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                _stringBuilder.Insert(workingIndex, "Calculates the Magic Damage Multiplier. [");
            }
            else
            {
                _stringBuilder.Insert(workingIndex, "마법 피해량 배율을 계산합니다. [");
            }

            _stringBuilder.AppendFormat("] = {0}", finalDamageMultiplier.GetPercentString(1f));
            _stringBuilder.AppendLine();

            return finalDamageMultiplier;
        }

        /// <summary>
        /// Projectile hitmarks add the Attacker's projectile damage rate to the multiplier sum;
        /// others add 0.
        /// </summary>
        private float CalculateDamageMultiplierByEntityType()
        {
            if (HitmarkAssetData.EntityType == AttackEntityTypes.Projectile)
            {
                float statValue = FindAttackerStatValue(StatNames.ProjectileDamageRate);
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
                {
                    LogProgress("발사체 피해량 배율을 적용합니다. {0}", statValue.GetPercentString(1f));
                }
                else
                {
                    LogProgress("Applies a projectile damage multiplier. {0}", statValue.GetPercentString(1f));
                }

                return statValue;
            }

            return 0f;
        }

        /// <summary>
        /// Sums the Attacker's base rate, an element or bleeding rate, a DoT rate for over-time
        /// types, and a bonus against jolted targets. The base rate is physical for Physical, Grab
        /// and bleed, and all-magic for the magical and elemental types. Fire gives all-magic 1.0 +
        /// fire 0.25 = 1.25. Unlisted types start from 0.
        /// </summary>
        private float CalculateDamageMultiplierByDamageType(DamageTypes damageType)
        {
            float damageRate = 0f;
            float damageRateByElement = 0f;
            float damageRateByStateEffect = 0f;
            float damageRateByDot = 0f;

            switch (damageType)
            {
                case DamageTypes.Magical:
                    damageRate = FindAttackerStatValue(StatNames.AllMagicDamageRate);
                    break;

                case DamageTypes.Fire:
                case DamageTypes.FireOverTime:
                    damageRate = FindAttackerStatValue(StatNames.AllMagicDamageRate);
                    damageRateByElement = FindAttackerStatValue(StatNames.FireDamageRate);
                    break;

                case DamageTypes.Cold:
                case DamageTypes.ColdOverTime:
                    damageRate = FindAttackerStatValue(StatNames.AllMagicDamageRate);
                    damageRateByElement = FindAttackerStatValue(StatNames.ColdDamageRate);
                    break;

                case DamageTypes.Poison:
                case DamageTypes.PoisonOverTime:
                    damageRate = FindAttackerStatValue(StatNames.AllMagicDamageRate);
                    damageRateByElement = FindAttackerStatValue(StatNames.PoisonDamageRate);
                    break;

                case DamageTypes.Lightning:
                case DamageTypes.LightningOverTime:
                    damageRate = FindAttackerStatValue(StatNames.AllMagicDamageRate);
                    damageRateByElement = FindAttackerStatValue(StatNames.LightningDamageRate);
                    break;

                case DamageTypes.Darkness:
                case DamageTypes.DarknessOverTime:
                    damageRate = FindAttackerStatValue(StatNames.AllMagicDamageRate);
                    damageRateByElement = FindAttackerStatValue(StatNames.DarknessDamageRate);
                    break;

                case DamageTypes.Holy:
                case DamageTypes.HolyOverTime:
                    damageRate = FindAttackerStatValue(StatNames.AllMagicDamageRate);
                    damageRateByElement = FindAttackerStatValue(StatNames.HolyDamageRate);
                    break;

                case DamageTypes.Physical:
                case DamageTypes.Grab:
                    damageRate = FindAttackerStatValue(StatNames.PhysicalDamageRate);
                    break;

                case DamageTypes.BleedOverTime:
                    damageRate = FindAttackerStatValue(StatNames.PhysicalDamageRate);
                    damageRateByElement = FindAttackerStatValue(StatNames.BleedingDamageRatio);
                    break;
            }

            // Over-time types add the DoT rate on top of their base and element rates.
            if (HitmarkEnumChecker.IsDamageOverTime(damageType))
            {
                damageRateByDot = FindAttackerStatValue(StatNames.DotDamageRate);
            }

            // The jolted bonus applies to every type except Physical and BleedOverTime, so Grab
            // hits also receive it.
            if (ContainsTargetCharacterStateEffect(StateEffects.Jolted))
            {
                if (damageType != DamageTypes.Physical && damageType != DamageTypes.BleedOverTime)
                {
                    damageRateByStateEffect = FindAttackerStatValue(StatNames.MagicDamageToJoltedEnemies);
                }
            }

            float finalDamageMultiplier = damageRate + damageRateByDot + damageRateByElement + damageRateByStateEffect;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                LogProgress(string.Format("Physical or magic damage multiplier ({0}) + elemental damage multiplier ({1}) + damage multiplier based on state effect ({2})",
                    damageRate.GetPercentString(1f), damageRateByElement.GetPercentString(0f), damageRateByStateEffect.GetPercentString(0f), finalDamageMultiplier.GetPercentString(1f)));
            }
            else
            {
                LogProgress(string.Format("물리 또는 마법 피해량 배율({0}) + 지속 피해량 배율({1}) + 속성 피해량 배율({2}) + 상태이상에 따른 피해량 배율({3})",
                    damageRate.GetPercentString(1f), damageRateByDot.GetPercentString(0f), damageRateByElement.GetPercentString(0f), damageRateByStateEffect.GetPercentString(0f), finalDamageMultiplier.GetPercentString(1f)));
            }

            return finalDamageMultiplier;
        }

        /// <summary>
        /// Builds the critical factor by addition, starting from the Attacker's critical damage
        /// rate. For example 1.5, plus CruelStrike's (move speed − 1) × stat, (1.3 − 1) × 0.5 =
        /// 0.15, plus the target's received rate and the power-skill rate. With no critical damage
        /// stat the start is 0 or the table default.
        /// </summary>
        private float CalculateCriticalDamageMultiplier(DamageResult damageResult)
        {
            float criticalDamageRate = FindAttackerStatValue(StatNames.CriticalDamageRate);
            if (TSValueEx.IsZero(criticalDamageRate) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress("Apply attacker's Critical Damage Multiplier ({0}).", criticalDamageRate.GetPercentString(1f));
                }
                else
                {
                    LogProgress("공격자의 치명타 피해 배율({0})을 적용합니다.", criticalDamageRate.GetPercentString(1f));
                }
            }

            if (damageResult.Skill == SkillNames.CruelStrike)
            {
                // 광전사의 잔혹한 타격의 무자비한 추가 피해
                float ruthlessCruelStrike = FindAttackerStatValue(StatNames.RuthlessCruelStrike);
                // Both stats must be non-zero. A move speed rate of exactly 1 still passes the
                // check but adds 0.
                float moveSpeedRate = FindAttackerStatValue(StatNames.MoveSpeedRate);
                if (TSValueEx.IsZero(ruthlessCruelStrike) == false && TSValueEx.IsZero(moveSpeedRate) == false)
                {
                    float temp = moveSpeedRate - 1f;
                    temp *= ruthlessCruelStrike;
                    criticalDamageRate += temp;

                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress("Apply a Critical Damage Multiplier ({1}) proportional to the additional movement speed ({0}) from Berserker's [Ruthless Cruel Strike] effect.", 
                                                    (moveSpeedRate - 1f).GetPercentString(0f), ruthlessCruelStrike.GetPercentString(1f));
                    }
                    else
                    {
                        LogProgress("광전사의 [무자비한 잔혹한 타격] 효과인 추가 이동속도({0})에 비례한 치명타 피해 배율({1})을 적용합니다.",
                            (moveSpeedRate - 1f).GetPercentString(0f), ruthlessCruelStrike.GetPercentString(1f));
                    }
                }
            }

            float targetCriticalDamageRate = FindTargetStatValue(StatNames.TargetCriticalDamageRate);
            if (TSValueEx.IsZero(targetCriticalDamageRate) == false)
            {
                criticalDamageRate += targetCriticalDamageRate;
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress("Apply the target's Critical Damage Multiplier ({0}).", targetCriticalDamageRate.GetPercentString(0f));
                }
                else
                {
                    LogProgress("피격자의 치명타 피해 배율({0})을 적용합니다.", targetCriticalDamageRate.GetPercentString(0f));
                }
            }

            // Skill data is looked up even for SkillNames.None. Only valid data in the Power
            // category adds the bonus.
            var skillData = JsonDataManager.FindSkillDataClone(damageResult.Skill);
            if (DataValidator.IsValid(skillData))
            {
                if (skillData.Category == SkillCategories.Power)
                {
                    float skillValue = FindAttackerStatValue(StatNames.CriticalDamageRateOfPowerSkill);
                    if (TSValueEx.IsZero(skillValue) == false)
                    {
                        criticalDamageRate += skillValue;
                        if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                        {
                            LogProgress("Apply the character's power skill Critical Damage Multiplier ({0}).", skillValue.GetPercentString(0f));
                        }
                        else
                        {
                            LogProgress("캐릭터의 강한 기술 치명타 피해 배율({0})을 적용합니다.", skillValue.GetPercentString(0f));
                        }
                    }
                }
            }

            if (TargetCharacter != null)
            {
                if (TargetCharacter.Buff != null)
                {
                    // Checks buff keys rather than state effects. For the SpinRend hitmarks it
                    // adds the same stat that GetCriticalChanceWithSkill adds to critical chance.
                    if (TargetCharacter.Buff.ContainsKey(BuffNames.Vulnerable)
                        || TargetCharacter.Buff.ContainsKey(BuffNames.EnhancedVulnerable))
                    {
                        // 광전사의 회전 분쇄 치명타 피해 증폭
                        switch (damageResult.HitmarkName)
                        {
                            case HitmarkNames.SpinRend1:
                            case HitmarkNames.SpinRend2:
                                {
                                    float skillValue = FindAttackerStatValue(StatNames.CriticalChanceRateOfSpinRendToVulnerableEnemies);
                                    if (TSValueEx.IsZero(skillValue) == false)
                                    {
                                        criticalDamageRate += skillValue;
                                        if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                                        {
                                            LogProgress("Applies Berserker's [Spin Rend] Critical Damage Multiplier ({0}) to vulnerable enemies.", skillValue.GetPercentString(0f));
                                        }
                                        else
                                        {
                                            LogProgress("취약 상태의 적에게 광전사의 [회전 분쇄] 치명타 피해 배율({0})을 적용합니다.", skillValue.GetPercentString(0f));
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            return criticalDamageRate;
        }

        /// <summary>
        /// Keyed by the hitmark's name rather than the entry, so every entry of a hitmark gets the
        /// same value. Weapon attacks always look up the weapon multiplier. The skill hitmarks need
        /// a matching target state, and Beheading reads its stat from the target.
        /// </summary>
        private float CalculateDamageMultiplierFromHitmark()
        {
            float value = 0f;

            switch (HitmarkAssetData.Name)
            {
                    case HitmarkNames.WeaponAttack1:
                    case HitmarkNames.WeaponAttack2:
                    case HitmarkNames.WeaponAttack3:
                    case HitmarkNames.WeaponAttack_Air:
                    case HitmarkNames.MagicalWeaponAttack1:
                    case HitmarkNames.MagicalWeaponAttack2:
                    case HitmarkNames.MagicalWeaponAttack3:
                    case HitmarkNames.MagicalWeaponAttack_Air:
                    // value starts at 0, so each case returns just its one stat.
                    value += FindAttackerStatValue(StatNames.WeaponAttackMultiplier);
                    if (TSValueEx.IsZero(value) == false)
                    {
                        if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                        {
                            LogProgress("Apply damage multiplier ({0}) for [weapon attack].", value.GetPercentString(0f));
                        }
                        else
                        {
                            LogProgress("[무기 공격]의 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                        }
                    }
                    break;

                    case HitmarkNames.FrostSlash1:
                    case HitmarkNames.FrostSlash2:
                    case HitmarkNames.FrostSlash3:
                    if (ContainsTargetCharacterStateEffect(StateEffects.Chilled))
                    {
                        var skillValue = FindAttackerStatValue(StatNames.DamageToChiledEnemiesWithFrostSlash);

                        if (TSValueEx.IsZero(skillValue) == false)
                        {
                            value += skillValue;
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress("Applying a damage multiplier ({0}) to enemies in the Chill state for the MagicSwordman core skill [Frost Slash].", value.GetPercentString(0f));
                            }
                            else
                            {
                                LogProgress("마검사 핵심 기술 [서리 베기]의 오한 상태의 적에게 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                            }
                        }
                    }
                    break;

                    case HitmarkNames.LightningFrenzy:
                    if (ContainsTargetCharacterStateEffect(StateEffects.Jolted))
                    {
                        var skillValue = FindAttackerStatValue(StatNames.DamageToJoltedEnemiesWithLightningFrenzy);
                        if (TSValueEx.IsZero(skillValue) == false)
                        {
                            value += skillValue;
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress("Applying a damage multiplier ({0}) to enemies in the Jolted state of the Magician core skill [Lightning Frenzy].", value.GetPercentString(0f));
                            }
                            else
                            {
                                LogProgress("마검사 핵심 기술 [번개 광분]의 충격 상태의 적에게 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                            }
                        }
                    }
                    break;

                    case HitmarkNames.FrostArrow:
                    if (ContainsTargetCharacterStateEffect(StateEffects.Chilled))
                    {
                        var skillValue = FindAttackerStatValue(StatNames.DamageToChilledEnemiesWithFrostArrow);
                        if (TSValueEx.IsZero(skillValue) == false)
                        {
                            value += skillValue;
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress("Applying a damage multiplier ({0}) to Chilled enemies with the Spellblade core skill [Frost Arrow].", value.GetPercentString(0f));
                            }
                            else
                            {
                                LogProgress("마검사 핵심 기술 [서리 화살]의 오한 상태의 적에게 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                            }
                        }
                    }
                    break;

                    case HitmarkNames.Firestorm:
                    if (ContainsTargetCharacterStateEffect(StateEffects.Burning))
                    {
                        var skillValue = FindAttackerStatValue(StatNames.DamageOfFirestormToBurningEnemies);
                        if (TSValueEx.IsZero(skillValue) == false)
                        {
                            value += skillValue;
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress("Applies a damage multiplier ({0}) to enemies in the Burning state of the Magician's ultimate skill [Firestorm].", value.GetPercentString(0f));
                            }
                            else
                            {
                                LogProgress("마검사 궁극 기술 [화염 폭풍]의 연소 상태의 적에게 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                            }
                        }
                    }
                    break;

                case HitmarkNames.Beheading:
                    {
                        // Reads the stat from the target's side, unlike the other cases, which
                        // read it from Attacker.
                        float beheading = FindTargetStatValue(StatNames.FatalBeheading);
                        if (TSValueEx.IsZero(beheading) == false)
                        {
                            value += beheading;
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress("Applying damage multiplier ({0}) for Berserker Ultimate Skill [Beheading].", value.GetPercentString(0f));
                            }
                            else
                            {
                                LogProgress("광전사 궁극 기술 [참수]의 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                            }
                        }
                    }
                    break;

                case HitmarkNames.BloodRing:
                    if (ContainsTargetCharacterStateEffect(StateEffects.Bleeding))
                    {
                        var skillValue = FindAttackerStatValue(StatNames.BurstingBloodRing);
                        if (TSValueEx.IsZero(skillValue) == false)
                        {
                            value += skillValue;
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress("Apply damage multiplier ({0}) to bleeding enemies for Berserker Ultimate ability [Blood Ring].", value.GetPercentString(0f));
                            }
                            else
                            {
                                LogProgress("광전사 궁극 기술 [선혈의 고리]의 출혈 중인 적에 주는 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                            }
                        }
                    }
                    break;

                case HitmarkNames.Jolted:
                    if (ContainsTargetCharacterStateEffect(StateEffects.Jolted))
                    {
                        float damageMultiplierFromStatNames = FindAttackerStatValue(StatNames.IncreaseDamageOfJolted);
                        if (TSValueEx.IsZero(damageMultiplierFromStatNames) == false)
                        {
                            value += damageMultiplierFromStatNames;
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress("Apply damage multiplier ({0}) to enemies in Jolted from relic [Silver Cross].", value.GetPercentString(0f));
                            }
                            else
                            {
                                LogProgress("유물 [은제 십자가]의 충격 상태 적에 주는 피해량 배율({0})을 적용합니다.", value.GetPercentString(0f));
                            }
                        }
                    }
                    break;
            }

            return value;
        }

        /// <summary>
        /// Adds the Attacker's conditional damage rates for the target's situation: full life, all
        /// enemies, bosses, and each state effect present. Returns 0 without a target character.
        /// </summary>
        private float CalculateDamageMultiplierFromStatus(DamageAssetData damageAsset)
        {
            if (TargetCharacter == null)
            {
                return 0f;
            }

            float value = 0f;

            if (TargetCharacter.IsCurrentMaxLife)
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageWhileHealthy);

                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the additional damage multiplier ({skillValue.GetPercentString(true)}) while at full life.");
                    }
                    else
                    {
                        LogProgress($"최대 생명력일 때 추가 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }
            
            var damageToEnemy = FindAttackerStatValue(StatNames.DamageToEnemies);
            if (TSValueEx.IsZero(damageToEnemy) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogProgress($"Calculate the damage multiplier ({damageToEnemy.GetPercentString(true)}) to enemies.");
                }
                else
                {
                    LogProgress($"적에게 주는 피해 배율({damageToEnemy.GetPercentString(true)})을 계산합니다.");
                }

                value += damageToEnemy;
            }

            if (TargetCharacter.Grade == MonsterGrades.Boss)
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToBossEnemies);

                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the damage multiplier ({skillValue.GetPercentString(true)}) to bosses.");
                    }
                    else 
                    {
                        LogProgress($"보스에게 주는 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Incapacitated))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToIncapacitatedEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Incapacitated state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"행동불가 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Burning))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToBurningEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Burning state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"연소 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Chilled))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToChiledEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Chill state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"오한 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Freeze))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToFreezeEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Frozen state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"빙결 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Jolted))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToJoltedEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Stunned state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"충격 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Slow))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToSlowedEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Slowed state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"둔화 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Stun))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToStunnedEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Stunned state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"기절 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            if (ContainsTargetCharacterStateEffect(StateEffects.Bleeding))
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToBleedingEnemies);
                if (TSValueEx.IsZero(skillValue) == false)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the Bleeding state damage multiplier ({skillValue.GetPercentString(true)}).");
                    }
                    else
                    {
                        LogProgress($"출혈 상태 피해 배율({skillValue.GetPercentString(true)})을 계산합니다.");
                    }

                    value += skillValue;
                }
            }

            // Reads the target's buff container without a null check. The tiers are cumulative:
            // three effects add the one-, two- and three-effect rates, each only when positive.
            int statusEffectCount = TargetCharacter.Buff.GetStateEffectCount();
            if (statusEffectCount >= 1)
            {
                var skillValue = FindAttackerStatValue(StatNames.DamageToEnemiesWithStateEffect);
                if (skillValue > 0)
                {
                    if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                    {
                        LogProgress($"Calculate the damage multiplier ({skillValue.GetPercentString(0f)}) for more than one status effects.");
                    }
                    else
                    {
                        LogProgress($"둘 이상의 상태 이상 피해 배율({skillValue.GetPercentString(0f)})을 계산합니다.");
                    }

                    value += skillValue;
                }
               
                if (statusEffectCount >= 2)
                {
                    skillValue = FindAttackerStatValue(StatNames.DamageToEnemiesWithMore2StatusEffect);
                    if (skillValue > 0)
                    {
                        if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                        {
                            LogProgress($"Calculate the damage multiplier ({skillValue.GetPercentString(0f)}) for more than one state effect.");
                        }
                        else
                        {
                            LogProgress($"둘 이상의 상태 이상 피해 배율({skillValue.GetPercentString(0f)})을 계산합니다.");
                        }

                        value += skillValue;
                    }

                    if (statusEffectCount >= 3)
                    {
                        skillValue = FindAttackerStatValue(StatNames.DamageToEnemiesWithMore3StatusEffect);
                        if (skillValue > 0)
                        {
                            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                            {
                                LogProgress($"Calculate the damage multiplier ({skillValue.GetPercentString(0f)}) for three or more status effects.");
                            }
                            else
                            {
                                LogProgress($"셋 이상의 상태 이상 피해 배율({skillValue.GetPercentString(0f)})을 계산합니다.");
                            }

                            value += skillValue;
                        }
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// The general skill damage rate is added even for hits without a skill. A named skill with
        /// valid data adds its category rate, and core or power skills add more against chilled or
        /// burning targets. The log lines show the running total, not the single addition.
        /// </summary>
        private float CalculateDamageMultiplierFromSkill(DamageResult damageResult)
        {
            var resultValue = FindAttackerStatValue(StatNames.DamageOfSkill);

            if (damageResult.Skill != SkillNames.None)
            {
                var skillData = JsonDataManager.FindSkillDataClone(damageResult.Skill);

                if (DataValidator.IsValid(skillData))
                {
                    switch (skillData.Category)
                    {
                        case SkillCategories.Basic:
                            resultValue += FindAttackerStatValue(StatNames.DamageOfBasicSkill);
                            break;

                        case SkillCategories.Core:
                            resultValue += FindAttackerStatValue(StatNames.DamageOfCoreSkill);
                            if (ContainsTargetCharacterStateEffect(StateEffects.Chilled))
                            {
                                resultValue += FindAttackerStatValue(StatNames.DamageOfCoreSkillToChiledEnemies);
                                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                                {
                                    LogProgress("Applying a damage multiplier ({0}) to Core skills when the target character is chilled.", resultValue.GetPercentString(true));
                                }
                                else
                                {
                                    LogProgress("피격 캐릭터가 오한 상태일 때 핵심 기술의 피해량 배율({0})을 적용합니다.", resultValue.GetPercentString(true));
                                }
                            }
                            break;

                        case SkillCategories.Assistant:
                            resultValue += FindAttackerStatValue(StatNames.DamageOfSecondarySkill);
                            break;

                        case SkillCategories.Power:
                            resultValue += FindAttackerStatValue(StatNames.DamageOfPowerSkill);
                            if (ContainsTargetCharacterStateEffect(StateEffects.Burning))
                            {
                                resultValue += FindAttackerStatValue(StatNames.DamageOfPowerSkillToBurningEnemies);
                                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                                {
                                    LogProgress("Apply damage multiplier ({0}) for Power skills when the target character is burning.", resultValue.GetPercentString(true));
                                }
                                else
                                {
                                    LogProgress("피격 캐릭터가 연소 상태일 때 강한 기술의 피해량 배율({0})을 적용합니다.", resultValue.GetPercentString(true));
                                }
                            }
                            break;

                        case SkillCategories.Ultimate:
                            resultValue += FindAttackerStatValue(StatNames.DamageOfUltimateSkill);
                            break;
                    }

                    if (TSValueEx.IsZero(resultValue) == false)
                    {
                        if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                        {
                            LogProgress("Calculate damage multiplier ({1}) based on skill type ({0}).", StringGetter.GetString(skillData.Category), resultValue.GetPercentString(true));
                        }
                        else
                        {
                            LogProgress("기술 종류({0})에 따른 피해량 배율({1})을 계산합니다.", StringGetter.GetString(skillData.Category), resultValue.GetPercentString(true));
                        }
                    }
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Applies only against Elite-grade targets while the Attacker has a buff from an
        /// assistant-category skill. Any other case returns 0.
        /// </summary>
        private float CalculateDamageMultiplierFromSkillCategory(DamageResult damageResult)
        {
            if (damageResult != null)
            {
                if (damageResult.Attacker != null)
                {
                    if (damageResult.TargetCharacter != null)
                    {
                        if (damageResult.TargetCharacter.Grade == MonsterGrades.Elite)
                        {
                            if (damageResult.Attacker.Buff.ContainsSkillCategory(SkillCategories.Assistant))
                            {
                                var result = FindAttackerStatValue(StatNames.DamageToEliteWithSecondarySkill);
                                LogProgress("기술 범주({0})에 따른 피해량 배율({1})을 계산합니다. ", StringGetter.GetString(SkillCategories.Assistant), result.GetPercentString(true));
                                return result;
                            }
                        }
                    }
                }
            }

            return 0f;
        }

        /// <summary>
        /// Multiplies the per-level rate by the skill's level, so 0.02 × level 5 = 0.1. The
        /// Attacker must have learned the result's skill. Its text goes straight into the shared
        /// builder.
        /// </summary>
        private float CalculateDamageMultiplierFromSkillByLevel(DamageResult damageResult)
        {
            if (damageResult != null)
            {
                if (damageResult.Attacker != null)
                {
                    if (damageResult.Attacker.Skill != null)
                    {
                        SkillEntity skill = damageResult.Attacker.Skill.Find(damageResult.Skill);
                        if (skill != null)
                        {
                            float result = FindAttackerStatValue(StatNames.DamageOfSkillBySkillLevel);
                            result *= skill.Level;
                            if (TSValueEx.IsZero(result) == false)
                            {
                                _stringBuilder.AppendLine(string.Format("+ 기술 레벨({0}) 비례에 따른 피해량 배율: ({1})", skill.Level, result.GetPercentString(true)));

                                return result;
                            }
                        }
                    }
                }
            }

            return 0f;
        }

        /// <summary>
        /// Scales a rate by the Attacker's stored critical chance, so 0.5 × 0.3 = 0.15. The result
        /// is 0 when the scaling stat is 0.
        /// </summary>
        private float CalculateDamageMultiplierFromAttackerStat()
        {
            float addValue = FindAttackerStatValue(StatNames.DamageRateOnCriticalChanceRate);
            if (TSValueEx.IsZero(addValue) == false)
            {
                addValue = addValue * FindAttackerStatValue(StatNames.CriticalChanceRate);
                return addValue;
            }

            return 0f;
        }

        /// <summary>
        /// Counterpart of CalculateAdditionalDamage for entries applied as a multiplier. Stat
        /// entries give (stat − default) × magnification. Weapon entries give the magnification
        /// when the player's equipped weapon subcategory is in the entry's list. As there, each
        /// qualifying entry assigns result, so the last one wins.
        /// </summary>
        private float CalculateAdditionalDamageMultiplier(DamageResult damageResult, int hitmarkLevel)
        {
            var additionalDamages = ScriptableDataManager.FindHitmark(damageResult.HitmarkName).Data.AdditionalDamages;

            if (DataValidator.IsValid(additionalDamages) == false)
            {
                return 0f;
            }

            float result = 0f;
            for (int i = 0; i < additionalDamages.Length; ++i)
            {
                if (additionalDamages[i].Application == AdditionalDamageApplications.Multilplier)
                {
                    if (additionalDamages[i].ConditionSkill == SkillNames.None || damageResult.Attacker.Skill.CheckLearned(additionalDamages[i].ConditionSkill))
                    {
                        switch (additionalDamages[i].AdditionalDamageType)
                        {
                            case AdditionalDamageTypes.StatOfAttacker:
                                {
                                    var statName = additionalDamages[i].StatNameForStatProportionalDamage;
                                    if (statName == StatNames.None)
                                    {
                                        continue;
                                    }

                                    var statData = JsonDataManager.FindStatDataClone(statName);
                                    if (DataValidator.IsValid(statData) == false)
                                    {
                                        continue;
                                    }

                                    var value = FindAttackerStatValue(statName) - statData.DefaultValue;
                                    var magnification = additionalDamages[i].GetMagnification(hitmarkLevel);

                                    result = value * magnification;

                                    LogProgress("능력치 비례 피해량 배율을 계산합니다.  능력치 이름(" + statName.ToLogString() + "), 능력치 값(" + value.GetPercentString(0f) + ")" + "* 능력치 비율(" + magnification.GetPercentString(1f) + ") = 최종 능력치 비례 피해 배율:(" + result.GetPercentString(1f) + ")");
                                    break;
                                }

                            case AdditionalDamageTypes.WeaponCategoryOfAttacker:
                                if (damageResult.Attacker != null && damageResult.Attacker.IsPlayer)
                                {
                                    // The weapon comes from the selected profile's inventory, not
                                    // from Attacker, so this branch is limited to player
                                    // Attackers.
                                    VItem weapon = ProfileInfo.Inventory.FindEquiped(EquipmentSlotTypes.Weapons);
                                    if (weapon != null)
                                    {
                                        var weaponItemData = JsonDataManager.FindItemDataClone(weapon.Name);
                                        if (additionalDamages[i].Contains(weaponItemData.SubCategory))
                                        {
                                            result = additionalDamages[i].GetMagnification(hitmarkLevel);
                                            if (TSValueEx.IsZero(result) == false)
                                            {
                                                LogProgress("장착한 무기 분류 피해량 배율(" + result.GetPercentString(true) + ")을 계산합니다. " + string.Format("공격자의 현재 무기: {0}({1}), ", weapon.Name.ToLogString(), weaponItemData.Category) + "추가 피해 무기 분류: (" + additionalDamages[i].WeaponCategoriesForProportionalDamage.GetString<ItemSubCategories>() + ")");
                                            }
                                        }
                                    }
                                }

                                break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the target's vulnerable rate whether or not the target is currently vulnerable.
        /// Only the two instant formulas apply it.
        /// </summary>
        private float CalculateVulnerableDamageMultiplier()
        {
            float vulnerableValue = FindTargetStatValue(StatNames.VulnerableDamageRate);
            if (TSValueEx.IsEqual(vulnerableValue, 1f) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
                {
                    _stringBuilder.AppendLine("취약 피해량 배율(" + vulnerableValue.GetPercentString(true) + ")을 적용합니다.");
                }
                else
                {
                    _stringBuilder.AppendLine("Apply a vulnerable damage multiplier(" + vulnerableValue.GetPercentString(true) + ").");
                }

                return vulnerableValue;
            }

            return 1f;
        }

        #endregion

        /// <summary>
        /// Formula for instant physical damage. For example: attack 200 × ratio 1.5 = 300; ×
        /// multiplier 1.35 = 405; + fixed 20 = 425; × reduction 0.567 × amplification 1.2 ×
        /// vulnerable 1.0 = 289.17, then raised to MinDamageValue if lower. ReducedDamageValue is
        /// 425 × (1 − 0.567) = 184.025, with no amplification and no floor.
        /// </summary>
        private void ComputePhysicalDamage(DamageAssetData damageAsset, int hitmarkLevel, ref DamageResult damageResult)
        {
            // Discards text left by earlier entries or helpers, so this log holds only this entry.
            _stringBuilder.Clear();
            _stringBuilder.AppendLine();    // 처음에 개행을 한 줄 넣어서 가독성을 높인다.

            float attackerValueTotalPhysical = CalculatePhysicalAttack();

            float factorDamageRatio = CalculatePhysicalDamageRatio(damageAsset, hitmarkLevel);

            // Ratio-based damage before any multiplier. Fixed damage is added only after the
            // multiplier, so multipliers never scale fixed damage.
            float tempDamageValue = attackerValueTotalPhysical * factorDamageRatio;

            string prefix;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Calculate physical damage. {0} Formula: [{1}(total attack) + {2}(damage ratio)]";
            }
            else
            {
                prefix = "물리 피해량을 계산합니다. {0} 계산식: [{1}(총 공격력) * {2}(피해량 계수)]";
            }

            _stringBuilder.AppendLine(string.Format(prefix, tempDamageValue.ToColorString(TSColors.Physical),
                                                            attackerValueTotalPhysical.ToColorString(TSColors.Magical),
                                                            factorDamageRatio.GetPercentString(1f)));

            // Passes 0 for the stack, so instant hits never get the stack term.
            float damageMultiplier = CalculatePhysicalDamageMultiplier(damageResult, hitmarkLevel, 0);

            // Fixed damage scales with the Level property; callers pass the same value as
            // hitmarkLevel.
            float fixedDamage = damageAsset.FixedDamage.GetValueByLevel(damageAsset.FixedDamageByLevel, Level);

            // 추가 고정 대미지
            float additionalFixedDamage = CalculateAdditionalDamage(damageResult, hitmarkLevel);

            float finalFixedDamage = fixedDamage + additionalFixedDamage;
            if (TSValueEx.IsZero(finalFixedDamage) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    prefix = "Calculate additional physical damage. {0} Formula: {1} (fixed damage) + {2} (additional damage)";
                }
                else
                {
                    prefix = "추가 물리 피해량을 계산합니다. {0} 계산식: {1}(고정 피해량) + {2}(추가 피해량)";
                }

                _stringBuilder.AppendLine(string.Format(prefix, finalFixedDamage.GetValueString(0f), fixedDamage.GetValueString(0f), additionalFixedDamage.GetValueString(0f)));
            }

            // The reduction, amplification and vulnerable helpers append to the builder, so they
            // run after the base lines and before the summary is inserted.
            float damageReduction = CalculatePhysicalDamageReduction(damageResult);
            float damageAmplification = CalculateDamageAmplification(damageAsset, damageResult);
            float vulnerableDamageMultiplier = CalculateVulnerableDamageMultiplier();

            float finalDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            finalDamageValue *= damageReduction * damageAmplification * vulnerableDamageMultiplier;

            // Measures the amount removed by reductions alone, before amplification and the floor.
            float reducedDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            reducedDamageValue *= 1f - damageReduction;

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Start calculating physical damage. {0} → {1}, {8}.\n Formula: [ ((Physical Damage ({2})) * Physical Damage Multiplier ({3})) + Additional Physical Damage ({4}) ] * Damage Reduction ({5}) * Damage Amplification ({6}) * Vulnerability Damage Multiplier ({7})\n";
            }
            else
            {
                prefix = "물리 피해량 계산을 시작합니다. {0} → {1}, {8}.\n 계산식: [ ((물리 피해량({2})) * 물리 피해량 배율({3})) + 추가 물리 피해량({4}) ] * 피해 감소({5}) * 피해량 증폭({6}) * 취약 피해량 배율({7})\n";
            }

            // Building this log line assumes Attacker is set.
            string suffix = string.Format(prefix, Attacker.Name.ToLogString(),
                                            TargetVital?.GetHierarchyName(),
                                            tempDamageValue.ToColorString(TSColors.Physical),
                                            damageMultiplier.GetPercentString(1f),
                                            finalFixedDamage.GetValueString(0f),
                                            (-1f + damageReduction).GetPercentString(0f),
                                            damageAmplification.GetPercentString(1f),
                                            vulnerableDamageMultiplier.GetPercentString(1f),
                                            finalDamageValue.ToColorString(TSColors.Physical));

            // The summary goes to the front of the buffer, ahead of every detail line appended
            // above.
            _stringBuilder.Insert(0, suffix);
            LogInfo(_stringBuilder.ToString());

            // The floor is applied after logging, so the log can show a value below the one
            // stored.
            finalDamageValue = Mathf.Max(damageAsset.MinDamageValue, finalDamageValue);
            damageResult.DamageValue = finalDamageValue;
            damageResult.ReducedDamageValue = reducedDamageValue;
        }

        /// <summary>
        /// Formula for physical damage over time. It matches the instant physical formula except
        /// that Stack adds stack − 1 to the multiplier and there is no vulnerable multiplier.
        /// Critical amplification is also skipped for over-time types.
        /// </summary>
        private void ComputePhysicalDamageOverTime(DamageAssetData damageAsset, int hitmarkLevel, int stack, ref DamageResult damageResult)
        {
            _stringBuilder.Clear();
            _stringBuilder.AppendLine();    // 처음에 개행을 한 줄 넣어서 가독성을 높인다.

            float attackerValueTotalPhysical = CalculatePhysicalAttack();

            float factorDamageRatio = CalculatePhysicalDamageRatio(damageAsset, hitmarkLevel);

            float tempDamageValue = attackerValueTotalPhysical * factorDamageRatio;

            string prefix;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Calculate physical damage. {0} Formula: [{1}(total attack) + {2}(damage ratio)]";
            }
            else
            {
                prefix = "물리 피해량을 계산합니다. {0} 계산식: [{1}(총 공격력) * {2}(피해량 계수)]";
            }

            _stringBuilder.AppendLine(string.Format(prefix, tempDamageValue.ToColorString(TSColors.Physical),
                                                            attackerValueTotalPhysical.ToColorString(TSColors.Magical),
                                                            factorDamageRatio.GetPercentString(1f)));

            // Unlike the instant formula, the Stack property reaches the multiplier here.
            float damageMultiplier = CalculatePhysicalDamageMultiplier(damageResult, hitmarkLevel, stack);

            float fixedDamage = damageAsset.FixedDamage.GetValueByLevel(damageAsset.FixedDamageByLevel, Level);

            // 추가 고정 대미지
            float additionalFixedDamage = CalculateAdditionalDamage(damageResult, hitmarkLevel);

            float finalFixedDamage = fixedDamage + additionalFixedDamage;
            if (TSValueEx.IsZero(finalFixedDamage) == false)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    prefix = "Calculate additional physical damage. {0} Formula: {1} (fixed damage) + {2} (additional damage)";
                }
                else
                {
                    prefix = "추가 물리 피해량을 계산합니다. {0} 계산식: {1}(고정 피해량) + {2}(추가 피해량)";
                }

                _stringBuilder.AppendLine(string.Format(prefix, finalFixedDamage.GetValueString(0f), fixedDamage.GetValueString(0f), additionalFixedDamage.GetValueString(0f)));
            }

            float damageReduction = CalculatePhysicalDamageReduction(damageResult);
            float damageAmplification = CalculateDamageAmplification(damageAsset, damageResult);

            float finalDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            finalDamageValue *= damageReduction * damageAmplification;

            float reducedDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            reducedDamageValue *= 1f - damageReduction;

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Starts calculating physical damage over time. {0} → {1}, {7}.\nEquation: [ (Physical Damage ({2}) * Physical Damage Multiplier ({3})) + Additional Physical Damage ({4}) ] * Damage Reduction ({5}) * Damage Amplification ({6})\n";
            }
            else
            {
                prefix = "물리 지속 피해량 계산을 시작합니다. {0} → {1}, {7}.\n계산식: [ (물리 피해량({2}) * 물리 피해량 배율({3})) + 추가 물리 피해량({4}) ] * 피해 감소({5}) * 피해량 증폭({6})\n";
            }

            _stringBuilder.Insert(0, string.Format(prefix, Attacker.Name.ToLogString(),
                                            TargetVital?.GetHierarchyName(),
                                            tempDamageValue.ToColorString(TSColors.Physical),
                                            damageMultiplier.GetPercentString(1f),
                                            finalFixedDamage.GetValueString(0f),
                                            (-1f + damageReduction).GetPercentString(0f),
                                            damageAmplification.GetPercentString(1f),
                                            finalDamageValue.ToColorString(TSColors.Physical)));
            LogInfo(_stringBuilder.ToString());

            finalDamageValue = Mathf.Max(damageAsset.MinDamageValue, finalDamageValue);
            damageResult.DamageValue = finalDamageValue;
            damageResult.ReducedDamageValue = reducedDamageValue;
        }

        /// <summary>
        /// Formula for instant magical damage. It reads the Attacker's total magic attack directly,
        /// so Attacker must be set. For example: magic attack 300 × ratio 1.2 = 360; × multiplier
        /// 1.25 = 450; + fixed 0; × reduction 0.4536 × amplification 1.0 × vulnerable 1.0 = 204.12.
        /// </summary>
        private void ComputeMagicalDamage(DamageAssetData damageAsset, int hitmarkLevel, ref DamageResult damageResult)
        {
            _stringBuilder.Clear();
            _stringBuilder.AppendLine();  // 처음에 개행을 한 줄 넣어서 가독성을 높인다.

            float attackerValueTotalMagical = Attacker.Stat.CalculateTotalMagicAttack();

            float factorDamageRatio = CalculateMagicalDamageRatio(damageAsset, hitmarkLevel);

            float tempDamageValue = attackerValueTotalMagical * factorDamageRatio;

            string prefix;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Calculate magic damage. {0} Formula: [{1}(total attack) * {2}(damage ratio)]";
            }
            else
            {
                prefix = "마법 피해량을 계산합니다. {0} 계산식: [{1}(총 공격력) * {2}(피해량 계수)]";
            }

            _stringBuilder.AppendLine(string.Format(prefix, tempDamageValue.ToColorString(TSColors.Magical),
                                                            attackerValueTotalMagical.ToColorString(TSColors.Magical),
                                                            factorDamageRatio.GetPercentString(1f)));

            float damageMultiplier = CalculateMagicDamageMultiplier(damageResult, hitmarkLevel, 0);

            float fixedDamage = damageAsset.FixedDamage.GetValueByLevel(damageAsset.FixedDamageByLevel, Level);

            // 추가 고정 대미지
            float additionalFixedDamage = CalculateAdditionalDamage(damageResult, hitmarkLevel);

            float finalFixedDamage = fixedDamage + additionalFixedDamage;
            // Unlike the physical formulas, the fixed-damage line is logged even when it is zero.
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Calculate additional magic damage. {0} Formula: {1} (fixed damage) + {2} (additional damage)";
            }
            else
            {
                prefix = "추가 마법 피해량을 계산합니다. {0} 계산식: {1}(고정 피해량) + {2}(추가 피해량)";
            }

            _stringBuilder.AppendLine(string.Format(prefix, finalFixedDamage.GetValueString(0f), fixedDamage.GetValueString(0f), additionalFixedDamage.GetValueString(0f)));

            float damageReduction = CalculateMagicDamageReduction(damageResult);
            float damageAmplification = CalculateDamageAmplification(damageAsset, damageResult);
            float vulnerableDamageMultiplier = CalculateVulnerableDamageMultiplier();

            float finalDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            finalDamageValue *= damageReduction * damageAmplification * vulnerableDamageMultiplier;

            float reducedDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            reducedDamageValue *= 1f - damageReduction;

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Start calculating magic damage. {0} → {1}, {8}.\n Formula: [ ((Magic Damage ({2}) * Magic Damage Multiplier ({3})) + Additional Magic Damage ({4}) ] * Damage Reduction ({5}) * Damage Amplification ({6}) * Vulnerability Damage Multiplier ({7}) = {8}\n";
            }
            else
            {
                prefix = "마법 피해량 계산을 시작합니다. {0} → {1}, {8}.\n 계산식: [ ((마법 피해량({2}) * 마법 피해량 배율({3})) + 추가 마법 피해량({4}) ] * 피해 감소({5}) * 피해량 증폭({6}) * 취약 피해량 배율({7}) = {8}\n";
            }

            string suffix = string.Format(prefix, Attacker.Name.ToLogString(),
                                            TargetVital?.GetHierarchyName(),
                                            tempDamageValue.ToColorString(TSColors.Magical),
                                            damageMultiplier.GetPercentString(1f),
                                            finalFixedDamage.GetValueString(1f),
                                            (-1f + damageReduction).GetPercentString(0f),
                                            damageAmplification.GetPercentString(1f),
                                            vulnerableDamageMultiplier.GetPercentString(1f),
                                            finalDamageValue.ToColorString(TSColors.Magical));

            _stringBuilder.Insert(0, suffix);
            LogInfo(_stringBuilder.ToString());

            finalDamageValue = Mathf.Max(damageAsset.MinDamageValue, finalDamageValue);
            damageResult.DamageValue = finalDamageValue;
            damageResult.ReducedDamageValue = reducedDamageValue;
        }

        /// <summary>
        /// Formula for magical damage over time. The base is the Attacker's calculated MagicAttack
        /// stat rather than total magic attack. Stacks add to the multiplier and there is no
        /// vulnerable multiplier.
        /// </summary>
        private void ComputeMagicalDamageOverTime(DamageAssetData damageAsset, int hitmarkLevel, int stack, ref DamageResult damageResult)
        {
            _stringBuilder.Clear();
            _stringBuilder.AppendLine();  // 처음에 개행을 한 줄 넣어서 가독성을 높인다.

            // The stat is read straight from Attacker with no fallback, so a missing Attacker is
            // not covered here.
            float attackerValueTotalMagical = Attacker.Stat.FindCalculateValue(StatNames.MagicAttack);

            float factorDamageRatio = CalculateMagicalDamageRatio(damageAsset, hitmarkLevel);

            float tempDamageValue = attackerValueTotalMagical * factorDamageRatio;

            string prefix;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Calculate magic damage. {0} Formula: [{1}(total attack) * {2}(damage ratio)]";
            }
            else
            {
                prefix = "마법 피해량을 계산합니다. {0} 계산식: [{1}(총 공격력) * {2}(피해량 계수)]";
            }

            _stringBuilder.AppendLine(string.Format(prefix, tempDamageValue.ToColorString(TSColors.Magical),
                                                            attackerValueTotalMagical.ToColorString(TSColors.Magical),
                                                            factorDamageRatio.GetPercentString(1f)));

            float damageMultiplier = CalculateMagicDamageMultiplier(damageResult, hitmarkLevel, stack);

            float fixedDamage = damageAsset.FixedDamage.GetValueByLevel(damageAsset.FixedDamageByLevel, Level);

            // 추가 고정 대미지
            float additionalFixedDamage = CalculateAdditionalDamage(damageResult, hitmarkLevel);

            float finalFixedDamage = fixedDamage + additionalFixedDamage;
            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Calculate additional magic damage. {0} Formula: {1} (fixed damage) + {2} (additional damage)";
            }
            else
            {
                prefix = "추가 마법 피해량을 계산합니다. {0} 계산식: {1}(고정 피해량) + {2}(추가 피해량)";
            }

            _stringBuilder.AppendLine(string.Format(prefix, finalFixedDamage.GetValueString(0f), fixedDamage.GetValueString(0f), additionalFixedDamage.GetValueString(0f)));

            float damageReduction = CalculateMagicDamageReduction(damageResult);
            float damageAmplification = CalculateDamageAmplification(damageAsset, damageResult);

            float finalDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            finalDamageValue *= damageReduction * damageAmplification;

            float reducedDamageValue = (tempDamageValue * damageMultiplier) + finalFixedDamage;
            reducedDamageValue *= 1f - damageReduction;

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                prefix = "Start calculating magic damage over time. {0} → {1}, {7}.\nEquation: [ ((Magic Damage ({2}) * Magic Damage Multiplier ({3})) + Additional Magic Damage ({4}) ] * Damage Reduction ({5}) * Damage Amplification ({6}) = {7}\n";
            }
            else
            {
                prefix = "마법 지속 피해량 계산을 시작합니다. {0} → {1}, {7}.\n계산식: [ ((마법 피해량({2}) * 마법 피해량 배율({3})) + 추가 마법 피해량({4}) ] * 피해 감소({5}) * 피해량 증폭({6}) = {7}\n";
            }

            _stringBuilder.Insert(0, string.Format(prefix, Attacker.Name.ToLogString(),
                                            TargetVital?.GetHierarchyName(),
                                            tempDamageValue.ToColorString(TSColors.Magical),
                                            damageMultiplier.GetPercentString(1f),
                                            finalFixedDamage.GetValueString(1f),
                                            (-1f + damageReduction).GetPercentString(0f),
                                            damageAmplification.GetPercentString(1f),
                                            finalDamageValue.ToColorString(TSColors.Magical)));
            LogInfo(_stringBuilder.ToString());

            finalDamageValue = Mathf.Max(damageAsset.MinDamageValue, finalDamageValue);
            damageResult.DamageValue = finalDamageValue;
            damageResult.ReducedDamageValue = reducedDamageValue;
        }

        /// <summary>
        /// Computes heal and restore amounts: fixed value plus reference × magnification, floored
        /// at MinDamageValue. Magnification starts from the runeword or asset value and grows by
        /// (Level − 1) × per-level and (Stack − 1) × per-stack. Fixed 10 with magnification 0.2 + 2
        /// × 0.05 + 1 × 0.1 = 0.4 (level 3, stack 2) and reference 500 gives 10 + 200 = 210.
        /// </summary>
        private void ComputeVitalValue(
            DamageAssetData damageAsset,
            float referenceValue,
            ref DamageResult damageResult)
        {
            float fixedDamageValue;
            if (damageAsset.MinFixedDamage > 0f)
            {
                fixedDamageValue = LoadFixedDamageOfLegendary(damageAsset.Hitmark);
            }
            else
            {
                fixedDamageValue = damageAsset.FixedDamage.GetValueByLevel(damageAsset.FixedDamageByLevel, Level);
            }

            float hitmarkMagnation;
            if (damageAsset.MinLinkedHitmarkMagnification > 0f)
            {
                hitmarkMagnation = LoadLinkedMagnificationOfLegendary(damageAsset.Hitmark);
            }
            else
            {
                hitmarkMagnation = damageAsset.LinkedHitmarkMagnification;
            }

            // Levels and stacks of 1 or less add nothing to the magnification.
            if (Level > 1)
            {
                hitmarkMagnation += (Level - 1) * damageAsset.LinkedValueMagnificationByLevel;
            }

            if (Stack > 1)
            {
                hitmarkMagnation += (Stack - 1) * damageAsset.LinkedValueMagnificationByStack;
            }

            // Against Elite targets while the Attacker has an assistant-category buff, the
            // heal-power stat is added to the magnification. Its text goes into the builder, which
            // this method never logs.
            if (damageResult != null)
            {
                if (damageResult.Attacker != null && damageResult.TargetCharacter != null)
                {
                    if (damageResult.TargetCharacter.Grade == MonsterGrades.Elite)
                    {
                        if (damageResult.Attacker.Buff.ContainsSkillCategory(SkillCategories.Assistant))
                        {
                            float result = FindAttackerStatValue(StatNames.HealPowerWithSecondarySkill);
                            _stringBuilder.Append(string.Format("기술 범주에 따른 회복량 배율을 계산합니다. {0}(기술 범주), {1}", StringGetter.GetString(SkillCategories.Assistant), result.GetPercentString(true)));
                            hitmarkMagnation += result;
                        }
                    }
                }
            }

            // The reference value is the one chosen by RefreshReferenceValue for this entry and
            // passed in by ComputeByType.
            float resultValue = fixedDamageValue + (referenceValue * hitmarkMagnation);

            resultValue = Mathf.Max(resultValue, damageAsset.MinDamageValue);

            damageResult.DamageValue = resultValue;
            damageResult.ReducedDamageValue = 0f;

            // A zero amount returns before any log line is written.
            if (TSValueEx.IsZero(resultValue))
            {
                return;
            }

            if (HitmarkEnumChecker.IsHeal(damageAsset.DamageType))
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogInfo("Calculate the amount of life heal. Fixed healing ({0}) + [Reference healing ({1}) * Reference healing factor ({2})] = {3}",
                                                                                            fixedDamageValue.GetValueString(),
                                                                                            referenceValue.GetValueString(),
                                                                                            hitmarkMagnation.GetPercentString(0f),
                                                                                            resultValue.GetValueString());
                }
                else
                {
                    LogInfo("생명력 회복량을 계산합니다. 고정 회복량({0}) + [참조 회복량({1}) * 참조 회복 계수({2})] = {3}",
                                                                                            fixedDamageValue.GetValueString(),
                                                                                            referenceValue.GetValueString(),
                                                                                            hitmarkMagnation.GetPercentString(0f),
                                                                                            resultValue.GetValueString());
                }
            }
            else if (damageAsset.DamageType == DamageTypes.Restore)
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogInfo("Calculate the amount of resource restored. Fixed healing ({0}) + [Reference healing ({1}) * Reference healing factor ({2})] = {3}",
                                                                                            fixedDamageValue.GetValueString(),
                                                                                            referenceValue.GetValueString(),
                                                                                            hitmarkMagnation.GetPercentString(0f),
                                                                                            resultValue.GetValueString());
                }
                else
                {
                    LogInfo("자원 회복량을 계산합니다. 고정 회복량({0}) + [참조 회복량({1}) * 참조 회복 계수({2})] = {3}",
                                                                                            fixedDamageValue.GetValueString(),
                                                                                            referenceValue.GetValueString(),
                                                                                            hitmarkMagnation.GetPercentString(0f),
                                                                                            resultValue.GetValueString());
                }
            }
            else
            {
                if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
                {
                    LogInfo("Calculate the amount of {4} restored. Fixed healing ({0}) + [Reference healing ({1}) * Reference healing factor ({2})] = {3}",
                                                                                            fixedDamageValue.GetValueString(),
                                                                                            referenceValue.GetValueString(),
                                                                                            hitmarkMagnation.GetPercentString(0f),
                                                                                            resultValue.GetValueString(),
                                                                                            damageAsset.DamageType);
                }
                else
                {
                    LogInfo("{4}  회복량을 계산합니다. 고정 회복량({0}) + [참조 회복량({1}) * 참조 회복 계수({2})] = {3}",
                                                                                            fixedDamageValue.GetValueString(),
                                                                                            referenceValue.GetValueString(),
                                                                                            hitmarkMagnation.GetPercentString(0f),
                                                                                            resultValue.GetValueString(),
                                                                                            damageAsset.DamageType);
                }
            }
        }

        /// <summary>
        /// Computes cooldown reduction: fixed + reference × level-scaled ratio × linked
        /// magnification, floored. Reference 10 s, ratio 0.5, magnification 1 at level 1 and stack
        /// 1, and fixed 1 give 6. Returns without writing DamageValue when there is no target
        /// character or it has no skill container.
        /// </summary>
        private void CooldownTimeReduction(
            DamageAssetData damageAsset,
            ref DamageResult damageResult)
        {
            if (TargetCharacter == null)
            {
                return;
            }

            if (TargetCharacter.Skill == null)
            {
                return;
            }

            // Unlike the damage formulas, the ratio always goes through GetValueByLevel, even at
            // level 1.
            float refValueMagnaification = damageAsset.DamageRatio.GetValueByLevel(damageAsset.DamageRatioByLevel, Level);
            float fixedDamageValue = damageAsset.FixedDamage.GetValueByLevel(damageAsset.FixedDamageByLevel, Level);
            float hitmarkMagnation = damageAsset.LinkedHitmarkMagnification;

            if (Level > 1)
            {
                hitmarkMagnation += (Level - 1) * damageAsset.LinkedValueMagnificationByLevel;
            }

            if (Stack > 1)
            {
                hitmarkMagnation += (Stack - 1) * damageAsset.LinkedValueMagnificationByStack;
            }

            float resultValue = fixedDamageValue + (ReferenceValue * refValueMagnaification * hitmarkMagnation);

            resultValue = Mathf.Max(resultValue, damageAsset.MinDamageValue);

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.English)
            {
                LogInfo("{0} Calculate the skill cooldown reduction: {5}. Formula: Fixed reduction ({1}) + [reference cooldown ({2}) * reference cooldown factor ({3}) * reference cooldown multiplier ({4})]",
                                                                            damageAsset.DamageType,
                                                                            fixedDamageValue.GetValueString(),
                                                                            ReferenceValue.GetValueString(),
                                                                            refValueMagnaification.GetPercentString(),
                                                                            hitmarkMagnation.GetPercentString(),
                                                                            resultValue.GetValueString());
            }
            else
            {
                LogInfo("{0} 재사용 대기 시간 감소량을 계산합니다. {5}. 계산식: 고정 감소량({1}) + [{2}(참조 재사용 대기시간) * {3}(참조 재사용 대기시간 계수)* {4}(참조 재사용 대기시간 배율)]",
                                                                            damageAsset.DamageType,
                                                                            fixedDamageValue.GetValueString(),
                                                                            ReferenceValue.GetValueString(),
                                                                            refValueMagnaification.GetPercentString(),
                                                                            hitmarkMagnation.GetPercentString(),
                                                                            resultValue.GetValueString());
            }

            // ReducedDamageValue is 0 because no reduction step applies to cooldown reduction.
            damageResult.DamageValue = resultValue;
            damageResult.ReducedDamageValue = 0f;
        }
    }
}
