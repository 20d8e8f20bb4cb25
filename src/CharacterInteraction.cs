/*
 * Gates a character's interaction with the nearest object that its detector reports. Each frame
 * HandleInput reads two buttons. On a press, it runs the shared CheckInput chain in order:
 * cooldown, condition, movement state, then the target itself. Only if every check passes does it
 * call Interact or OrderInteract, which ask the target to accept the owner through TryOperate
 * before operating it and notifying the detector. The cooldown timestamp is the shared state, and
 * only a successful plain interaction writes it.
 */
using UnityEngine;

namespace ObmeRix
{
    public class CharacterInteraction : CharacterAbility
    {
        public TSInteractDetector InteractDetector;

        [Tooltip("활성화 후 새로운 활성화가 발생할 수 없는 기간(초)")]
        public float ActivationCooldownDuration = 30f;

        [Tooltip("버튼 활성화 구역에 있을 때 이 캐릭터가 점프할 수 있는지 여부")]
        public bool PreventJumpWhenInZone;

        public bool InButtonAutoActivatedZone { get; set; }
        public bool InJumpPreventingZone { get; set; }
        public float DelayTimeOfInteract;

        /// <summary>
        /// Time of the last successful plain interaction. It starts at -10, so with the default
        /// 30-second cooldown a Time.time of 5 gives an elapsed 15, still under 30, and interaction
        /// stays blocked until Time.time reaches 20.
        /// </summary>
        protected float _lastActivatedAt = -10f;

        public override Types Type => Types.Interaction;

        public override void AutoGetComponents()
        {
            // Searches this object and its children, so the detector may sit on a child object.
            InteractDetector = GetComponentInChildren<TSInteractDetector>();
        }

        protected override void HandleInput()
        {
            // The interact button wins: the order-interact button is read only on frames where the
            // interact button did not go down.
            if (this.CheckInteractInput())
            {
                if (this.CheckInput())
                {
                    this.Interact();
                }
            }
            else if (this.CheckOrderInteractInput())
            {
                if (this.CheckInput())
                {
                    this.OrderInteract();
                }
            }
        }

        private bool CheckInput()
        {
            // The cheap state checks run first. TryInteract runs last, and it is also what
            // guarantees NearestInteraction is non-null before Interact or OrderInteract
            // dereference it.
            if (this.CheckCooldowning())
            {
                return false;
            }

            if (!this.CheckConditionState())
            {
                return false;
            }

            if (!this.CheckMovementState())
            {
                return false;
            }

            if (!this.TryInteract())
            {
                return false;
            }

            return true;
        }

        private bool CheckCooldowning()
        {
            // Elapsed seconds since the last successful interaction. A value below the cooldown
            // means the ability is still cooling down, so this returns true to block.
            float coolDuration = Time.time - this._lastActivatedAt;
            if (coolDuration < this.ActivationCooldownDuration)
            {
                BeldeRen.Log.Warning(LogTags.Interaciton,
                    "[Ability] " + Owner.Name.ToLogString() + ", 재사용 대기중일 때는 상호작용할 수 없습니다. ",
                    coolDuration.ToString(), "/", this.ActivationCooldownDuration.ToString());
                return true;
            }

            return false;
        }

        private bool CheckConditionState()
        {
            if (this._condition.CurrentState != CharacterConditions.Normal)
            {
                BeldeRen.Log.Warning(LogTags.Interaciton,
                    "[Ability] " + Owner.Name.ToLogString() + ", 캐릭터의 상태가 정상이 아닐 때 상호작용할 수 없습니다. ",
                    this._condition.CurrentState.ToString());
                return false;
            }

            return true;
        }

