// Stand-in for Cinemachine.LensSettings (Cinemachine package): the lens a virtual camera gives the Unity
// camera. The brain copies OrthographicSize to its camera; Aspect is the output camera's, filled in by the
// brain for extensions such as the confiner.
namespace Cinemachine
{
    public struct LensSettings
    {
        public static LensSettings Default
        {
            get { return new LensSettings(40f, 10f, 0.1f, 5000f, 0f); }
        }

        public float FieldOfView;
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;
        public float Dutch;

        public float Aspect { get; internal set; }

        public LensSettings(float verticalFOV, float orthographicSize, float nearClip, float farClip, float dutch)
        {
            FieldOfView = verticalFOV;
            OrthographicSize = orthographicSize;
            NearClipPlane = nearClip;
            FarClipPlane = farClip;
            Dutch = dutch;
            Aspect = 1f;
        }
    }
}
