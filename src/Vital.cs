using System.Collections;
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Projectiles;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// The hittable part of a character or a projectile: its hit colliders, its life and its
    /// resources. The Life, Mana, Barrier and other VitalResource components sit on the vital's
    /// object or below it. While enabled, the vital is registered with the VitalManager so attacks
    /// can find it from a collider. Every second a living vital regenerates life and resource from
    /// its owner's LifeRegeneration and ResourceRegeneration stats.
    /// </summary>
    public class Vital : XBehaviour
    {
        private const float RECOVERY_INTERVAL = 1f;

        [Tooltip("피격 콜라이더를 소유 캐릭터의 몸체 콜라이더 크기에 맞춥니다.")]
        public bool BasedOnOwnerCollider;

        public VitalColliderHandler ColliderHandler = new VitalColliderHandler();

        public Collider2D[] Colliders;

        private bool[] _guards;
        private Coroutine _recoveryCoroutine;

        #region Components

        public TSCharacter Owner { get; private set; }

        /// <summary>
        /// The projectile this vital belongs to; null for a character's vital.
        /// </summary>
        public Projectile OwnerProjectile { get; private set; }

        public Life Life { get; private set; }

        public Mana Mana { get; private set; }

        public Barrier Barrier { get; private set; }

        /// <summary>
        /// The resource skills are paid with: mana, energy or rage. Null when the vital has none.
        /// </summary>
        public VitalResource SkillResource { get; private set; }

        public Collider2D Collider
        {
            get { return DataValidator.IsValidArray(Colliders) ? Colliders[0] : null; }
        }

        public HUDGauge HUDGauge { get; set; }

        public UIGauge Gauge { get; private set; }

        #endregion

        #region Values

        public bool IsAlive
        {
            get { return Life != null && Life.IsAlive; }
        }

        public float CurrentLife
        {
            get { return Life != null ? Life.Current : 0f; }
        }

        public float MaxLife
        {
            get { return Life != null ? Life.Max : 0f; }
        }

        public float LifeRate
        {
            get { return Life != null ? Life.Rate : 0f; }
        }

        public float CurrentBarrier
        {
            get { return Barrier != null ? Barrier.Current : 0f; }
        }

        public float MaxBarrier
        {
            get { return Barrier != null ? Barrier.Max : 0f; }
        }

        public float BarrierRate
        {
            get { return Barrier != null ? Barrier.Rate : 0f; }
        }

        public float CurrentResource
        {
            get { return SkillResource != null ? SkillResource.Current : 0f; }
        }

        public float MaxResource
        {
            get { return SkillResource != null ? SkillResource.Max : 0f; }
        }

        public float ResourceRate
        {
            get { return SkillResource != null ? SkillResource.Rate : 0f; }
        }

        public VitalResourceTypes ResourceType
        {
            get { return SkillResource != null ? SkillResource.Type : VitalResourceTypes.None; }
        }

        /// <summary>
        /// Life restored by the last regeneration tick.
        /// </summary>
        public float LifeRecoveryPoint { get; private set; }

        /// <summary>
        /// Resource restored by the last regeneration tick.
        /// </summary>
        public float ResourceRecoveryPoint { get; private set; }

        #endregion

        #region Life cycle

        protected void Awake()
        {
            SetupComponents();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            SetupComponents();
            Singleton<VitalManager>.Instance.Register(this);

            if (IsAlive)
            {
                StartRecovery();
            }
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            StopRecovery();
            Singleton<VitalManager>.Instance.Unregister(this);
        }

        protected override void OnRelease()
        {
            base.OnRelease();

            Singleton<VitalManager>.Instance.Unregister(this);
        }

        /// <summary>
        /// Finds the owner and the parts. Safe to run again: parts added since the last run are
        /// picked up and the death handler is attached once.
        /// </summary>
        private void SetupComponents()
        {
            OwnerProjectile = GetComponentInParent<Projectile>();
            Owner = OwnerProjectile == null ? GetComponentInParent<TSCharacter>() : null;

            if (!DataValidator.IsValidArray(Colliders))
            {
                Colliders = GetComponentsInChildren<Collider2D>(true);
            }
            if (_guards == null || _guards.Length != Colliders.Length)
            {
                _guards = new bool[Colliders.Length];
            }

            Life newLife = GetComponentInChildren<Life>(true);
            if (Life != null && Life != newLife)
            {
                Life.OnDeath -= OnDeath;
            }
            Life = newLife;
            if (Life != null)
            {
                Life.SetVital(this);
                Life.OnDeath -= OnDeath;
                Life.OnDeath += OnDeath;
            }

            Barrier = null;
            Mana = null;
            SkillResource = null;

            VitalResource[] resources = GetComponentsInChildren<VitalResource>(true);
            for (int i = 0; i < resources.Length; i++)
            {
                resources[i].SetVital(this);

                if (resources[i] is Barrier barrier)
                {
                    Barrier = barrier;
                    continue;
                }

                if (resources[i] is Mana mana)
                {
                    Mana = mana;
                }

                if (SkillResource == null)
                {
                    SkillResource = resources[i];
                }
            }
        }

        /// <summary>
        /// Brings the vital back to full life, loads the resources and starts regeneration. A
        /// character's vital is initialized when the character is; a projectile's on every spawn.
        /// </summary>
        public void Initialize()
        {
            SetupComponents();
            Singleton<VitalManager>.Instance.Register(this);

            Life?.Initialize();

            if (Barrier != null)
            {
                Barrier.RefreshMaxValue();
                Barrier.LoadCurrentValue();
            }

            if (SkillResource != null)
            {
                SkillResource.RefreshMaxValue();
                SkillResource.LoadCurrentValue();
            }

            ResetGuards();
            StartRecovery();

            if (Owner == null || !Owner.IsPlayer)
            {
                SetHUD();
            }

            RefreshLifeGauge();
            RefreshBarrierGauge();
            RefreshResourceGauge();
        }

        #endregion

        #region Damage

        /// <summary>
        /// Applies one computed result. Heal and restore results restore the vital; every other
        /// damage type is damage, refused while invulnerable, is taken from the barrier first and then from life. A dodged
        /// result changes nothing. An execution (float.MaxValue) ignores the barrier.
        /// </summary>
        public void TakeDamage(DamageResult damageResult)
        {
            if (damageResult == null || !IsAlive || damageResult.IsDodge)
            {
                return;
            }

            DamageTypes damageType = damageResult.DamageType;
            if (damageType.IsHeal())
            {
                Heal(Mathf.RoundToInt(damageResult.DamageValue));
                return;
            }

            if (damageType == DamageTypes.Restore)
            {
                Restore(Mathf.RoundToInt(damageResult.DamageValue));
                return;
            }

            // Cooldown reduction and charge entries act on skills, not on the vital.
            if (damageType == DamageTypes.None || damageType == DamageTypes.CooldownTimeReduction || damageType == DamageTypes.Charge)
            {
                return;
            }

            if (Life.CheckInvulnerable())
            {
                LogInfo("무적 상태이므로 피해를 받지 않습니다. {0}", damageResult.HitmarkName.ToLogString());
                return;
            }

            float damage = damageResult.DamageValue;
            if (damage < float.MaxValue && Barrier != null && Barrier.Current > 0)
            {
                int absorbed = Mathf.Min(Barrier.Current, Mathf.CeilToInt(damage));
                if (Barrier.UseCurrentValue(absorbed))
                {
                    damage = Mathf.Max(0f, damage - absorbed);
                }
            }

            Life.TakeDamage(damageResult, damage);
            SpawnDamageVFX(damageResult);
            RefreshLifeGauge();
        }

        /// <summary>
        /// The hit effect the calculator picked for this result, at the struck collider.
        /// </summary>
        private void SpawnDamageVFX(DamageResult damageResult)
        {
            if (damageResult.DamageVFXPrefab == null)
            {
                return;
            }

            Collider2D hitCollider = damageResult.TargetVitalCollider != null ? damageResult.TargetVitalCollider : Collider;
            Vector3 hitPosition = hitCollider != null ? hitCollider.bounds.center : position;
            VFXManager.Spawn(damageResult.DamageVFXPrefab, hitPosition);
        }

        public void Heal(int value)
        {
            if (Life == null)
            {
                return;
            }

            if (Life.Heal(value) > 0)
            {
                RefreshLifeGauge();
            }
        }

        public void Restore(int value)
        {
            if (SkillResource == null)
            {
                return;
            }

            if (SkillResource.Recover(value) > 0)
            {
                RefreshResourceGauge();
            }
        }

        protected virtual void OnDeath()
        {
            StopRecovery();
            RefreshLifeGauge();
        }

        #endregion

        #region Recovery

        private void StartRecovery()
        {
            if (_recoveryCoroutine == null)
            {
                _recoveryCoroutine = StartXCoroutine(ProcessRecovery());
            }
        }

        private void StopRecovery()
        {
            StopXCoroutine(ref _recoveryCoroutine);
        }

        private IEnumerator ProcessRecovery()
        {
            var wait = new WaitForSeconds(RECOVERY_INTERVAL);
            while (true)
            {
                yield return wait;

                if (IsAlive && RefreshRecoveryPoints())
                {
                    OnRecovery();
                }
            }
        }

        /// <summary>
        /// Reads this tick's regeneration from the owner's stats. False when there is nothing to
        /// restore (no owner stats, no regeneration, or everything already full).
        /// </summary>
        private bool RefreshRecoveryPoints()
        {
            LifeRecoveryPoint = 0f;
            ResourceRecoveryPoint = 0f;

            if (Owner == null || Owner.Stat == null)
            {
                return false;
            }

            if (Life != null && Life.IsDamaged)
            {
                LifeRecoveryPoint = Mathf.Max(0f, Owner.Stat.FindValue(StatNames.LifeRegeneration));
            }

            if (SkillResource != null && SkillResource.Current < SkillResource.Max)
            {
                ResourceRecoveryPoint = Mathf.Max(0f, Owner.Stat.FindValue(StatNames.ResourceRegeneration) * Owner.Stat.FindValue(StatNames.ResourceRegenerationMultiplier));
            }

            return LifeRecoveryPoint > 0f || ResourceRecoveryPoint > 0f;
        }

        /// <summary>
        /// One regeneration tick: restores LifeRecoveryPoint life and ResourceRecoveryPoint
        /// resource.
        /// </summary>
        protected virtual void OnRecovery()
        {
            if (LifeRecoveryPoint > 0f)
            {
                Heal(Mathf.RoundToInt(LifeRecoveryPoint));
            }

            if (ResourceRecoveryPoint > 0f)
            {
                Restore(Mathf.RoundToInt(ResourceRecoveryPoint));
            }
        }

        #endregion

        #region Potion

        /// <summary>
        /// The base heals the whole amount at once; the player's vital spreads it over duration.
        /// </summary>
        public virtual void ComsumeLifePotion(float addPoint, float duration)
        {
            Heal(Mathf.RoundToInt(addPoint));
        }

        public virtual bool CheckConsumingPotion()
        {
            return false;
        }

        #endregion

        #region Resource

        public int GetCurrent(VitalConsumeTypes consumeType)
        {
            switch (consumeType)
            {
                case VitalConsumeTypes.FixedLife:
                case VitalConsumeTypes.MaxLifePercent:
                case VitalConsumeTypes.CurrentLifePercent:
                    return Mathf.RoundToInt(CurrentLife);

                case VitalConsumeTypes.FixedResource:
                case VitalConsumeTypes.MaxResourcePercent:
                case VitalConsumeTypes.CurrentResourcePercent:
                    return Mathf.RoundToInt(CurrentResource);
            }

            return 0;
        }

        /// <summary>
        /// A percent cost is measured against the current value for the Current* types and
        /// against the maximum for the others.
        /// </summary>
        public int GetMax(VitalConsumeTypes consumeType)
        {
            switch (consumeType)
            {
                case VitalConsumeTypes.FixedLife:
                case VitalConsumeTypes.MaxLifePercent:
                    return Mathf.RoundToInt(MaxLife);

                case VitalConsumeTypes.CurrentLifePercent:
                    return Mathf.RoundToInt(CurrentLife);

                case VitalConsumeTypes.FixedResource:
                case VitalConsumeTypes.MaxResourcePercent:
                    return Mathf.RoundToInt(MaxResource);

                case VitalConsumeTypes.CurrentResourcePercent:
                    return Mathf.RoundToInt(CurrentResource);
            }

            return 0;
        }

        public int GetCurrent(VitalResourceTypes resourceType)
        {
            switch (resourceType)
            {
                case VitalResourceTypes.Life:
                    return Mathf.RoundToInt(CurrentLife);

                case VitalResourceTypes.Barrier:
                    return Barrier != null ? Barrier.Current : 0;

                case VitalResourceTypes.Resource:
                    return SkillResource != null ? SkillResource.Current : 0;
            }

            VitalResource resource = FindResource(resourceType);
            return resource != null ? resource.Current : 0;
        }

        public float GetRate(VitalResourceTypes resourceType)
        {
            switch (resourceType)
            {
                case VitalResourceTypes.Life:
                    return LifeRate;

                case VitalResourceTypes.Barrier:
                    return BarrierRate;

                case VitalResourceTypes.Resource:
                    return ResourceRate;
            }

            VitalResource resource = FindResource(resourceType);
            return resource != null ? resource.Rate : 0f;
        }

        private VitalResource FindResource(VitalResourceTypes resourceType)
        {
            if (Barrier != null && Barrier.Type == resourceType)
            {
                return Barrier;
            }

            if (SkillResource != null && SkillResource.Type == resourceType)
            {
                return SkillResource;
            }

            return null;
        }

        /// <summary>
        /// The skill's cost after the owner's cost stats: (base + FixedSkillResourceCost) times
        /// SkillResourceCostRate, and times CoreSkillResourceCostRate for a core skill. Never below
        /// the skill's minimum cost or zero.
        /// </summary>
        public int CalculateResourceCostByStat(int baseCost, SkillData skillData)
        {
            if (Owner == null || Owner.Stat == null)
            {
                return baseCost;
            }

            float cost = baseCost + Owner.Stat.FindValue(StatNames.FixedSkillResourceCost);
            cost *= Owner.Stat.FindValue(StatNames.SkillResourceCostRate);

            if (skillData != null && skillData.Category == SkillCategories.Core)
            {
                cost *= Owner.Stat.FindValue(StatNames.CoreSkillResourceCostRate);
            }

            int minCost = skillData != null ? skillData.MinResourceCost : 0;
            return Mathf.Max(minCost, Mathf.RoundToInt(cost), 0);
        }

        #endregion

        #region Collider

        public int GetColliderIndex(Collider2D collider)
        {
            if (collider == null || Colliders == null)
            {
                return -1;
            }

            return System.Array.IndexOf(Colliders, collider);
        }

        /// <summary>
        /// A guard collider belongs to the vital but takes no hits while its guard is up.
        /// </summary>
        public void SetGuardActive(int index, bool isActive)
        {
            if (_guards == null || index < 0 || index >= _guards.Length)
            {
                LogInfo("방어 콜라이더({0})를 찾을 수 없습니다.", index);
                return;
            }

            _guards[index] = isActive;
        }

        public bool CheckGuard(Collider2D collider)
        {
            int index = GetColliderIndex(collider);
            return index >= 0 && _guards != null && _guards[index];
        }

        private void ResetGuards()
        {
            if (_guards != null)
            {
                for (int i = 0; i < _guards.Length; i++)
                {
                    _guards[i] = false;
                }
            }
        }

        /// <summary>
        /// The first enabled collider without a guard up, or null.
        /// </summary>
        public Collider2D GetNotGuardCollider()
        {
            if (Colliders == null)
            {
                return null;
            }

            for (int i = 0; i < Colliders.Length; i++)
            {
                if (Colliders[i] != null && Colliders[i].enabled && !_guards[i])
                {
                    return Colliders[i];
                }
            }

            return null;
        }

        /// <summary>
        /// The hittable colliders ordered by distance from position, nearest first.
        /// </summary>
        public Collider2D[] GetNearestColliders(Vector3 position)
        {
            List<Collider2D> result = new List<Collider2D>();
            if (Colliders != null)
            {
                for (int i = 0; i < Colliders.Length; i++)
                {
                    if (Colliders[i] != null && Colliders[i].enabled && !_guards[i])
                    {
                        result.Add(Colliders[i]);
                    }
                }
            }

            result.Sort((a, b) => Vector2.Distance(position, a.transform.position).CompareTo(Vector2.Distance(position, b.transform.position)));
            return result.ToArray();
        }

        public void ResizeCollider(Vector2 offset, Vector2 size)
        {
            BoxCollider2D boxCollider = Collider as BoxCollider2D;
            if (boxCollider != null)
            {
                boxCollider.offset = offset;
                boxCollider.size = size;
            }
        }

        /// <summary>
        /// Uses the shape registered under typeString; an unknown type leaves the collider as it is.
        /// </summary>
        public void ResizeCollider(string typeString)
        {
            VitalColliderData data = ColliderHandler != null ? ColliderHandler.Find(typeString) : null;
            if (data == null)
            {
                LogInfo("피격 콜라이더 형태({0})를 찾을 수 없습니다.", typeString);
                return;
            }

            ResizeCollider(data.Offset, data.Size);
        }

        #endregion

        #region HUD

        /// <summary>
        /// Spawns and links the life gauge of a monster, an ally or a projectile. Skipped while no
        /// UI manager exists.
        /// </summary>
        public virtual void SetHUD()
        {
            if (UIManager.Instance == null)
            {
                return;
            }

            if (Gauge == null)
            {
                Gauge = UIGaugeSpawner.SpawnLifeGauge(Owner, OwnerProjectile);
                if (Gauge != null)
                {
                    Gauge.LinkVital(this, VitalResourceTypes.Life);
                    Gauge.SetFollowingTarget(transform);
                }
            }

            RefreshLifeGauge();
        }

        public virtual void RefreshLifeGauge()
        {
            if (Gauge != null)
            {
                Gauge.SetFrontValue(LifeRate);
            }

            if (HUDGauge != null)
            {
                HUDGauge.SetFrontGaugeValue(CurrentLife, MaxLife, LifeRate);
            }
        }

        /// <summary>
        /// Only the player shows a barrier gauge; see PlayerVital.
        /// </summary>
        public virtual void RefreshBarrierGauge()
        {
        }

        /// <summary>
        /// Only the player shows a resource gauge; see PlayerVital.
        /// </summary>
        public virtual void RefreshResourceGauge()
        {
        }

        #endregion

        #region Log

        private void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Vital, StringGetter.ConcatStringWithComma(GetHierarchyName(), format), args);
        }

        #endregion
    }
}
