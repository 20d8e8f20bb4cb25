// Stand-in for UnityEngine.AnimatorControllerParameterType (Unity engine): the kinds of animator parameters.
namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Bool = 4,
        Trigger = 9,
    }
}
