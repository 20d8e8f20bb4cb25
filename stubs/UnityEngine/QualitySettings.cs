// Stand-in for UnityEngine.QualitySettings (Unity engine): render quality options; the values are kept,
// nothing is rendered.
namespace UnityEngine
{
    public sealed class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
