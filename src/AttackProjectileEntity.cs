using ObmeRix.Projectiles;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// An attack that launches a projectile. The projectile spawns at StartPosition when one was
    /// set for this attack (otherwise at this object), belongs to the owner, and flies toward the
    /// owner's facing, or toward the owner's target with MoveToNearTarget. A set
    /// AttackEnterTargetPoint becomes the projectile's target point. Both set points are used by
    /// one launch only. The projectile's own attack entities deal the damage.
    /// </summary>
    public class AttackProjectileEntity : AttackEntity
    {
        public enum TargetSettings
        {
            None = 0,
            MoveToNearTarget,   // 가까운 대상을 향해 이동
        }

        public GameObject Prefab;
        public TargetSettings TargetSetting = TargetSettings.None;

        private Vector3 _startPosition;
        private bool _useStartPosition;
        private Vector3 _attackEnterTargetPoint;
        private bool _useAttackEnterTargetPoint;

        public Vector3 StartPosition
        {
            get { return _useStartPosition ? _startPosition : position; }
            set
            {
                _startPosition = value;
                _useStartPosition = true;
            }
        }

        public Vector3 AttackEnterTargetPoint
        {
            get { return _attackEnterTargetPoint; }
            set
            {
                _attackEnterTargetPoint = value;
                _useAttackEnterTargetPoint = true;
            }
        }

        public override void Activate()
        {
            if (Prefab == null)
            {
                LogWarning("발사할 발사체 프리팹이 설정되지 않았습니다.");
                return;
            }

            Projectile projectile = ResourcesManager.SpawnProjectile(Prefab, StartPosition);
            _useStartPosition = false;
            if (projectile == null)
            {
                _useAttackEnterTargetPoint = false;
                return;
            }

            if (Owner != null)
            {
                projectile.SetOwner(Owner);
            }

            TSCharacter targetCharacter = Owner != null ? Owner.TargetCharacter : null;

            if (_useAttackEnterTargetPoint)
            {
                projectile.SetTargetPosition(_attackEnterTargetPoint, Vector3.zero);
                _useAttackEnterTargetPoint = false;
            }
            else if (targetCharacter != null)
            {
                projectile.SetTargetPosition(targetCharacter.position, Vector3.zero);
            }

            if (Target != null)
            {
                projectile.SetTarget(Target);
                SetTarget(null);
            }

            projectile.Initialization();
            projectile.SetFacingRight(Owner == null || Owner.IsFacingRight);
            projectile.SetDirectionExtern(GetDirection(projectile, targetCharacter));

            LogInfo("발사체를 발사합니다. {0}", projectile.GetHierarchyName());
        }

        private Vector2 GetDirection(Projectile projectile, TSCharacter targetCharacter)
        {
            if (TargetSetting == TargetSettings.MoveToNearTarget && targetCharacter != null)
            {
                return (targetCharacter.position - projectile.position).normalized;
            }

            return Owner == null || Owner.IsFacingRight ? Vector2.right : Vector2.left;
        }
    }
}
