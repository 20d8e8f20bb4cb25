// Stand-in for UnityEngine.AnimatorControllerParameter (Unity engine): one parameter of an animator, as listed by
// Animator.parameters.
namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        public AnimatorControllerParameterType type { get; set; }
    }
}
