/*
 * Climbing runs in two phases that share CurrentLadder. While it is null, HandleInput picks the
 * horizontally nearest entry from CollidingLadders, which is kept through AddCollidingLadder and
 * RemoveCollidingLadder, and StartClimbing claims that ladder. While it is set, ProcessAbility
 * checks each tick that the movement state is still a ladder state and the ability is authorized,
 * then Climb drives the vertical force and decides when to leave. GetOffLadder is the shared exit:
 * it restores collisions and gravity and clears CurrentLadder and _climbingSpeed, which
 * UpdateAnimator reads for the climbing bool and speed parameters.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 사다리 타기. 사다리(TSLadder)의 트리거가 닿은 사다리를 알려 주고,
    /// 닿은 사다리가 있을 때 위 입력(또는 사다리 꼭대기에서 아래 입력)으로 오르기 시작합니다.
    /// 오르는 동안은 중력과 충돌을 끄고 세로 입력만큼 움직이며, 사다리 꼭대기를 넘거나 아래로 벗어나면 내려옵니다.
    /// 점프하면 점프 능력이 상태를 바꾸고, 이 능력은 그것을 보고 사다리에서 떨어집니다.
    /// </summary>
    public class CharacterLadder : CharacterAbility
    {
        #region Fields

        /// <summary>
        /// Climb multiplies this by the vertical input, so with the default a full input of 1
        /// climbs at 4 per second and an input of -0.5 descends at 2.
        /// </summary>
        [Tooltip("사다리를 오르내리는 속도 (초당 거리)")]
        public float LadderClimbingSpeed = 4f;

        /// <summary> 캐릭터가 지금 닿아 있는 사다리들 </summary>
        public List<TSLadder> CollidingLadders { get; private set; } = new List<TSLadder>();

        /// <summary> 지금 오르고 있는 사다리. 사다리 위가 아니면 null. </summary>
        public TSLadder CurrentLadder { get; private set; }

        private const string ANIMATOR_LADDER_CLIMBING_PARAMETER_NAME = "LadderClimbing";
        private const string ANIMATOR_LADDER_CLIMBING_SPEED_PARAMETER_NAME = "LadderClimbingSpeed";
        /// <summary>
        /// Parameter ids filled by InitializeAnimatorParameters from the two names above;
        /// UpdateAnimator passes them back to TSAnimatorEx.
        /// </summary>
        private int _ladderClimbingAnimationParameter;
        private int _ladderClimbingSpeedAnimationParameter;
        /// <summary>
        /// Last vertical force set by Climb, kept so UpdateAnimator can report its absolute value;
        /// GetOffLadder zeroes it, so the speed parameter reads 0 after leaving.
        /// </summary>
        private float _climbingSpeed;

        #endregion

        public override Types Type
        {
            get { return Types.Ladder; }
        }

        /// <summary>
        /// A new array is returned on every read.
        /// </summary>
        public override CharacterConditions[] BlockingConditionStates
        {
            get
            {
                return new CharacterConditions[]
                {
                    CharacterConditions.Frozen,
                    CharacterConditions.Stunned,
                    CharacterConditions.Grabbed,
                    CharacterConditions.Dead,
                };
            }
        }

        public override MovementStates[] BlockingMovementStates
        {
            get
            {
                return new MovementStates[]
                {
                    MovementStates.Dashing,
                    MovementStates.ConsumingPotion,
                    MovementStates.LedgeHanging,
                    MovementStates.LedgeClimbing,
                };
            }
        }

        /// <summary>
        /// True exactly between a successful StartClimbing and the next GetOffLadder.
        /// </summary>
        public bool IsOnLadder
        {
            get { return CurrentLadder != null; }
        }

        #region Ladders

        public void AddCollidingLadder(TSLadder ladder)
        {
            // Null and duplicate ladders are ignored, so a ladder entered twice is listed once and
            // one RemoveCollidingLadder call clears it.
            if (ladder != null && !CollidingLadders.Contains(ladder))
            {
                CollidingLadders.Add(ladder);
            }
        }

        public void RemoveCollidingLadder(TSLadder ladder)
        {
            CollidingLadders.Remove(ladder);
        }

        /// <summary> 닿은 사다리 중 캐릭터와 가로로 가장 가까운 것 </summary>
        private TSLadder FindNearestLadder()
        {
            TSLadder nearest = null;
            float nearestDistance = float.MaxValue;
            // Walks backwards so RemoveAt on destroyed ladders does not shift entries not yet
            // visited.
            for (int i = CollidingLadders.Count - 1; i >= 0; i--)
            {
                TSLadder ladder = CollidingLadders[i];
                if (ladder == null)
                {
                    CollidingLadders.RemoveAt(i);
                    continue;
                }

                // Only x distance counts: with ladders at x 2 and 5 and the character at x 4, the
                // ladder at 5 wins (1 against 2); on a tie the strict comparison keeps the one met
                // first in this backward walk, the later-added ladder.
                float distance = Mathf.Abs(ladder.CenterPosition.x - position.x);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = ladder;
                }
            }

            return nearest;
        }

        #endregion

        #region Initialization

        protected override void InitializeAnimatorParameters()
        {
            // Without an animator or owner, setup is skipped and both parameter ids keep their
            // default of 0.
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_LADDER_CLIMBING_PARAMETER_NAME, out _ladderClimbingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_LADDER_CLIMBING_SPEED_PARAMETER_NAME, out _ladderClimbingSpeedAnimationParameter, AnimatorControllerParameterType.Float, Owner.AnimatorParameters);
        }

        #endregion

        #region Input & Process

        protected override void HandleInput()
        {
            // Only starts a climb; once on a ladder, the vertical input is read by Climb instead.
            if (IsOnLadder)
            {
                return;
            }

            // Input below the y threshold never starts a climb, so slight input does not grab a
            // ladder.
            if (Mathf.Abs(_verticalInput) < TSInputManager.ThresholdCharacter.y)
            {
                return;
            }

            TSLadder ladder = FindNearestLadder();
            // A ladder without a collider cannot be used, because its bounds decide both the start
            // and the exit.
            if (ladder == null || ladder.LadderCollider == null)
            {
                return;
            }

            Bounds ladderBounds = ladder.LadderCollider.bounds;
            // Feet height is compared with the ladder bounds in both branches below.
            float feetY = Controller.ColliderBottomPosition.y;

            // 위 입력은 사다리 꼭대기 아래에서, 아래 입력은 공중이거나 사다리 위쪽에 서 있을 때만 오르기 시작합니다.
            if (_verticalInput > 0f && feetY < ladderBounds.max.y)
            {
                StartClimbing(ladder);
            }
            else if (_verticalInput < 0f && (!Controller.State.IsGrounded || feetY >= ladderBounds.max.y - 0.1f))
            {
                // The 0.1 margin lets a character standing on the top, with feet slightly under
                // max.y, still climb down; with max.y 10, feet at 9.95 qualify.
                StartClimbing(ladder);
            }
        }

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            if (!IsOnLadder)
            {
                return;
            }

            // 점프나 피격 등 다른 능력이 상태를 바꿨으면 사다리에서 떨어집니다.
            if (!_movement.Or(MovementStates.LadderClimbing, MovementStates.LadderClimbed))
            {
                // Passes false so the state that another ability set, such as a jump, is kept
                // instead of being overwritten with Idle.
                GetOffLadder(false);
                return;
            }

            // Losing authorization or the ladder collider mid-climb drops the character with a
            // reset to Idle, since Climb needs the collider bounds.
            if (!AbilityAuthorized || CurrentLadder.LadderCollider == null)
            {
                GetOffLadder(true);
                return;
            }

            Climb();
        }

        private void StartClimbing(TSLadder ladder)
        {
            // Without authorization nothing changes, so CurrentLadder stays null and HandleInput
            // can try again on a later frame.
            if (!AbilityAuthorized)
            {
                return;
            }

            LogInfo("사다리를 오르기 시작합니다.");

            // Set before the state change, so IsOnLadder is already true at the next
            // ProcessAbility.
            CurrentLadder = ladder;
            // Clearing force, gravity and collisions lets Climb move the character only by its
            // vertical force through the ladder geometry; GetOffLadder switches gravity and
            // collisions back on.
            Controller.ResetForce();
            Controller.GravityActive(false);
            Controller.CollisionsOff();

            // Only x is snapped to the ladder centre, and only when the ladder asks for it.
            if (ladder.CenterCharacterOnLadder)
            {
                Vector3 newPosition = Owner.position;
                newPosition.x = ladder.CenterPosition.x;
                Owner.position = newPosition;
            }

            // ProcessAbility later requires this state or LadderClimbed; any other state ends the
            // climb.
            Owner.ChangeMovementState(MovementStates.LadderClimbing);
            PlayAbilityStartFeedbacks();
        }

        private void Climb()
        {
            float input = _verticalInput;
            // Input below the threshold counts as 0, so the character holds still instead of
            // creeping.
            if (Mathf.Abs(input) < TSInputManager.ThresholdCharacter.y)
            {
                input = 0f;
            }

            _climbingSpeed = input * LadderClimbingSpeed;
            Controller.SetForce(new Vector2(0f, _climbingSpeed));
            // Zero speed marks LadderClimbed and any other speed marks LadderClimbing; both keep
            // ProcessAbility climbing.
            Owner.ChangeMovementState(Mathf.Approximately(_climbingSpeed, 0f) ? MovementStates.LadderClimbed : MovementStates.LadderClimbing);

            Bounds ladderBounds = CurrentLadder.LadderCollider.bounds;
            float feetY = Controller.ColliderBottomPosition.y;

            // 꼭대기를 넘으면 사다리 위에 세웁니다.
            if (_climbingSpeed > 0f && feetY >= ladderBounds.max.y)
            {
                // Shifts y by max.y minus the feet height so the feet end exactly on the top; with
                // a top of 10 and feet at 10.2, the character moves down 0.2.
                Vector3 newPosition = Owner.position;
                newPosition.y += ladderBounds.max.y - feetY;
                Owner.position = newPosition;
                // Resets to Idle and zeroes vertical force so the character stops rising once on
                // top.
                GetOffLadder(true);
                return;
            }

            // 사다리 아래로 벗어나면 내려옵니다.
            if (_climbingSpeed < 0f && feetY <= ladderBounds.min.y)
            {
                // Exits only while moving down; resting at the bottom with no input stays on the
                // ladder.
                GetOffLadder(true);
            }
        }

        /// <summary>
        /// 사다리에서 내려옵니다. resetState가 참이면 대기 상태로 바꾸고, 거짓이면 다른 능력이 정한 상태를 둡니다.
        /// </summary>
        private void GetOffLadder(bool resetState)
        {
            LogInfo("사다리에서 내려옵니다.");

            // Cleared before the null checks below, so IsOnLadder turns false and the speed reads
            // 0 even when Controller or Owner is missing.
            CurrentLadder = null;
            _climbingSpeed = 0f;

            if (Controller != null)
            {
                Controller.CollisionsOn();
                Controller.GravityActive(true);
                if (resetState)
                {
                    // Vertical force is zeroed only on a reset; with false, a force such as a
                    // jump's is left in place.
                    Controller.SetVerticalForce(0f);
                }
            }

            if (resetState && Owner != null)
            {
                Owner.ChangeMovementState(MovementStates.Idle);
            }

            // Feedbacks run on every exit, whatever resetState is.
            StopStartFeedbacks();
            PlayAbilityStopFeedbacks();
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            if (IsOnLadder)
            {
                // Passes false so a death does not force the movement state to Idle.
                GetOffLadder(false);
            }
        }

        public override void ResetAbility()
        {
            base.ResetAbility();

            // The climb ends first and then the contact list is emptied, so after a reset the
            // character must touch a ladder trigger again before climbing.
            if (IsOnLadder)
            {
                GetOffLadder(true);
            }
            CollidingLadders.Clear();
        }

        #endregion

        #region Animator

        public override void UpdateAnimator()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            // The bool follows IsOnLadder and the float the absolute speed, so climbing up and
            // down at the same rate look the same to the animator.
            TSAnimatorEx.UpdateAnimatorBool(Animator, _ladderClimbingAnimationParameter, IsOnLadder, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
            TSAnimatorEx.UpdateAnimatorFloat(Animator, _ladderClimbingSpeedAnimationParameter, Mathf.Abs(_climbingSpeed), Owner.AnimatorParameters);
        }

        #endregion
    }
}
