/*
 * Receives animator state enter and exit calls with the same parameters as Unity's
 * StateMachineBehaviour callbacks.
 */
using UnityEngine;

namespace ObmeRix
{
    public interface IAnimatorStateMachine
    {
        void OnAnimatorStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);

        void OnAnimatorStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);
    }
}
