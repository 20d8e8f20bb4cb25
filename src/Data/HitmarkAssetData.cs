using System;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// One hitmark: the damage entries an attack deals when it lands, with what it costs and what
    /// it shows. Every damage entry is tagged with this hitmark's name on load and on clone.
    /// </summary>
    [Serializable]
    public class HitmarkAssetData
    {
        public HitmarkNames Name;

        /// <summary>
        /// The skill whose level drives the level scaling. None for plain attacks.
        /// </summary>
        public SkillNames SkillName;

        public AttackEntityTypes EntityType;

        public bool IsCrowdControl;

        /// <summary>
        /// Diminishing return per extra target hit at the same time, as a fraction. Zero turns it
        /// off.
        /// </summary>
        public float DecrescenceRate;

        public DamageAssetData[] Damages;

        public AdditionalDamageAssetData[] AdditionalDamages;

        public HitmarkNames[] ChildHitmarks;

        // 자원
        public VitalConsumeTypes ResourceConsumeType;
        public float UseResourceValue;
        public float RestoreResourceValue;

        // 효과
        public GameObject[] DamageVFXPrefabs;
        public DamageTypes InstantVFXDamageType;

        public void OnLoadData()
        {
            TagDamages();
        }

        /// <summary>
        /// The damage entries are cloned, so a caller may change a clone's entries without touching
        /// the asset. The other arrays are shared.
        /// </summary>
        public HitmarkAssetData Clone()
        {
            HitmarkAssetData clone = (HitmarkAssetData)MemberwiseClone();
            if (Damages != null)
            {
                clone.Damages = new DamageAssetData[Damages.Length];
                for (int i = 0; i < Damages.Length; i++)
                {
                    clone.Damages[i] = Damages[i]?.Clone();
                }
            }

            clone.TagDamages();
            return clone;
        }

        private void TagDamages()
        {
            if (Damages == null)
            {
                return;
            }

            for (int i = 0; i < Damages.Length; i++)
            {
                if (Damages[i] != null)
                {
                    Damages[i].Hitmark = Name;
                }
            }
        }
    }
}
