using ObmeRix;
using ObmeRix.Projectiles;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Finds a target vital for the projectile it belongs to and hands it over with SetTarget. The
    /// detect type chooses the detector; the owner character's own vital is never picked. Without
    /// a target mask of its own it looks on the projectile's target layers.
    /// </summary>
    public class DetectSystem : XBehaviour
    {
        public Projectile OwnerProjectile;
        public DetectTypes DetectType = DetectTypes.Nearest;
        public LayerMask TargetMask;

        [Tooltip("0 이하라면 거리 제한 없이 탐색합니다.")]
        public float MaxDistance;

        public override void AutoGetComponents()
        {
            OwnerProjectile = GetComponentInParent<Projectile>();
        }

        protected void Awake()
        {
            if (OwnerProjectile == null)
            {
                OwnerProjectile = GetComponentInParent<Projectile>();
            }
        }

        /// <summary>
        /// Leaves the projectile's target unchanged when nothing is found.
        /// </summary>
        public void DoDetect()
        {
            IVitalDetector detector = CreateDetector();
            if (detector == null || OwnerProjectile == null)
            {
                return;
            }

            detector.MaxDistance = MaxDistance;
            detector.TargetMask = GetTargetMask();
            if (OwnerProjectile.Owner != null)
            {
                detector.OwnerSID = OwnerProjectile.Owner.SID;
            }

            Vital vital = detector.DoDetectVital(position);
            if (vital != null)
            {
                OwnerProjectile.SetTarget(vital);
            }
        }

        /// <summary>
        /// Without a mask of its own, the projectile's target layers are used.
        /// </summary>
        private LayerMask GetTargetMask()
        {
            if (TargetMask.value == 0 && OwnerProjectile.ColliderController != null)
            {
                return OwnerProjectile.ColliderController.TargetLayerMask;
            }

            return TargetMask;
        }

        private IVitalDetector CreateDetector()
        {
            switch (DetectType)
            {
                case DetectTypes.Nearest:
                    return new NearestVitalDetector();
                case DetectTypes.Farthest:
                    return new FarthestVitalDetector();
                case DetectTypes.LowestLife:
                    return new LowestLifeVitalDetector();
                case DetectTypes.HighestLife:
                    return new HighestLifeVitalDetector();
            }

            return null;
        }
    }
}
