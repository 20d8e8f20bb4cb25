using System.Collections.Generic;
using ObmeRix;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// An attack that hits through a trigger collider on its own object. Activate turns the
    /// collider on; every vital whose collider is on a layer in the target mask and touches it
    /// while active is hit once per activation. With a target set (a projectile that struck a
    /// vital), Activate hits that target at once instead. LateDamageHit attacks are never given a
    /// target: they hit only through their area, later in the projectile's life.
    /// </summary>
    public class AttackAreaEntity : AttackEntity
    {
        [Tooltip("발사체가 대상에 부딪혔을 때 즉시 공격하지 않고, 공격 범위로만 나중에 공격합니다.")]
        public bool LateDamageHit;

        [Tooltip("비어 있다면 소유 캐릭터의 TargetMask를 사용합니다.")]
        public LayerMask TargetLayerMask;

        public Collider2D AreaCollider;

        private readonly List<Vital> _hitVitals = new List<Vital>();

        public override void AutoGetComponents()
        {
            AreaCollider = GetComponent<Collider2D>();
        }

        protected override void Awake()
        {
            base.Awake();

            if (AreaCollider == null)
            {
                AreaCollider = GetComponent<Collider2D>();
            }
        }

        public override void Activate()
        {
            _hitVitals.Clear();

            if (HitTarget())
            {
                return;
            }

            IsActive = true;
            if (AreaCollider != null)
            {
                AreaCollider.enabled = true;
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();

            _hitVitals.Clear();
            if (AreaCollider != null)
            {
                AreaCollider.enabled = false;
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            TryHit(collision);
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            TryHit(collision);
        }

        private void TryHit(Collider2D collision)
        {
            if (!IsActive)
            {
                return;
            }

            if (!collision.IsInMask(GetTargetMask()))
            {
                return;
            }

            Vital vital = Singleton<VitalManager>.Instance.FindDamagable(collision);
            if (vital == null || _hitVitals.Contains(vital))
            {
                return;
            }

            _hitVitals.Add(vital);
            Hit(vital, collision, _hitVitals.Count);
        }

        private LayerMask GetTargetMask()
        {
            if (TargetLayerMask.value == 0 && Owner != null)
            {
                return Owner.TargetMask;
            }

            return TargetLayerMask;
        }
    }
}
