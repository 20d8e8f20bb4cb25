/*
 * Bridges animator state events to the parent drop object. Entering the Activated state calls
 * Activate, which completes an unlock that DropObject left pending because an unlock animation was
 * playing. Exit events are ignored.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class TSDropObjectAnimator : XBehaviour, IAnimatorStateMachine
    {
        public DropObject DropObject;


        public override void AutoGetComponents()
        {
            DropObject = this.FindFirstParentComponent<DropObject>();
        }

        public void OnAnimatorStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (stateInfo.IsName("Activated"))
            {
                OnAnimatorActivatedStateEnter();
            }
        }

        public void OnAnimatorStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        private void OnAnimatorActivatedStateEnter()
        {
            if (DropObject != null)
            {
                DropObject.Activate();
            }
        }
    }
}
