// Stand-in for UnityEngine.RigidbodyType2D (Unity engine): the body types of a Rigidbody2D.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2,
    }
}
