using System;

namespace ObmeRix.Data
{
    /// <summary>
    /// One damage entry of a hitmark. Ratios are fractions (1.5 = 150%); the ByLevel values are
    /// added once per level above 1. A positive Min* value means the value is rolled by an equipped
    /// runeword between Min* and Max*, growing by Grow* (or *IncreaseInRange) per step.
    /// </summary>
    [Serializable]
    public class DamageAssetData
    {
        /// <summary>
        /// The hitmark this entry belongs to. HitmarkAssetData writes its own name here when it is
        /// loaded or cloned.
        /// </summary>
        public HitmarkNames Hitmark;

        public DamageTypes DamageType;

        public bool IgnoreDodge;

        public bool IsPowerfulAttack;

        // 공격력 비례 피해
        public float DamageRatio;
        public float DamageRatioByLevel;
        public float MinDamageRatio;
        public float MaxDamageRatio;
        public float DamageRatioIncreaseInRange;

        // 고정 피해
        public int FixedDamage;
        public float FixedDamageByLevel;
        public float MinFixedDamage;
        public float MaxFixedDamage;
        public float GrowFixedDamage;

        // 연결된 값 비례
        public LinkedDamageTypes LinkedDamageType;
        public float LinkedHitmarkMagnification;
        public float LinkedValueMagnificationByLevel;
        public float LinkedValueMagnificationByStack;
        public float MinLinkedHitmarkMagnification;
        public float MaxLinkedHitmarkMagnification;
        public float GrowLinkedHitmarkMagnification;

        /// <summary>
        /// The result never falls below this value.
        /// </summary>
        public float MinDamageValue;

        /// <summary>
        /// A target at or below this life rate is executed. Zero never executes.
        /// </summary>
        public float ExecutionConditionalTargetLifeRate;

        // 적중 시
        public BuffNames BuffOnHit;
        public HitmarkNames NameOnHit;

        [NonSerialized]
        private BuffAssetData _buffAssetOnHit;

        /// <summary>
        /// Runtime copy of the BuffOnHit asset, loaded on first use so that a buff whose own
        /// hitmark applies the same buff does not recurse. Never saved with the asset.
        /// </summary>
        public BuffAssetData BuffAssetOnHit
        {
            get
            {
                if (_buffAssetOnHit == null && BuffOnHit != BuffNames.None)
                {
                    _buffAssetOnHit = ScriptableDataManager.FindBuffClone(BuffOnHit);
                }
                return _buffAssetOnHit;
            }
        }

        /// <summary>
        /// A field-by-field copy; the runtime buff copy is loaded again by the clone when used.
        /// </summary>
        public DamageAssetData Clone()
        {
            DamageAssetData clone = (DamageAssetData)MemberwiseClone();
            clone._buffAssetOnHit = null;
            return clone;
        }
    }
}
