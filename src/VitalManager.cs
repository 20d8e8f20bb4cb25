using System.Collections.Generic;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Finds the vital that owns a collider. Vitals register themselves while enabled, with every
    /// hit collider they have. Destroyed entries are dropped when they are met.
    /// </summary>
    public class VitalManager
    {
        private readonly Dictionary<Collider2D, Vital> _vitalsByCollider = new Dictionary<Collider2D, Vital>();
        private readonly List<Vital> _vitals = new List<Vital>();

        /// <summary>
        /// The registered vitals, dead ones included.
        /// </summary>
        public IReadOnlyList<Vital> Vitals
        {
            get
            {
                _vitals.RemoveAll(vital => vital == null);
                return _vitals;
            }
        }

        /// <summary>
        /// Registering again adds colliders the vital gained since.
        /// </summary>
        public void Register(Vital vital)
        {
            if (vital == null)
            {
                return;
            }

            if (!_vitals.Contains(vital))
            {
                _vitals.Add(vital);
            }

            if (vital.Colliders != null)
            {
                for (int i = 0; i < vital.Colliders.Length; i++)
                {
                    if (vital.Colliders[i] != null)
                    {
                        _vitalsByCollider[vital.Colliders[i]] = vital;
                    }
                }
            }
        }

        public void Unregister(Vital vital)
        {
            if (!_vitals.Remove(vital))
            {
                return;
            }

            if (vital.Colliders != null)
            {
                for (int i = 0; i < vital.Colliders.Length; i++)
                {
                    Collider2D collider = vital.Colliders[i];
                    if (!ReferenceEquals(collider, null) && _vitalsByCollider.TryGetValue(collider, out Vital found) && found == vital)
                    {
                        _vitalsByCollider.Remove(collider);
                    }
                }
            }
        }

        /// <summary>
        /// The vital that owns collider, alive or not; null for any other collider.
        /// </summary>
        public Vital Find(Collider2D collider)
        {
            if (collider == null)
            {
                return null;
            }

            if (_vitalsByCollider.TryGetValue(collider, out Vital vital))
            {
                if (vital != null)
                {
                    return vital;
                }

                _vitalsByCollider.Remove(collider);
            }

            return null;
        }

        /// <summary>
        /// The vital that owns collider when a hit on that collider can land: the vital is alive
        /// and the collider has no guard up.
        /// </summary>
        public Vital FindDamagable(Collider2D collider)
        {
            Vital vital = Find(collider);
            if (vital == null || !vital.IsAlive || vital.CheckGuard(collider))
            {
                return null;
            }

            return vital;
        }
    }
}
