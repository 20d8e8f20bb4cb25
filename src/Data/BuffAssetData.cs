using System;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// One buff. Stats, StatValues and StatValuesByLevel are parallel arrays; a level above 1 adds
    /// its ByLevel value once per level. A Duration of zero (with no MinDuration and no conditional
    /// duration) makes the buff permanent until it is removed. The Min/Max/Grow values are the
    /// ranges a runeword rolls in.
    /// </summary>
    [Serializable]
    public class BuffAssetData
    {
        public bool IsChangingAsset;

        public BuffNames Name;
        public BuffTargets Target;
        public BuffApplications Application;
        public BuffTypes Type;
        public StateEffects StateEffect;

        /// <summary>
        /// The skill whose level the buff is applied at.
        /// </summary>
        public SkillNames Skill;

        public int MaxLevel;
        public int MaxStack;

        // 지속시간
        public float Duration;
        public float DurationByLevel;
        public float MinDuration;
        public float MaxDuration;
        public float GrowDuration;

        /// <summary>
        /// The buff lasts while a condition holds rather than for a time, so it is shown as a
        /// temporary buff even without a duration.
        /// </summary>
        public bool ConditionalDuration;

        /// <summary>
        /// Time after the buff is removed before it can be applied again.
        /// </summary>
        public float RestTime;

        // 능력치
        public StatNames[] Stats;
        public float[] StatValues;
        public float[] StatValuesByLevel;
        public float[] MinStatValues;
        public float[] MaxStatValues;
        public float[] StatValuesIncreaseInRange;

        /// <summary>
        /// The hitmark the buff deals (damage or heal over time, instant damage or heal).
        /// </summary>
        public HitmarkNames Hitmark;

        [NonSerialized]
        private HitmarkAssetData _hitmarkAssetData;

        /// <summary>
        /// Runtime copy of the Hitmark asset, loaded on first use so that a hitmark which applies
        /// this buff again does not recurse. Never saved with the asset.
        /// </summary>
        public HitmarkAssetData HitmarkAssetData
        {
            get
            {
                if (_hitmarkAssetData == null && Hitmark != HitmarkNames.None)
                {
                    _hitmarkAssetData = ScriptableDataManager.FindHitmarkClone(Hitmark);
                }
                return _hitmarkAssetData;
            }
        }

        public bool IsValid()
        {
            return Name != BuffNames.None;
        }

        public float GetDuration(int level)
        {
            return Duration.GetValueByLevel(DurationByLevel, level);
        }

        /// <summary>
        /// Zero for an index beyond the value arrays.
        /// </summary>
        public float GetStatValue(int index, int level)
        {
            if (StatValues == null || index >= StatValues.Length)
            {
                return 0f;
            }

            float byLevel = 0f;
            if (StatValuesByLevel != null && index < StatValuesByLevel.Length)
            {
                byLevel = StatValuesByLevel[index];
            }

            return StatValues[index].GetValueByLevel(byLevel, level);
        }

        /// <summary>
        /// Checks that the parallel stat arrays line up. Problems are only logged.
        /// </summary>
        public void OnLoadData()
        {
            if (DataValidator.IsValidArray(Stats))
            {
                if (DataValidator.IsValidArray(StatValues) && StatValues.Length < Stats.Length)
                {
                    Log.Error("버프({0})의 StatValues 수가 Stats 수보다 적습니다.", Name.ToLogString());
                }

                if (DataValidator.IsValidArray(StatValuesByLevel) && StatValuesByLevel.Length < Stats.Length)
                {
                    Log.Error("버프({0})의 StatValuesByLevel 수가 Stats 수보다 적습니다.", Name.ToLogString());
                }
            }
        }

        /// <summary>
        /// The arrays are copied, so a caller may change a clone's values without touching the
        /// asset.
        /// </summary>
        public BuffAssetData Clone()
        {
            BuffAssetData clone = (BuffAssetData)MemberwiseClone();
            clone.Stats = CloneArray(Stats);
            clone.StatValues = CloneArray(StatValues);
            clone.StatValuesByLevel = CloneArray(StatValuesByLevel);
            clone.MinStatValues = CloneArray(MinStatValues);
            clone.MaxStatValues = CloneArray(MaxStatValues);
            clone.StatValuesIncreaseInRange = CloneArray(StatValuesIncreaseInRange);
            clone._hitmarkAssetData = null;
            return clone;
        }

        private static T[] CloneArray<T>(T[] array)
        {
            return array != null ? (T[])array.Clone() : null;
        }
    }
}
