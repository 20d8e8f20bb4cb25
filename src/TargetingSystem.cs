/*
 * Chooses one target for the owning character on each physics step and hands it to the owner
 * through SetTarget or ResetTarget. PhysicsUpdate checks that the owner exists and is alive, then
 * gets candidate colliders from the player, the sole or nearest monster, or the sole or nearest
 * ally, according to TargettCharacterCamp. Box and Circle take the first candidate; Arc also
 * applies wall, facing-angle and radius checks. The chosen collider is mapped to a vital through
 * VitalManager, and the owner is told of a new target only when it changes. The HUD target gauge
 * is stored on UIManager's GaugeManager and reached through the TargetGauge property.
 */
namespace ObmeRix
{
    using DG.Tweening;
    using ObmeRix.UserInterface;
    using BeldeRen;
    using UnityEngine;

    public class TargetingSystem : XBehaviour
    {
        public TSCharacter Owner;

        public LayerMask TargetLayer;

        public CharacterCamps TargettCharacterCamp;
        public DetectShapes DetectShape;

        /// <summary>
        /// Maximum distance; DetectVitalCollidersWithinRadius compares it to the character's
        /// position, and Arc detection compares it again to each collider's transform.
        /// </summary>
        public float Radius;
        /// <summary>
        /// When false, Arc detection rejects targets with a Platforms-layer collider on the line
        /// toward them.
        /// </summary>
        public bool IsIgnoreWall = true;

        /// <summary>
        /// Angle limit in degrees used when IsCustem is false.
        /// </summary>
        public float AngleRange = 30.0f;

        /// <summary>
        /// Used when IsCustem is true: the up range for targets above this object and the down
        /// range, taken as an absolute value, for targets below.
        /// </summary>
        public float AngleUpRange = 30.0f;
        public float AngleDownRange = 30.0f;

        public bool IsCustem;
        /// <summary>
        /// Swaps the facing direction relative to transform.right for both facings of the owner.
        /// </summary>
        public bool IsFlipX;

        /// <summary>
        /// Last character passed to SetTarget; comparing against it keeps SetTarget from being
        /// called again for the same target, and it is cleared on each failed detection.
        /// </summary>
        private TSCharacter _detectedCharacter;

        private HUDGauge BossGauge
        {
            get
            {
                if (UIManager.Instance != null)
                {
                    return UIManager.Instance.GaugeManager.HUDBossGauge;
                }

                Log.Error("UIManager의 Instance를 찾을 수 없습니다.");
                return null;
            }
        }

        /// <summary>
        /// Both accessors go through UIManager.Instance; when it is missing the getter returns null
        /// and the setter drops the value, each logging an error.
        /// </summary>
        private HUDTargetGauge TargetGauge
        {
            get
            {
                if (UIManager.Instance != null)
                {
                    return UIManager.Instance.GaugeManager.HUDTargetGauge;
                }

                Log.Error("UIManager의 Instance를 찾을 수 없습니다.");
                return null;
            }

            set
            {
                if (UIManager.Instance != null)
                {
                    UIManager.Instance.GaugeManager.HUDTargetGauge = value;
                }
                else
                {
                    Log.Error("UIManager의 Instance를 찾을 수 없습니다.");
                }
            }
        }

        public override void AutoGetComponents()
        {
            this.Owner = this.FindFirstParentComponent<TSCharacter>();
        }

        private bool TryPhysicsUpdate()
        {
            // False when there is no owner or the owner is dead, which stops detection for this
            // step.
            if (this.Owner == null)
            {
                return false;
            }
            if (!this.Owner.IsAlive)
            {
                return false;
            }
            return true;
        }

        public void PhysicsUpdate()
        {
            if (!this.TryPhysicsUpdate())
            {
                // On this path only the gauge is removed; the owner's target and
                // _detectedCharacter stay as they were.
                this.DespawnTargetGauge();
                return;
            }

            var detectedCollider = this.DetectVitalCollider();
            if (detectedCollider == null)
            {
                this.OnDetectedFailed();
                return;
            }

            // A collider with no registered vital, or a dead one, counts as a failed detection, so
            // a target that dies is dropped on the next step.
            var detectedVital = Singleton<VitalManager>.Instance.Find(detectedCollider);
            if (detectedVital == null || !detectedVital.IsAlive)
            {
                this.OnDetectedFailed();
                return;
            }

            if (this._detectedCharacter != detectedVital.Owner)
            {
                this._detectedCharacter = detectedVital.Owner;
                this.Owner.SetTarget(this._detectedCharacter);
            }
        }

        private void OnDetectedFailed()
        {
            this.DespawnTargetGauge();
            // Runs on every step where nothing is found, so ResetTarget is called repeatedly while
            // no target exists.
            this.Owner.ResetTarget();
            this._detectedCharacter = null;
        }

