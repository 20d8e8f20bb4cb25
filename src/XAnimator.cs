/*
 * Plays a deactivation animation and then turns off the target object (DeactivateTarget, or this
 * object when none is set). Deactivate sets the "Deactivate" trigger and raises IsDeactivating,
 * and OnAnimatorStateExit turns the target off when a state named "Deactivate" exits while that
 * flag is up; if the trigger is not set, the target is turned off at once.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 오브젝트의 비활성화 애니메이션. Deactivate는 "Deactivate" 트리거를 켜고, 그 상태가 끝나면
    /// 대상 오브젝트(DeactivateTarget, 없으면 자신)를 끕니다. 트리거가 없는 애니메이터면 바로 끕니다.
    /// </summary>
    public class XAnimator : XBehaviour, IAnimatorStateMachine
    {
        /// <summary>
        /// The same name is used for the trigger parameter and for the state checked on exit, so
        /// the animator state must carry this name.
        /// </summary>
        private const string ANIMATOR_DEACTIVATE_PARAMETER_NAME = "Deactivate";

        public Animator Animator;
        public GameObject DeactivateTarget;

        public bool IsDeactivating { get; private set; }

        public override void AutoGetComponents()
        {
            Animator = GetComponent<Animator>();
        }

        private Animator TargetAnimator
        {
            get
            {
                if (Animator == null)
                {
                    Animator = GetComponent<Animator>();
                }
                return Animator;
            }
        }

        private GameObject TargetObject
        {
            get { return DeactivateTarget != null ? DeactivateTarget : gameObject; }
        }

        /// <summary> 비활성화 애니메이션을 재생하고, 끝나면 대상 오브젝트를 끕니다. </summary>
        public void Deactivate()
        {
            // Repeated calls during the animation are ignored, so the trigger is not set twice.
            if (IsDeactivating)
            {
                return;
            }

            if (TargetAnimator.UpdateAnimatorTriggerIfExists(ANIMATOR_DEACTIVATE_PARAMETER_NAME))
            {
                IsDeactivating = true;
                return;
            }

            TargetObject.SetActive(false);
        }

        public void OnAnimatorStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public void OnAnimatorStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The flag is cleared before turning off, so a reactivated object can play its
            // deactivation again.
            if (IsDeactivating && stateInfo.IsName(ANIMATOR_DEACTIVATE_PARAMETER_NAME))
            {
                IsDeactivating = false;
                TargetObject.SetActive(false);
            }
        }
    }
}