        private bool CheckMovementState()
        {
            // Dashing, attacking and ladder climbing block interaction; any other movement state
            // passes.
            if (this._movement.CurrentState == MovementStates.Dashing)
            {
                BeldeRen.Log.Warning(LogTags.Interaciton,
                    "[Ability] " + Owner.Name.ToLogString() + ",  대시 중에는 상호작용할 수 없습니다.");
                return false;
            }

            if (this._movement.CurrentState == MovementStates.Attack)
            {
                BeldeRen.Log.Warning(LogTags.Interaciton,
                    "[Ability] " + Owner.Name.ToLogString() + ", 공격 중에는 상호작용할 수 없습니다.");
                return false;
            }

            if (this._movement.CurrentState == MovementStates.LadderClimbing)
            {
                BeldeRen.Log.Warning(LogTags.Interaciton,
                    "[Ability] " + Owner.Name.ToLogString() + ",  사다리를 타는 중에는 상호작용할 수 없습니다.");
                return false;
            }

            return true;
        }

        private bool CheckInteractInput()
        {
            // Only the frame on which the button goes down counts, so holding it does not repeat
            // the interaction.
            if (Singleton<TSInputManager>.Instance.InteractButton.CheckState(ButtonStates.ButtonDown))
            {
                return true;
            }

            return false;
        }

        private bool CheckOrderInteractInput()
        {
            if (Singleton<TSInputManager>.Instance.OrderInteractButton.CheckState(ButtonStates.ButtonDown))
            {
                return true;
            }

            return false;
        }

        private bool TryInteract()
        {
            if (this.InteractDetector == null)
            {
                return false;
            }

            InteractionObject nearestInteraction = this.InteractDetector.NearestInteraction;
            if (nearestInteraction == null)
            {
                return false;
            }

            // An object that can only activate when grounded rejects an airborne character.
            if (nearestInteraction.CanOnlyActivateIfGrounded && this.Controller.State.IsGrounded == false)
            {
                BeldeRen.Log.Warning(LogTags.Interaciton,
                    "[Ability] " + nearestInteraction.GetHierarchyName() + ", 지면에 닿아있을 때만 활성화할 수 있습니다.");
                return false;
            }

            // An object that operates on unlock cannot be activated by hand through this path.
            if (nearestInteraction.UseOperateOnUnlock)
            {
                BeldeRen.Log.Warning(LogTags.Interaciton,
                    "[Ability] " + nearestInteraction.GetHierarchyName() + ", 자동 활성화 기능이 켜져있습니다. 수동으로 활성화할 수 없습니다.");
                return false;
            }

            return true;
        }

        private void Interact()
        {
            BeldeRen.Log.Info(LogTags.Interaciton,
                "[Ability] " + this.InteractDetector.NearestInteraction.GetHierarchyName() + ", 캐릭터가 오브젝트와 상호작용합니다.");

            // The target decides whether this owner may operate it. Only when it accepts does it
            // operate, the detector get notified and the cooldown restart.
            if (this.InteractDetector.NearestInteraction.TryOperate(Owner))
            {
                this.InteractDetector.NearestInteraction.Operate();
                this.InteractDetector.OnOpeate();
                this._lastActivatedAt = Time.time;
            }

            // Start feedbacks play whether or not the target accepted the owner.
            PlayAbilityStartFeedbacks();
        }

        private void OrderInteract()
        {
            BeldeRen.Log.Info(LogTags.Interaciton,
                "[Ability] " + this.InteractDetector.NearestInteraction.GetHierarchyName() + ", 캐릭터가 오브젝트와 (특수)상호작용합니다.");

            // Unlike Interact, this path never updates the cooldown timestamp. Feedbacks play only
            // when the target both accepts the owner and uses the order interaction UI.
            if (this.InteractDetector.NearestInteraction.TryOperate(Owner))
            {
                if (this.InteractDetector.NearestInteraction.UseOrderInteractionUI)
                {
                    this.InteractDetector.NearestInteraction.OrderOperate();
                    this.InteractDetector.OnOpeate();
                    PlayAbilityStartFeedbacks();
                }
            }
        }

        protected override void OnDeath()
        {
            // Runs the base death handling before passing the death on to the detector.
            base.OnDeath();
            this.InteractDetector.OnDeath();
        }
    }
}
