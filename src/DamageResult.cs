using ObmeRix.Data;
using ObmeRix.Projectiles;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// The outcome of one damage entry of a hitmark against one target. DamageCalculator fills it
    /// in; the target vital applies it. The damage type and the hitmark name come from the damage
    /// entry, and the target character from the target vital.
    /// </summary>
    public class DamageResult
    {
        public DamageAssetData Asset { get; set; }

        public TSCharacter Attacker { get; set; }

        public AttackEntity AttackEntity { get; set; }

        public Projectile AttackProjectile { get; set; }

        public Vital TargetVital { get; set; }

        public Collider2D TargetVitalCollider { get; set; }

        /// <summary>
        /// -1 when the hit was computed without a target vital.
        /// </summary>
        public int TargetVitalColliderIndex { get; set; } = -1;

        public SkillNames Skill { get; set; }

        public int HitmarkLevel { get; set; }

        public float DamageValue { get; set; }

        /// <summary>
        /// The part of the damage that reductions took away, for display.
        /// </summary>
        public float ReducedDamageValue { get; set; }

        public bool IsCritical { get; set; }

        public bool IsDodge { get; set; }

        public Vector3 DamageDirection { get; set; }

        public GameObject DamageVFXPrefab { get; set; }

        public DamageTypes InstantVFXDamageType { get; set; }

        public DamageTypes DamageType
        {
            get { return Asset != null ? Asset.DamageType : DamageTypes.None; }
        }

        public HitmarkNames HitmarkName
        {
            get { return Asset != null ? Asset.Hitmark : HitmarkNames.None; }
        }

        public TSCharacter TargetCharacter
        {
            get { return TargetVital != null ? TargetVital.Owner : null; }
        }
    }
}
