// Stand-in for UnityEngine.StateMachineBehaviour (Unity engine): the callbacks an Animator raises when a state
// is entered and left, which game behaviours override. The stand-in Animator attaches no behaviours.
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
