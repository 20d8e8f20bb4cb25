/*
 * Deletes enemy projectiles that enter this trigger area, then pauses itself for a cooldown.
 * OnTriggerEnter2D keeps only objects on the Projectiles layer whose owner belongs to
 * TargetCasterCamp. It ends each such projectile through Hit, spawns the block effect where the
 * projectile was, and calls StartCooldown. StartCooldown reads a stat from the owner of the
 * enclosing Projectile and turns the collider off for that many seconds. The pool callbacks also
 * turn the same collider on and off, so the cooldown coroutine and pooling share one switch.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class ProjectileRemoveArea : XBehaviour, Lean.Pool.IPoolable
    {
        //-- Variables
        public CharacterCamps TargetCasterCamp;
        /// <summary>
        /// StatNames.None means there is no cooldown: StartCooldown returns at once and the area
        /// stays active after every deletion.
        /// </summary>
        public StatNames CooldownStat = StatNames.None;
        /// <summary>
        /// AutoSetting writes the enum's name into this string, and OnValidate converts the string
        /// back into CooldownStat, so the two are kept in step.
        /// </summary>
        public string CooldownStatString;
        public Projectile OwnerProjectile = null;
        public Collider2D Collider = null;
        public GameObject BlockVFXPrefab = null;

        //-- Unity
        public override void AutoGetComponents()
        {
            base.AutoGetComponents();

            // StartCooldown dereferences OwnerProjectile, so this component is meant to sit under
            // a Projectile in the hierarchy.
            OwnerProjectile = this.FindFirstParentComponent<Projectile>();
            Collider = GetComponent<Collider2D>();
        }

        public override void AutoSetting()
        {
            base.AutoSetting();

            if (CooldownStat != StatNames.None)
            {
                CooldownStatString = CooldownStat.ToString();
            }
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref CooldownStat, CooldownStatString);
        }

        //-- Initializable
        public void OnSpawn()
        {
            Collider.enabled = true;
        }

        public void OnDespawn()
        {
            Collider.enabled = false;
        }

        //-- Methods
        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Only objects on the Projectiles layer are considered; the mask is built as a bit shift of that
            // layer index.
            if (!collision.IsInMask(TSLayers.Mask.Projectiles))
            {
                return;
            }

            var projectile = collision.gameObject.GetComponent<Projectile>();
            // Projectiles that have no owner are ignored, as are projectiles whose owner is in a
            // different camp than TargetCasterCamp.
            if (projectile == null || projectile.Owner == null || projectile.Owner.Camp != TargetCasterCamp)
            {
                return;
            }

            Log.Info(LogTags.Projectile, "영역 내 발사체(" + projectile.GetHierarchyName() + ")를 삭제합니다.");
            // The VFX is spawned at the projectile's position after Hit, and the cooldown starts
            // only after a projectile has actually been removed.
            projectile.Hit();
            SpawnBlockVFX(projectile.position);
            StartCooldown();
        }

        private void SpawnBlockVFX(Vector3 spawnPosition)
        {
            VFXManager.Spawn(BlockVFXPrefab, spawnPosition);
        }

        private void StartCooldown()
        {
            if (CooldownStat == StatNames.None)
            {
                return;
            }

            if (OwnerProjectile.Owner == null)
            {
                return;
            }

            var cooldownStatValue = OwnerProjectile.Owner.Stat.FindValue(CooldownStat);
            // A stat value of zero or below skips the cooldown, so the area can delete any number
            // of projectiles back to back.
            if (cooldownStatValue > 0)
            {
                StartXCoroutine(ProcessCooldown(cooldownStatValue));
            }
        }

        private System.Collections.IEnumerator ProcessCooldown(float cooldownTime)
        {
            Log.Info(LogTags.Projectile, $"영역 내 발사체 삭제 기능을 비활성화합니다. 재사용 대기시간: {cooldownTime}초");
            Collider.enabled = false;
            yield return new WaitForSeconds(cooldownTime);

            Log.Info(LogTags.Projectile, "영역 내 발사체 삭제 기능을 활성화합니다.");
            Collider.enabled = true;
        }
    }
}
