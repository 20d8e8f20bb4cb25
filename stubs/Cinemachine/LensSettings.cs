// Stand-in for Cinemachine.LensSettings (Cinemachine package): the lens a virtual camera gives the Unity
// camera. The brain copies OrthographicSize to its camera; Aspect is the output camera's, filled in by the
// brain for extensions such as the confiner.
namespace Cinemachine
{
    public struct LensSettings
    {
        public static LensSettings Default
        {
            get { return new LensSettings { OrthographicSize = 10f, Aspect = 1f }; }
        }

        public float OrthographicSize;

        public float Aspect { get; internal set; }
    }
}
