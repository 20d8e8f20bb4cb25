/*
 * Teleports the owning character to a computed point. SetBlinkPosition picks the destination by
 * Type: near the target, on the target's ground, along a facing-relative direction, or from a
 * PositionGroup. It then caps the height, pushes the point out of nearby obstacles, and stores the
 * unit direction from the owner to it. StartBlink plays the blink animation and the disappear
 * feedbacks where the owner stands. Blink moves the owner, turns it per FaceOnBlinkEnd, clears the
 * stored point and direction, and plays the appear feedbacks. Because Blink zeroes the stored
 * point, SetBlinkPosition has to run before each Blink unless CallBlinkToRefreshPoint makes Blink
 * recompute it.
 */
using UnityEngine;

using BeldeRen;

namespace ObmeRix
{
    public class BlinkEntity : XBehaviour
    {
        /// <summary>
        /// Character that is moved, animated and turned by the blink. AutoGetComponents fills it
        /// from the nearest parent TSCharacter.
        /// </summary>
        public TSCharacter Owner;

        /// <summary>
        /// Name and NameString are kept in step: AutoSetting writes the string from the enum, and
        /// OnValidate parses the enum back from the string. Name is also the key for finding a
        /// PositionGroup.
        /// </summary>
        public BlinkNames Name;
        public string NameString;

        /// <summary>
        /// Chooses the branch in SetBlinkPosition. A value with no case leaves the destination at
        /// the owner's own position.
        /// </summary>
        public BlinkTypes Type;
        public string TypeString;

        [Tooltip("타겟이 자기 자신보다 왼쪽에 있다면 Offset의 X값을 반대로 적용합니다.")]
        public bool BlinkAcrossTarget;
        /// <summary>
        /// Added to the target point in the Target and TargetGround modes. GetAcrossDirection may
        /// use it mirrored when BlinkAcrossTarget is set.
        /// </summary>
        public Vector2 TargetPointOffset;
        /// <summary>
        /// Range for a random extra offset from TSRandomEx.GetVector2Value. It is read only in the
        /// Target mode.
        /// </summary>
        public Vector2 TargetPointOffsetArea;
        /// <summary>
        /// When true, Blink recomputes the destination at the moment of the move, so target
        /// movement after SetBlinkPosition is picked up.
        /// </summary>
        public bool CallBlinkToRefreshPoint;

        public FaceTypes FaceOnBlinkEnd;
        /// <summary>
        /// Ray length for the FaceWall and UnfaceWall checks. OnValidate logs an error if it is
        /// zero in those modes and resets it to 0 in every other mode.
        /// </summary>
        public float FaceWallDistance;
        /// <summary>
        /// When true, the destination takes the target's x but this entity's own y, and the offset
        /// is added after that.
        /// </summary>
        public bool GroundTargetPointX;

        [Tooltip("순간이동의 위치가 설정한 특정 범위를 넘어서지 못합니다")]
        public bool UseBlinkPositionLimit;
        public float BlinkPositionMaxY;

        /// <summary>
        /// In the Direction mode this is normalized and mirrored on X when the owner faces left.
        /// Distance is both the obstacle ray length and the travel length.
        /// </summary>
        public Vector3 Direction;
        public float Distance;

        /// <summary>
        /// If unassigned, it is looked up lazily by Name from PositionGroupManager and then kept.
        /// </summary>
        public PositionGroup PositionGroup;
        [Tooltip("TRUE라면 목표 캐릭터의 위치로 설정합니다. FALSE라면 현재 BlinkEntity의 위치로 설정합니다.")]
        public bool GetBlinkPositionForTarget;

        /// <summary>
        /// Found by child path in AutoGetComponents and initialized with the owner in Awake. Both
        /// may be null, so every call on them is null-conditional.
        /// </summary>
        public Feedbacks.TSFeedbacks DisappearFeedbacks;
        public Feedbacks.TSFeedbacks AppearFeedbacks;

        /// <summary>
        /// Pending destination and unit direction. SetBlinkPosition writes them, Face reads the
        /// direction, and Blink zeroes both.
        /// </summary>
        private Vector3 _blinkPosition;
        private Vector2 _blinkDirection;

