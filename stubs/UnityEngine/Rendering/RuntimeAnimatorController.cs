// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine): the controller asset an Animator plays. The
// stand-in has no state graph; states are whatever Animator.Play/CrossFade name.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
