// Stand-in for UnityEngine.GradientMode (Unity engine): how a Gradient goes from one key to the next.
namespace UnityEngine
{
    public enum GradientMode
    {
        Blend = 0,
        Fixed = 1,
    }
}