        /// <summary>
        /// None has no case in Face, so it leaves the owner's facing unchanged.
        /// </summary>
        public enum FaceTypes
        {
            None,
            FaceBlinkPoint,
            UnfaceBlinkPoint,
            FaceTarget,
            UnfaceTarget,
            FaceWall,
            UnfaceWall,
        }

        public override void AutoGetComponents()
        {
            Owner = this.FindFirstParentComponent<TSCharacter>();

            DisappearFeedbacks = this.FindComponent<Feedbacks.TSFeedbacks>("#Feedbacks/Disappear");
            AppearFeedbacks = this.FindComponent<Feedbacks.TSFeedbacks>("#Feedbacks/Appear");
        }

        /// <summary>
        /// An enum left at None does not overwrite an existing string.
        /// </summary>
        public override void AutoSetting()
        {
            if (Name != BlinkNames.None)
            {
                NameString = Name.ToString();
            }

            if (Type != BlinkTypes.None)
            {
                TypeString = Type.ToString();
            }
        }

        /// <summary>
        /// In the editor the strings are the source for the enums, so a renamed enum value can be
        /// reapplied from its saved text.
        /// </summary>
        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref Name, NameString);
            TSEnumEx.ConvertTo(ref Type, TypeString);

            if (FaceOnBlinkEnd == FaceTypes.FaceWall ||
                FaceOnBlinkEnd == FaceTypes.UnfaceWall)
            {
                if (TSValueEx.IsZero(FaceWallDistance))
                {
                    Log.Error($"벽을 검사하는 순간이동 독립체({Name})가 벽과의 거리가 설정되지 않았습니다. Path:{this.GetHierarchyPath()}");
                }
            }
            else
            {
                FaceWallDistance = 0.0f;
            }
        }

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// Feedbacks must be bound to the owner before StartBlink or Blink plays them.
        /// </summary>
        protected void Awake()
        {
            AppearFeedbacks?.Initialization(Owner);
            DisappearFeedbacks?.Initialization(Owner);
        }

        /// <summary>
        /// Every named mode clamps first and pushes out of obstacles second, so the wall push can
        /// still move y after the cap. Direction example: owner at (0,0), destination (3,4), giving
        /// _blinkDirection (0.6,0.8). In the default case the destination equals the owner's
        /// position, so the direction is the zero vector.
        /// </summary>
        public void SetBlinkPosition()
        {
            switch (Type)
            {
                case BlinkTypes.Target:
                    _blinkPosition = GetBlinkPositionOfTarget();
                    SetLimitOfBlinkPosition();
                    SetPositionForSecurity();
                    break;

                case BlinkTypes.TargetGround:
                    _blinkPosition = GetBlinkPositionOfTargetGround();
                    SetLimitOfBlinkPosition();
                    SetPositionForSecurity();
                    break;

                case BlinkTypes.Direction:
                    SetBlinkPositionOfDirection();
                    SetLimitOfBlinkPosition();
                    SetPositionForSecurity();
                    break;

                case BlinkTypes.DesignedPoints:
                    _blinkPosition = GetBlinkPositionOfDesignedPoints();
                    SetLimitOfBlinkPosition();
                    SetPositionForSecurity();
                    break;

                default:
                    _blinkPosition = Owner.position;
                    break;
            }

            _blinkDirection = (_blinkPosition - Owner.position).normalized;
        }

        /// <summary>
        /// Only starts the visuals. The move itself happens later in Blink.
        /// </summary>
        public void StartBlink()
        {
            Owner.CharacterAnimator.PlayBlinkAnimation();
            DisappearFeedbacks?.PlayFeedbacks(Owner.position);
        }

        /// <summary>
        /// Face runs before the reset because the FaceBlinkPoint modes read _blinkDirection.
        /// </summary>
        public void Blink()
        {
            if (CallBlinkToRefreshPoint)
            {
                SetBlinkPosition();
            }

            Owner.position = _blinkPosition;
            Face();

            _blinkPosition = Vector3.zero;
            _blinkDirection = Vector2.zero;

            // Plays at this entity's position rather than at the owner's new position.
            AppearFeedbacks?.PlayFeedbacks(position);
        }

        /// <summary>
        /// The blink-point modes use only the sign of x. A purely vertical blink (x = 0) keeps the
        /// current facing. In the wall modes the left ray is checked first, so when walls lie
        /// within range on both sides, the left wall decides.
        /// </summary>
        private void Face()
        {
            switch (FaceOnBlinkEnd)
            {
                case FaceTypes.FaceTarget:
                    Owner.FaceToTarget();
                    return;

                case FaceTypes.UnfaceTarget:
                    Owner.UnfaceTarget();
                    return;

                case FaceTypes.FaceBlinkPoint:
                    if (_blinkDirection.x > 0.0f)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Right);
                    }
                    else if (_blinkDirection.x < 0.0f)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Left);
                    }
                    return;

                case FaceTypes.UnfaceBlinkPoint:
                    if (_blinkDirection.x > 0.0f)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Left);
                    }
                    else if (_blinkDirection.x < 0.0f)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Right);
                    }
                    return;

                case FaceTypes.FaceWall:
                    RaycastHit2D hitLeft = Physics2D.Raycast(Owner.position, Vector2.left, FaceWallDistance, TSLayers.Mask.Platforms);
                    RaycastHit2D hitRight = Physics2D.Raycast(Owner.position, Vector2.right, FaceWallDistance, TSLayers.Mask.Platforms);
                    if (hitLeft)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Left);
                    }
                    else if (hitRight)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Right);
                    }
                    return;

                case FaceTypes.UnfaceWall:
                    RaycastHit2D hitLeft2 = Physics2D.Raycast((Vector2)Owner.position, Vector2.left, FaceWallDistance, TSLayers.Mask.Platforms);
                    RaycastHit2D hitRight2 = Physics2D.Raycast((Vector2)Owner.position, Vector2.right, FaceWallDistance, TSLayers.Mask.Platforms);
                    if (hitLeft2)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Right);
                    }
                    else if (hitRight2)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Left);
                    }
                    return;
            }
        }

        /// <summary>
        /// Falls back to this entity's position when there is no owner or no target. Example,
        /// ignoring the random part: target (10,2), offset (-2,1), self x 8 (not right of the
        /// target, so no mirroring) gives (8,3). With GroundTargetPointX and self y 0, it gives
        /// (8,1).
        /// </summary>
        private Vector3 GetBlinkPositionOfTarget()
        {
            if (Owner == null || Owner.Target == null)
            {
                return position;
            }

            Vector3 targetPosition = Owner.Target.position;
            Vector3 offset = (BlinkAcrossTarget ? GetAcrossDirection(targetPosition) : TargetPointOffset) + TSRandomEx.GetVector2Value(TargetPointOffsetArea);
            if (GroundTargetPointX == false)
            {
                return targetPosition + offset;
            }
            else
            {
                return new Vector3(targetPosition.x, position.y) + offset;
            }
        }

        /// <summary>
        /// Prefers the target character's GroundPosition. If there is none, a ray is cast 18 units
        /// down from the target onto Obstacles. If that misses, the raw target position is used. No
        /// random area is added here.
        /// </summary>
        private Vector3 GetBlinkPositionOfTargetGround()
        {
            if (Owner == null || Owner.Target == null)
            {
                return position;
            }

            Vector3 targetPosition;
            if (Owner.TargetCharacter != null)
            {
                targetPosition = Owner.TargetCharacter.GroundPosition;
            }
            else
            {
                int maxDistance = 18;
                RaycastHit2D hit = Physics2D.Raycast(Owner.Target.position, Vector2.down, maxDistance, TSLayers.Mask.Obstacles);

                if (hit)
                {
                    targetPosition = hit.point;
                }
                else
                {
                    targetPosition = Owner.Target.position;
                }
            }

            Vector3 offset = BlinkAcrossTarget ? GetAcrossDirection(targetPosition) : TargetPointOffset;
            if (GroundTargetPointX == false)
            {
                return targetPosition + offset;
            }
            else
            {
                return new Vector3(targetPosition.x, position.y) + offset;
            }
        }

        /// <summary>
        /// With GetBlinkPositionForTarget and a target present, the group is queried around the
        /// target. Otherwise it is queried around this entity. With no group found, this entity's
        /// position is returned.
        /// </summary>
        private Vector3 GetBlinkPositionOfDesignedPoints()
        {
            if (PositionGroup == null)
            {
                PositionGroup = Singleton<PositionGroupManager>.Instance.Find(Name);
            }

            if (PositionGroup != null)
            {
                if (GetBlinkPositionForTarget && Owner.Target != null)
                {
                    return PositionGroup.GetPosition(Owner.Target.position);
                }
                else
                {
                    return PositionGroup.GetPosition(position);
                }
            }

            return position;
        }

        /// <summary>
        /// Example: BlinkPositionMaxY 5 with a destination y of 7 gives y 5. A y of 3 stays 3.
        /// </summary>
        private void SetLimitOfBlinkPosition()
        {
            if (!UseBlinkPositionLimit)
            {
                return;
            }

            if (!UseBlinkPositionLimit)
            {
                return;
            }

            if (_blinkPosition.y > BlinkPositionMaxY)
            {
                _blinkPosition = _blinkPosition.ApplyY(BlinkPositionMaxY);
            }
        }

        /// <summary>
        /// Rays of half the controller width test right and then left; the left ray is cast only if
        /// the right one misses. On a hit, the center is placed half the collider width plus a 0.1
        /// margin away from the hit. Example: a right hit at x 10 with ColliderSize.x 1 gives x =
        /// 10 - 0.6 = 9.4. Up and down are handled the same way with heights.
        /// </summary>
        private void SetPositionForSecurity()
        {
            float value = 0.1f;

            RaycastHit2D hit;
            hit = Physics2D.Raycast(_blinkPosition, Vector2.right, Owner.Controller.Width() * 0.5f, TSLayers.Mask.Obstacles);
            if (hit)
            {
                _blinkPosition.x = hit.point.x - ((Owner.Controller.ColliderSize.x * 0.5f) + value);
            }
            else
            {
                hit = Physics2D.Raycast(_blinkPosition, Vector2.left, Owner.Controller.Width() * 0.5f, TSLayers.Mask.Obstacles);
                if (hit)
                {
                    _blinkPosition.x = hit.point.x + ((Owner.Controller.ColliderSize.x * 0.5f) + value);
                }
            }

            hit = Physics2D.Raycast(_blinkPosition, Vector2.up, Owner.Controller.Height() * 0.5f, TSLayers.Mask.Obstacles);
            if (hit)
            {
                _blinkPosition.y = hit.point.y - ((Owner.Controller.ColliderSize.y * 0.5f) + value);
            }
            else
            {
                hit = Physics2D.Raycast(_blinkPosition, Vector2.down, Owner.Controller.Height() * 0.5f, TSLayers.Mask.Obstacles);
                if (hit)
                {
                    _blinkPosition.y = hit.point.y + ((Owner.Controller.ColliderSize.y * 0.5f) + value);
                }
            }
        }

        /// <summary>
        /// With no owner, _blinkPosition is left as it was. The ray starts at this entity's
        /// position. A hit stops the blink at the hit point, which the following obstacle push then
        /// moves off the wall. Example, facing right: Direction (1,1) becomes (0.707,0.707), and
        /// Distance 4 with no hit gives (2.83,2.83) from the origin.
        /// </summary>
        private void SetBlinkPositionOfDirection()
        {
            if (Owner != null)
            {
                Vector3 direction = Direction.normalized;
                if (!Owner.IsFacingRight)
                {
                    direction = direction.FlipX();
                }

                RaycastHit2D hit = Physics2D.Raycast(position, direction, Distance, TSLayers.Mask.Obstacles);
                if (hit)
                {
                    _blinkPosition = hit.point;

                    string infoMessage = "순간이동 지점과 타겟과의 사이에 장애물이 있습니다. 순간이동 위치를 충돌한 위치로 설정합니다.";
                    Log.Info(LogTags.Blink, infoMessage);
                }
                else
                {
                    _blinkPosition = position + (direction * Distance);
                }
            }
        }

        /// <summary>
        /// The offset is mirrored only when this entity is strictly right of the target. An equal x
        /// keeps it as set.
        /// </summary>
        private Vector2 GetAcrossDirection(Vector3 targetPosition)
        {
            if (position.x > targetPosition.x)
            {
                return TargetPointOffset.FlipX();
            }

            return TargetPointOffset;
        }
    }
}
