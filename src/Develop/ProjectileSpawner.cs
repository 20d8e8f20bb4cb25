/*
 * Spawns one projectile from a prefab and aims it for the chosen motion type. Shoot picks the
 * spawn position, spawns through ResourcesManager, sets a target position for targeted motions,
 * calls the projectile's Initialization and then sets its direction with index 0. The target
 * position is set before Initialization and the direction after it. Target, facing and random-area
 * settings are inspector fields read on every shot.
 */
using BeldeRen;
using ObmeRix.Projectiles;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix.Develop
{
    /// <summary> 발사체 스포너 </summary>
    public class ProjectileSpawner : XBehaviour
    {
        public GameObject Prefab;
        public TSCharacter TargetCharacter;
        public bool IsFacingRight;
        public ProjectileMotionTypes ProjectileMotion;
        /// <summary>
        /// Read only for Point motion, where it supplies the spawn position and takes precedence
        /// over the player position.
        /// </summary>
        public PositionGroup PositionGroup;
        public bool isPlayerPosition;
        public float Angle;
        public float AddAngle;
        /// <summary>
        /// For TargetDirection and Homing, aims at the target's ground position instead of its
        /// position.
        /// </summary>
        public bool UseTragetGroundPosition;
        /// <summary>
        /// RandomArea becomes an offset only when this flag is set and the area is not zero.
        /// </summary>
        public bool UseRandomAreaPosition;
        public Vector2 RandomArea;
        public bool SpawnOnlyOnGround;
        public float GroundCheckDistance;

        public void Shoot()
        {
            Projectile targetProjectile = SpawnProjectile(GetSpawnPosition());
            // A null projectile from the spawner ends the shot with nothing further done.
            if (targetProjectile != null)
            {
                SetTargetPosition(targetProjectile);
                targetProjectile.Initialization();
                SetDirectionByMotion(targetProjectile, 0);
            }
        }

        private Vector3 GetSpawnPosition()
        {
            // Point motion prefers PositionGroup, which is given this object's position. Next it
            // uses the player's position, when isPlayerPosition is set and a player exists. Every
            // other case spawns at this object's position.
            if (ProjectileMotion == ProjectileMotionTypes.Point)
            {
                if (this.PositionGroup != null)
                {
                    return this.PositionGroup.GetPosition(position);
                }

                if (isPlayerPosition && (Singleton<CharacterManager>.Instance.Player != null))
                {
                    return Singleton<CharacterManager>.Instance.Player.position;
                }
            }

            return position;
        }

        private Projectile SpawnProjectile(Vector3 spawnPosition)
        {
            return ResourcesManager.SpawnProjectile(Prefab, spawnPosition);
        }

        private void SetTargetPosition(Projectile projectile)
        {
            // Only TargetDirection and Homing receive a target position. The other motions return
            // or break without one, and a missing TargetCharacter also leaves it unset.
            Vector3 rangeOffset;
            switch (ProjectileMotion)
            {
                case ProjectileMotionTypes.None:
                case ProjectileMotionTypes.Cone:
                case ProjectileMotionTypes.Linear:
                case ProjectileMotionTypes.Physics:
                case ProjectileMotionTypes.Bidirectional:
                    return;
                case ProjectileMotionTypes.TargetDirection:
                case ProjectileMotionTypes.Homing:
                    if (TargetCharacter == null)
                    {
                        return;
                    }

                    // With no random offset the projectile aims exactly at the chosen target
                    // point.
                    rangeOffset = Vector3.zero;
                    if (UseRandomAreaPosition)
                    {
                        if (!RandomArea.IsZero())
                        {
                            rangeOffset = RandomArea.GetVector3Value();
                        }
                    }

                    if (UseTragetGroundPosition)
                    {
                        projectile.SetTargetPosition(TargetCharacter.GroundPosition, rangeOffset);
                    }
                    else
                    {
                        projectile.SetTargetPosition(TargetCharacter.position, rangeOffset);
                    }

                    break;
                case ProjectileMotionTypes.Point:
                    break;
            }
        }

        private void SetDirectionByMotion(Projectile projectile, int index)
        {
            switch (ProjectileMotion)
            {
                case ProjectileMotionTypes.None:
                    {
                        // Logs an error with this object's hierarchy name and sets no direction.
                        Log.Error(this.GetHierarchyName(), ", 발사체 이동이 설정되어있지 않습니다.");
                        break;
                    }

                case ProjectileMotionTypes.Cone:
                    {
                        // The cone angle is Angle plus AddAngle per index, so with index 0 from
                        // Shoot it is just Angle. For example, Angle 30, AddAngle 15 and index 2
                        // give 60; facing left mirrors the result with FlipX.
                        Vector3 direction = (Angle + (AddAngle * index)).ToVector3();
                        if (IsFacingRight == false)
                        {
                            direction = direction.FlipX();
                        }

                        projectile.SetDirectionExtern(direction);
                        break;
                    }

                case ProjectileMotionTypes.Linear:
                    {
                        projectile.SetDirectionExtern(IsFacingRight ? transform.right : -transform.right);
                        break;
                    }

                case ProjectileMotionTypes.Physics:
                    {
                        projectile.SetDirectionExtern(IsFacingRight ? transform.right : -transform.right);
                        break;
                    }

                case ProjectileMotionTypes.Bidirectional:
                    {
                        // An even index goes right and an odd one goes left, so Shoot's index 0
                        // always sends it along transform.right.
                        bool isRight = index % 2 == 0;
                        projectile.SetDirectionExtern(isRight ? transform.right : -transform.right);
                        break;
                    }

                case ProjectileMotionTypes.TargetDirection:
                    {
                        if (TargetCharacter != null)
                        {
                            // The normalized vector toward the target is used only when it points
                            // the way the spawner faces. When the target is behind, the projectile
                            // flies straight forward instead. A target with exactly the same x
                            // gives a zero direction.
                            Vector3 direction = (TargetCharacter.position - position).normalized;
                            if (direction.x < 0f)
                            {
                                if (IsFacingRight)
                                {
                                    projectile.SetDirectionExtern(transform.right);
                                }
                                else
                                {
                                    projectile.SetDirectionExtern(direction);
                                }
                            }
                            else if (direction.x > 0f)
                            {
                                if (IsFacingRight)
                                {
                                    projectile.SetDirectionExtern(direction);
                                }
                                else
                                {
                                    projectile.SetDirectionExtern(-transform.right);
                                }
                            }
                            else
                            {
                                projectile.SetDirectionExtern(Vector3.zero);
                            }

                            break;
                        }
                        else
                        {
                            // With no target, the projectile flies straight along the facing side.
                            projectile.SetDirectionExtern(IsFacingRight ? transform.right : -transform.right);
                        }

                        break;
                    }

                // Point and Homing motions get no direction here.
                case ProjectileMotionTypes.Point:
                    {
                        break;
                    }

                case ProjectileMotionTypes.Homing:
                    {
                        break;
                    }
            }
        }
    }
}
