// Stand-in for UnityEngine.WrapMode (Unity engine): what an AnimationCurve does before its first and after its
// last key.
namespace UnityEngine
{
    public enum WrapMode
    {
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }
}
