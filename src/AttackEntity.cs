using ObmeRix.Data;
using ObmeRix.Projectiles;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// One attack of a character or a projectile, named by its hitmark. When it lands on a vital,
    /// the hitmark is computed by DamageCalculator from both sides' stats and each result is
    /// applied to the vital; then the on-hit buff and hitmark of each damage entry and the child
    /// hitmarks follow. An attack never hits its own owner.
    /// </summary>
    public abstract class AttackEntity : XBehaviour
    {
        public HitmarkNames Name;
        public string NameString;

        public TSCharacter Owner { get; private set; }

        public Projectile OwnerProjectile { get; private set; }

        /// <summary>
        /// The vital the next activation hits. Cleared once that hit is made.
        /// </summary>
        public Vital Target { get; private set; }

        public HitmarkAssetData HitmarkAssetData { get; private set; }

        public bool IsActive { get; protected set; }

        public override void AutoSetting()
        {
            if (Name != HitmarkNames.None)
            {
                NameString = Name.ToString();
            }
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref Name, NameString, false);
        }

        protected virtual void Awake()
        {
            OwnerProjectile = GetComponentInParent<Projectile>();
            if (OwnerProjectile != null)
            {
                Owner = OwnerProjectile.Owner;
            }
            else
            {
                Owner = GetComponentInParent<TSCharacter>();
            }
        }

        /// <summary>
        /// Loads the hitmark and returns the attack to its inactive state.
        /// </summary>
        public virtual void Initialization()
        {
            LoadHitmark();
            Target = null;
            Deactivate();
        }

        public void SetOwner(TSCharacter owner)
        {
            Owner = owner;
        }

        public void SetTarget(Vital target)
        {
            Target = target;
        }

        public abstract void Activate();

        public virtual void Deactivate()
        {
            IsActive = false;
        }

        #region Hit

        private bool LoadHitmark()
        {
            if (HitmarkAssetData == null && Name != HitmarkNames.None)
            {
                HitmarkAssetData = ScriptableDataManager.FindHitmarkClone(Name);
            }

            return HitmarkAssetData != null;
        }

        /// <summary>
        /// Hits target with this attack's hitmark. hitCountAtTime is how many vitals this activation
        /// has hit, this one included; it drives the hitmark's diminishing return. False when
        /// nothing was hit.
        /// </summary>
        protected bool Hit(Vital target, Collider2D targetCollider, int hitCountAtTime)
        {
            if (target == null || !target.IsAlive)
            {
                return false;
            }

            if (Owner != null && target.Owner == Owner)
            {
                return false;
            }

            if (!LoadHitmark())
            {
                LogWarning("히트마크 데이터를 찾을 수 없어 공격할 수 없습니다.");
                return false;
            }

            LogInfo("공격이 적중합니다. {0}", target.GetHierarchyName());

            ApplyHitmark(HitmarkAssetData, target, targetCollider, hitCountAtTime);

            // 적중 시 자원 회복
            if (HitmarkAssetData.RestoreResourceValue > 0f && Owner != null && Owner.MyVital != null)
            {
                Owner.MyVital.Restore(Mathf.RoundToInt(HitmarkAssetData.RestoreResourceValue));
            }

            return true;
        }

        private void ApplyHitmark(HitmarkAssetData hitmarkAssetData, Vital target, Collider2D targetCollider, int hitCountAtTime)
        {
            DamageCalculator calculator = new DamageCalculator
            {
                HitmarkAssetData = hitmarkAssetData,
                Attacker = Owner,
                AttackEntity = this,
                AttackProjectile = OwnerProjectile,
            };
            calculator.SetTargetVital(target);
            calculator.SetTargetVitalCollider(targetCollider);
            calculator.SetDecrescenceRate(hitCountAtTime);
            calculator.Compute();

            if (calculator.DamageResults == null)
            {
                return;
            }

            for (int i = 0; i < calculator.DamageResults.Count; i++)
            {
                DamageResult damageResult = calculator.DamageResults[i];
                target.TakeDamage(damageResult);
                ApplyOnHit(damageResult, target, targetCollider, hitCountAtTime);
            }

            if (hitmarkAssetData.ChildHitmarks != null)
            {
                for (int i = 0; i < hitmarkAssetData.ChildHitmarks.Length; i++)
                {
                    ApplyLinkedHitmark(hitmarkAssetData.ChildHitmarks[i], target, targetCollider, hitCountAtTime);
                }
            }
        }

        /// <summary>
        /// A dodged entry adds nothing. The buff goes to the target's character at the hitmark's
        /// level with the attacker as its source.
        /// </summary>
        private void ApplyOnHit(DamageResult damageResult, Vital target, Collider2D targetCollider, int hitCountAtTime)
        {
            if (damageResult.IsDodge || damageResult.Asset == null)
            {
                return;
            }

            BuffAssetData buffOnHit = damageResult.Asset.BuffAssetOnHit;
            if (buffOnHit != null && target.IsAlive && target.Owner != null && target.Owner.Buff != null)
            {
                target.Owner.Buff.Add(buffOnHit, Mathf.Max(1, damageResult.HitmarkLevel), Owner);
            }

            ApplyLinkedHitmark(damageResult.Asset.NameOnHit, target, targetCollider, hitCountAtTime);
        }

        private void ApplyLinkedHitmark(HitmarkNames hitmarkName, Vital target, Collider2D targetCollider, int hitCountAtTime)
        {
            if (hitmarkName == HitmarkNames.None || !target.IsAlive)
            {
                return;
            }

            HitmarkAssetData linked = ScriptableDataManager.FindHitmarkClone(hitmarkName);
            if (linked != null)
            {
                ApplyHitmark(linked, target, targetCollider, hitCountAtTime);
            }
        }

        /// <summary>
        /// Hits the target set by SetTarget once and clears it. False without a target.
        /// </summary>
        protected bool HitTarget()
        {
            if (Target == null)
            {
                return false;
            }

            Vital target = Target;
            Target = null;

            Hit(target, target.GetNotGuardCollider(), 1);
            return true;
        }

        #endregion

        #region Log

        protected void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Attack, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        protected void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Attack, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        #endregion
    }
}
