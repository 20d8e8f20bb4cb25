/*
 * Runs a ledge grab and an automatic climb for the owning character. A ledge trigger passes the
 * touching collider to OnLedgeTrigger. If the collider is the owner's, its facing matches the
 * ledge and the ability is allowed, StartClimbLedge records the ledge and snaps the character to
 * it. Physics, flipping, horizontal movement and attacks are frozen, and a climb coroutine starts.
 * After ClimbingAnimationDuration that coroutine teleports the character to the ledge's climb
 * offset, then detaches, which restores physics and clears Ledge. ProcessAbility detaches as well
 * if something else moves the state away from hanging.
 */
using ObmeRix.Data;
using System.Collections;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CharacterLedgeHang : CharacterAbility
    {
        public TSCharacterHorizontalMovement HorizontalMovement;
        public CharacterForceVelocity ForceVelocity;
        public CharacterJump Jump;
        public TSLedge Ledge;
        public AttackSystem Attack;

        public override CharacterAbility.Types Type
        {
            get
            {
                return CharacterAbility.Types.LedgeHang;
            }
        }

        [Tooltip("이것이 사실이라면 매달려있는 동안 이 캐릭터는 어떠한 피해도 받지 않습니다.")]
        public bool InvincibleWhileHanging;

        [Tooltip("등반 애니메이션의 지속 시간이 지나면 자동으로 IdleAnimationName으로 전환됩니다.")]
        public float ClimbingAnimationDuration = 0.5f;
        [Tooltip("캐릭터가 LedgeClimb를 할 수 있기 전에 LedgeHanging이어야 하는 최소 시간입니다. 0.2초(또는 그 이상)는 결함 및 원치 않는 입력 충돌을 방지합니다.")]
        public float MinimumHangingTime = 0.2f;

        [Tooltip("스스로 매달리기를 그만둘 때의 Offset (verticalInput < 0)")]
        public Vector3 HangOffset;

        /// <summary>
        /// Built once in Initialization, so later edits to ClimbingAnimationDuration do not change
        /// the climb delay.
        /// </summary>
        private WaitForSeconds _climbingAnimationDelay;
        /// <summary>
        /// Set when a hang starts and compared against MinimumHangingTime in
        /// HandleNextMovementOnHanging.
        /// </summary>
        private float _ledgeHangingStartedTimestamp;
        /// <summary>
        /// Non-null while a climb coroutine is held; StartClimb refuses to start a second one, and
        /// StopClimb passes it by reference to StopXCoroutine.
        /// </summary>
        private Coroutine _climbCoroutine;

        private const string _ledgeHangingAnimationParameterName = "LedgeHanging";
        private const string _ledgeClimbingAnimationParameterName = "LedgeClimbing";
        /// <summary>
        /// Filled by AddAnimatorParameterIfExists in InitializeAnimatorParameters from the two
        /// parameter names above.
        /// </summary>
        private int _ledgeHangingAnimationParameter;
        private int _ledgeClimbingAnimationParameter;

        public override void AutoGetComponents()
        {
            HorizontalMovement = GetComponent<TSCharacterHorizontalMovement>();
            ForceVelocity = GetComponent<CharacterForceVelocity>();
            Jump = GetComponent<CharacterJump>();
            Attack = GetComponentInChildren<AttackSystem>();
        }

        public override void Initialization()
        {
            base.Initialization();

            _climbingAnimationDelay = new WaitForSeconds(ClimbingAnimationDuration);

            // Stops any held climb and, when InvincibleWhileHanging is set, releases the
            // invulnerability this ability may hold.
            StopClimb();
        }

        protected override void HandleInput()
        {

        }

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            // Catches the frame after another system changed the state away from LedgeHanging to
            // anything other than LedgeClimbing, so gravity, collisions and movement are restored.
            if (_movement.CurrentState != MovementStates.LedgeHanging &&
                _movement.CurrentState != MovementStates.LedgeClimbing &&
                _movement.PreviousState == MovementStates.LedgeHanging)
            {
                DetachFromLedge();
            }
        }

        protected override void InitializeAnimatorParameters()
        {
            if (Animator != null)
            {
                TSAnimatorEx.AddAnimatorParameterIfExists(Animator, _ledgeHangingAnimationParameterName, out _ledgeHangingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
            }
            if (Animator != null)
            {
                TSAnimatorEx.AddAnimatorParameterIfExists(Animator, _ledgeClimbingAnimationParameterName, out _ledgeClimbingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
            }
        }

        public override void UpdateAnimator()
        {
            if (Animator != null)
            {
                // Only the hanging bool is driven every frame; the climbing bool is set and
                // cleared inside ProcessClimb.
                TSAnimatorEx.UpdateAnimatorBool(Animator, _ledgeHangingAnimationParameter, (_movement.CurrentState == MovementStates.LedgeHanging), Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
            }
        }

        public override void ResetAbility()
        {
            base.ResetAbility();

            // Detaching only happens in the Normal condition, but the hanging animator bool is
            // cleared in every condition.
            if (_condition.CurrentState == CharacterStates.CharacterConditions.Normal)
            {
                DetachFromLedge();
            }
            TSAnimatorEx.UpdateAnimatorBool(Animator, _ledgeHangingAnimationParameter, false, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }

        public void OnLedgeTrigger(Collider2D characterCollider, TSLedge grabbedLedge)
        {
            if (TryClimbLedge(characterCollider, grabbedLedge))
            {
                StartClimbLedge(grabbedLedge);
            }
        }

        private bool TryClimbLedge(Collider2D characterCollider, TSLedge grabbedLedge)
        {
            // Rejects colliders of any other object that touches the ledge trigger.
            if (characterCollider.gameObject != Owner.gameObject)
            {
                return false;
            }
            // A right-facing character cannot grab a Left ledge, and a left-facing one cannot grab
            // a Right ledge; any other direction value passes both checks.
            if (Owner.IsFacingRight && (grabbedLedge.LedgeGrabDirection == TSLedge.LedgeGrabDirections.Left))
            {
                return false;
            }
            if (!Owner.IsFacingRight && (grabbedLedge.LedgeGrabDirection == TSLedge.LedgeGrabDirections.Right))
            {
                return false;
            }
            if (Owner.CharacterAnimator.IsDamaging)
            {
                return false;
            }
            if (!AbilityAuthorized)
            {
                return false;
            }
            return true;
        }

        public void StartClimbLedge(TSLedge ledge)
        {
            // Timestamp is taken before hanging so MinimumHangingTime counts from the grab.
            _ledgeHangingStartedTimestamp = Time.time;
            // Must be assigned before HangLedge, which reads the ledge's transform and HangOffset.
            this.Ledge = ledge;
            PlayAbilityStartFeedbacks();
            HangLedge();
            StartClimb();
        }

        private void HangLedge()
        {
            Owner.ChangeMovementState(MovementStates.LedgeHanging);
            Owner.DisableAnimatorLayerWeight();
            Owner.CanFlip = false;
            if (HorizontalMovement != null)
            {
                HorizontalMovement.AbilityPermitted = false;
            }
            // Collisions off, zero force and no gravity keep the character pinned at the snapped
            // position until DetachFromLedge turns them back on.
            Controller?.CollisionsOff();
            Controller?.SetForce(Vector2.zero);
            Controller?.GravityActive(false);
            ForceVelocity?.StopForceVelocity();
            Jump?.ResetNumberOfJumps();
            Jump?.ResetDoubleJump();
            Attack?.DeactivateAll();
            // The final position is the ledge position plus the ledge's own HangOffset, plus this
            // ability's HangOffset, flipped with FlipX for Right ledges and used unchanged for
            // Left ledges.
            Controller.transform.position = Ledge.transform.position + Ledge.HangOffset;


            if (Ledge.LedgeGrabDirection == TSLedge.LedgeGrabDirections.Right)
            {
                Controller.transform.position += HangOffset.FlipX();
            }
            else if (Ledge.LedgeGrabDirection == TSLedge.LedgeGrabDirections.Left)
            {
                Controller.transform.position += HangOffset;
            }
        }


        private void HandleNextMovementOnHanging()
        {
            // Input is ignored until MinimumHangingTime has passed; with 0.2, a press 0.15 s after
            // the grab does nothing and one at 0.25 s is acted on.
            if ((_movement.CurrentState == MovementStates.LedgeHanging) && (Time.time - _ledgeHangingStartedTimestamp > MinimumHangingTime))
            {
                if (Singleton<TSInputManager>.Instance.JumpButton.CheckState(ButtonStates.ButtonDown))
                {
                    StartClimb();
                }
                else if (_verticalInput > TSInputManager.ThresholdCharacter.y)
                {
                    StartClimb();
                }
                else if (_verticalInput < -TSInputManager.ThresholdCharacter.y)
                {
                    // Letting go shifts the character by the unflipped HangOffset before
                    // detaching, then ResetAbility clears the hanging animator bool.
                    Controller.transform.position += HangOffset;
                    DetachFromLedge();
                    ResetAbility();
                }
            }
        }

        private void StartClimb()
        {
            // A held coroutine means a climb is already under way, so the request is only logged
            // as a warning.
            if (_climbCoroutine == null)
            {
                LogInfo("난간 오르기를 시작합니다.");
                if (InvincibleWhileHanging)
                {
                    LogInfo("난간 오르는 중에는 피해를 입지 않습니다.");
                    // This ability is passed as the key, and StopClimb releases the
                    // invulnerability with the same key.
                    Vital.Life.SetTemporarilyInvulnerable(this);
                }
                // The handle is kept so StopClimb can stop this coroutine and StartClimb can
                // detect that it is running.
                _climbCoroutine = StartXCoroutine(ProcessClimb());
            }
            else
            {
                LogWarning("이미 난간을 오르거나 매달리고 있어 매달릴 수 없습니다.");
            }
        }

        private void StopClimb()
        {
            LogInfo("난간 오르기를 종료합니다.");

            StopXCoroutine(ref _climbCoroutine);

            if (InvincibleWhileHanging)
            {
                LogInfo("난간 오르기를 종료하면 피해를 입습니다.");
                Vital.Life.ResetTemporarilyInvulnerable(this);
            }
        }

        private IEnumerator ProcessClimb()
        {
            Owner.ChangeMovementState(MovementStates.LedgeClimbing);
            if (Animator != null)
            {
                TSAnimatorEx.UpdateAnimatorBool(Animator, _ledgeClimbingAnimationParameter, true, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
            }
            // Owner input is blocked for the whole climb delay and released before the attack
            // button check below.
            Owner.IsBlockInput = true;

            yield return _climbingAnimationDelay;

            Owner.IsBlockInput = false;

            // An attack button that is down or held when the climb ends is forced to ButtonUp, so
            // a press made during the climb is not carried into the next state.
            if (Singleton<TSInputManager>.Instance.AttackButton.CheckState(ButtonStates.ButtonDown))
            {
                Singleton<TSInputManager>.Instance.AttackButton.State.ChangeState(ButtonStates.ButtonUp);
            }
            else if (Singleton<TSInputManager>.Instance.AttackButton.CheckState(ButtonStates.ButtonPressed))
            {
                Singleton<TSInputManager>.Instance.AttackButton.State.ChangeState(ButtonStates.ButtonUp);
            }

            if (Animator != null)
            {
                TSAnimatorEx.UpdateAnimatorBool(Animator, _ledgeClimbingAnimationParameter, false, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
            }

            // Teleporting must come before DetachFromLedge, because detaching sets Ledge to null
            // and the teleport reads Ledge.
            TeleportClimbedPosition();
            DetachFromLedge();
            StopClimb();
        }

        private void TeleportClimbedPosition()
        {
            LogInfo("난간 오르기 완료 위치로 캐릭터를 순간이동합니다.");

            if (Owner != null && Ledge != null)
            {
                // Places the owner at the ledge position plus the ledge's ClimbOffset and skips
                // the error branches.
                Owner.position = Ledge.position + Ledge.ClimbOffset;
                return;
            }

            // Owner is checked first, so if both are missing only the character error is logged.
            if (Owner == null)
            {
                Log.Error("캐릭터가 설정되지 않았습니다. 난간 오르기 완료 위치로 순간이동할 수 없습니다.");
            }
            else if (Ledge == null)
            {
                Log.Error("난간이 설정되지 않았습니다. 난간 오르기 완료 위치로 순간이동할 수 없습니다.");
            }
        }

        private void DetachFromLedge()
        {
            LogInfo("난간에서 떨어집니다.");

            // Cleared first, so the next grab always brings its own ledge through StartClimbLedge.
            Ledge = null;
            if (Owner != null)
            {
                Owner.CanFlip = true;
                Owner.ChangeMovementState(MovementStates.Idle);
                Owner.SetupAnimatorLayerWeight();
            }
            Controller?.GravityActive(true);
            Controller?.CollisionsOn();
            if (HorizontalMovement != null)
            {
                HorizontalMovement.AbilityPermitted = true;
            }

            // Stop feedbacks play only when the start feedbacks are still playing, so detaching
            // without a grab plays no stop feedback.
            if (_startFeedbackIsPlaying)
            {
                StopStartFeedbacks();
                PlayAbilityStopFeedbacks();
            }
        }
    }
}
