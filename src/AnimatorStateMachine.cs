/*
 * Forwards Animator state enter and exit callbacks to a component implementing
 * IAnimatorStateMachine. The receiver is looked up on the Animator's own GameObject first and then
 * up its parent chain. If neither lookup finds one, the callback does nothing.
 */
using UnityEngine;

namespace ObmeRix
{
    public class AnimatorStateMachine : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The lookup runs again on every callback rather than being cached, so swapping the
            // receiver component at runtime takes effect on the next state change.
            IAnimatorStateMachine script = animator.GetComponent<IAnimatorStateMachine>();
            if (script != null)
            {
                script.OnAnimatorStateEnter(animator, stateInfo, layerIndex);
            }
            else
            {
                // Only reached when the Animator's own GameObject has no receiver.
                script = animator.GetComponentInParent<IAnimatorStateMachine>();
                if (script != null)
                {
                    script.OnAnimatorStateEnter(animator, stateInfo, layerIndex);
                }
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            IAnimatorStateMachine script = animator.GetComponent<IAnimatorStateMachine>();
            if (script != null)
            {
                script.OnAnimatorStateExit(animator, stateInfo, layerIndex);
            }
            else
            {
                script = animator.GetComponentInParent<IAnimatorStateMachine>();
                if (script != null)
                {
                    script.OnAnimatorStateExit(animator, stateInfo, layerIndex);
                }
            }
        }
    }
}