        private Collider2D DetectVitalCollider()
        {
            Collider2D detected_collider = null;

            // Box and Circle use the first returned collider without any angle or wall check;
            // shapes not listed detect nothing.
            switch (this.DetectShape)
            {
                case DetectShapes.Box:
                    Collider2D[] box_detected_colliders = this.DetectVitalCollidersWithinRadius();
                    if (box_detected_colliders.IsValidArray())
                    {
                        detected_collider = box_detected_colliders[0];
                    }
                    break;
                case DetectShapes.Circle:
                    Collider2D[] circle_detected_colliders = this.DetectVitalCollidersWithinRadius();
                    if (circle_detected_colliders.IsValidArray())
                    {
                        detected_collider = circle_detected_colliders[0];
                    }
                    break;
                case DetectShapes.Arc:
                    Collider2D[] arc_detected_colliders = this.DetectVitalCollidersWithinRadius();
                    if (arc_detected_colliders.IsValidArray())
                    {
                        // Candidates are tested in order and the first that passes the arc and
                        // distance checks wins; a null or empty result skips the loop.
                        for (int i = 0; i < arc_detected_colliders.Length; i++)
                        {
                            var targetPosition = arc_detected_colliders[i].transform.position;
                            var distanceToTarget = Vector3.Distance(this.position, targetPosition);

                            if (!this.DetectWithinArcRange(targetPosition, distanceToTarget))
                            {
                                continue;
                            }

                            if (distanceToTarget > this.Radius)
                            {
                                continue;
                            }

                            detected_collider = arc_detected_colliders[i];
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }

            return detected_collider;
        }

        private Collider2D[] DetectVitalCollidersWithinRadius()
        {
            Collider2D[] detected_colliders = null;

            // The player camp yields a single collider array when the player is within Radius; any
            // other case falls through to the null return.
            if (this.TargettCharacterCamp == CharacterCamps.Player)
            {
                if (Singleton<CharacterManager>.Instance.Player != null)
                {
                    var player = Singleton<CharacterManager>.Instance.Player.position;
                    var distanceToTarget = Vector3.Distance(this.position, player);
                    // The radius is measured to the character for every camp.
                    if (distanceToTarget <= this.Radius)
                    {
                        return new[] { Singleton<CharacterManager>.Instance.Player.MyVital.Collider };
                    }
                }
            }
            else if (this.TargettCharacterCamp == CharacterCamps.Monster)
            {
                if (Singleton<CharacterManager>.Instance.MonsterCount > 0)
                {
                    TSCharacter monster = null;
                    // One monster is taken directly by index 0; with more, the one nearest to this
                    // position is used.
                    if (Singleton<CharacterManager>.Instance.MonsterCount == 1)
                    {
                        monster = Singleton<CharacterManager>.Instance.FindMonster(0);
                    }
                    else if (Singleton<CharacterManager>.Instance.MonsterCount > 1)
                    {
                        monster = Singleton<CharacterManager>.Instance.FindNearestMonster(this.position);
                    }

                    if (monster == null)
                    {
                        // A null monster prunes null entries from the Monsters list and counts as
                        // no detection for this step.
                        Singleton<CharacterManager>.Instance.Monsters.RemoveNull();
                        return null;
                    }

                    if (Vector3.Distance(this.position, monster.position) > this.Radius)
                    {
                        return null;
                    }

                    // All returned candidates belong to this one monster's vital.
                    return monster.MyVital.GetNearestColliders(this.position);
                }
            }
            else if (this.TargettCharacterCamp == CharacterCamps.Ally)
            {
                if (Singleton<CharacterManager>.Instance.AllianceCount > 0)
                {
                    TSCharacter alliance = null;
                    if (Singleton<CharacterManager>.Instance.AllianceCount == 1)
                    {
                        alliance = Singleton<CharacterManager>.Instance.FindAlly(0);
                    }
                    else if (Singleton<CharacterManager>.Instance.AllianceCount > 1)
                    {
                        alliance = Singleton<CharacterManager>.Instance.FindNearestAlly(this.position);
                    }

                    if (alliance == null)
                    {
                        // Mirrors the monster case: a null ally prunes the Alliances list and
                        // yields no detection for this step.
                        Singleton<CharacterManager>.Instance.Alliances.RemoveNull();
                        return null;
                    }

                    if (Vector3.Distance(this.position, alliance.position) > this.Radius)
                    {
                        return null;
                    }

                    return alliance.MyVital.GetNearestColliders(this.position);
                }
            }

            return detected_colliders;
        }

        private bool DetectWithinArcRange(Vector3 targetPosition, float distanceToTarget)
        {
            float angleToTarget = ((Vector2)targetPosition).ToAngle(this.position);
            // Taking the absolute value makes the angle checks below depend only on its size, not
            // its sign.
            angleToTarget = Mathf.Abs(angleToTarget);
            var facing = this.GetFacingDirection();

            if (!this.IsIgnoreWall)
            {
                // The wall test runs before the angle tests, so a blocked target is rejected
                // whatever its angle.
                if (this.TryTargetBetweenWall(targetPosition - this.position, distanceToTarget))
                {
                    return false;
                }
            }

            if (this.IsCustem && !this.DetectInCustomAngleRange(targetPosition, angleToTarget, facing))
            {
                return false;
            }
            if (!this.IsCustem && !this.DetectInAngleRange(targetPosition, angleToTarget, facing))
            {
                return false;
            }

            return true;
        }

        private Vector3 GetFacingDirection()
        {
            // Returns transform.right or its negation: right when facing right, and the opposite
            // when IsFlipX is set.
            if (this.Owner.IsFacingRight)
            {
                if (this.IsFlipX)
                {
                    return -this.transform.right;
                }

                return this.transform.right;
            }

            if (this.IsFlipX)
            {
                return this.transform.right;
            }

            return -this.transform.right;
        }

        private bool TryTargetBetweenWall(Vector3 targetDirection, float distance)
        {
            // Only colliders on the Platforms layer block the ray.
            var hit = Physics2D.Raycast(this.transform.position, targetDirection, distance, TSLayers.Mask.Platforms);
            // Any hit within the distance to the target counts as a wall, including one the target
            // itself stands behind.
            if (hit.collider != null)
            {
                return true;
            }
            return false;
        }

        private bool DetectInAngleRange(Vector3 targetPosition, float angleToTarget, Vector3 facingDirection)
        {
            //왼쪽 바라보고 있다
            if (facingDirection.x < 0f && this.position.x < targetPosition.x)
            {
                return false;
            }
            if (facingDirection.x < 0 && angleToTarget > this.AngleRange)
            {
                return false;
            }
            //오른쪽 바라보고 있다
            if (facingDirection.x > 0f && this.position.x > targetPosition.x)
            {
                return false;
            }
            // Facing right the limit applies to 180 minus the angle: with AngleRange 30, an angle
            // of 160 gives 20 and passes, while 140 gives 40 and fails.
            if (facingDirection.x > 0f && 180f - angleToTarget > this.AngleRange)
            {
                return false;
            }
            return true;
        }

        private bool DetectInCustomAngleRange(Vector3 targetPosition, float angleToTarget, Vector3 facingDirection)
        {
            // Using the absolute value lets the down range be configured as a negative number and
            // behave the same.
            var angle = Mathf.Abs(this.AngleDownRange);

            //왼쪽 바라보고 있다
            if (facingDirection.x < 0f && this.position.x < targetPosition.x)
            {
                return false;
            }
            // Targets at exactly the same height match none of the above or below branches and so
            // skip the angle limit.
            if (facingDirection.x < 0 && this.position.y < targetPosition.y)
            {
                if (angleToTarget > this.AngleUpRange)
                {
                    return false;
                }
            }
            else if (facingDirection.x < 0 && this.position.y > targetPosition.y)
            {
                if (angleToTarget > angle)
                {
                    return false;
                }
            }
            //오른쪽 바라보고 있다
            else if (facingDirection.x > 0f && this.position.x > targetPosition.x)
            {
                return false;
            }
            else if (facingDirection.x > 0f && this.position.y < targetPosition.y)
            {
                // Facing right and above: an angle of 170 gives 180 − 170 = 10, which passes an
                // AngleUpRange of 30.
                if (180f - angleToTarget > this.AngleUpRange)
                {
                    return false;
                }
            }
            else if (facingDirection.x > 0f && this.position.y > targetPosition.y)
            {
                if (180f - angleToTarget > angle)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the gauge if none exists, then removes it when there is no target or re-runs
        /// Setup when it shows a different character.
        /// </summary>
        private void UpdateTargetGauge()
        {
            if (this.TargetGauge == null)
            {
                this.SpawnTargetGauge();
            }

            if (this.TargetGauge != null)
            {
                if (this._detectedCharacter == null)
                {
                    this.DespawnTargetGauge();
                    return;
                }
                else
                {
                    if (this.TargetGauge.TargetCharacter != this._detectedCharacter)
                    {
                        this.SetupTargetGauge();
                    }
                }
            }
        }

        private void SpawnTargetGauge()
        {
            if (this.TargetGauge == null)
            {
                // The gauge is created for the current _detectedCharacter and stored through the
                // property on the shared GaugeManager.
                this.TargetGauge = Resource.ResourcesManager.SpawnHUDTargetGauge(this._detectedCharacter);
            }
        }

        private void SetupTargetGauge()
        {
            if (this.TargetGauge != null)
            {
                this.TargetGauge.Setup(this._detectedCharacter);
            }
        }

        private void DespawnTargetGauge()
        {
            if (this.TargetGauge != null)
            {
                this.TargetGauge.Despawn();
                // Clearing the stored gauge lets the next spawn create a new one instead of
                // reusing the despawned instance.
                this.TargetGauge = null;
            }
        }
    }
}
