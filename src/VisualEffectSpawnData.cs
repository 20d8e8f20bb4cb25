using System;
using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Projectiles;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// A set of visual effects that one animation event spawns. SpawnType decides which of them:
    /// all in order (Sequentially), one at random (Randomly) or the one at DesignatedIndex
    /// (Designated). Each effect is placed at its spawn point plus its offset, mirrored when the
    /// owner faces left.
    /// </summary>
    [Serializable]
    public class VisualEffectSpawnData
    {
        public VisualEffectData[] Effects;

        public EffectSpawnTypes SpawnType;

        public int DesignatedIndex;

        /// <summary>
        /// When on, each spawn happens only with SpawnChance (0 to 1).
        /// </summary>
        public bool UseSpawnChance;

        [Range(0f, 1f)]
        public float SpawnChance = 1f;

        [NonSerialized]
        private TSCharacter _owner;

        [NonSerialized]
        private float _spawnChance = 1f;

        /// <summary>
        /// Reads the values behind the toggles into the state the spawns use: the chance is
        /// SpawnChance only while UseSpawnChance is on, and always spawns otherwise.
        /// </summary>
        public void LoadToggleValues()
        {
            _spawnChance = UseSpawnChance ? Mathf.Clamp01(SpawnChance) : 1f;
        }

        public void SetOwner(TSCharacter owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// False when there is no effect to spawn or the chance roll fails.
        /// </summary>
        public bool TrySpawnVisualEffect()
        {
            if (!DataValidator.IsValidArray(Effects))
            {
                return false;
            }

            if (_spawnChance >= 1f)
            {
                return true;
            }

            return TSRandomEx.Range(0f, 1f) < _spawnChance;
        }

        /// <summary>
        /// Each effect spawned is added to spawnedVFXs, so the caller can despawn it later.
        /// </summary>
        public void SpawnVisualEffects(Transform point, List<VFX> spawnedVFXs)
        {
            if (!DataValidator.IsValidArray(Effects))
            {
                return;
            }

            switch (SpawnType)
            {
                case EffectSpawnTypes.Sequentially:
                    for (int i = 0; i < Effects.Length; i++)
                    {
                        SpawnVisualEffect(Effects[i], point, spawnedVFXs);
                    }
                    break;

                case EffectSpawnTypes.Randomly:
                    SpawnVisualEffect(Effects[TSRandomEx.Range(0, Effects.Length)], point, spawnedVFXs);
                    break;

                case EffectSpawnTypes.Designated:
                    if (DesignatedIndex >= 0 && DesignatedIndex < Effects.Length)
                    {
                        SpawnVisualEffect(Effects[DesignatedIndex], point, spawnedVFXs);
                    }
                    else
                    {
                        Log.Error("지정된 이펙트의 인덱스({0})가 범위를 벗어났습니다. 이펙트의 수: {1}", DesignatedIndex, Effects.Length);
                    }
                    break;
            }
        }

        private void SpawnVisualEffect(VisualEffectData data, Transform point, List<VFX> spawnedVFXs)
        {
            if (data.Prefab == null)
            {
                return;
            }

            bool isFacingLeft = _owner != null && !_owner.IsFacingRight;

            Vector3 offset = data.SpawnOffset;
            if (isFacingLeft)
            {
                offset.x = -offset.x;
            }

            Vector3 spawnPosition = GetPointPosition(data.SpawnPointType, point) + offset;

            VFX vfx = VFXManager.Spawn(data.Prefab, spawnPosition, true);
            if (vfx != null)
            {
                // A pooled clone keeps the scale of its last use, so the side is set both ways.
                Vector3 scale = vfx.transform.localScale;
                scale.x = isFacingLeft ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
                vfx.transform.localScale = scale;
                spawnedVFXs.Add(vfx);
            }
        }

        /// <summary>
        /// None is the event's own point; an owner point that is missing falls back to it.
        /// </summary>
        private Vector3 GetPointPosition(PointTypes pointType, Transform point)
        {
            switch (pointType)
            {
                case PointTypes.OwnerCharacter:
                    if (_owner != null)
                    {
                        return _owner.position;
                    }
                    break;

                case PointTypes.OwnerProjectile:
                    Projectile projectile = point != null ? point.GetComponentInParent<Projectile>() : null;
                    if (projectile != null)
                    {
                        return projectile.position;
                    }
                    break;
            }

            return point != null ? point.position : Vector3.zero;
        }
    }
}
