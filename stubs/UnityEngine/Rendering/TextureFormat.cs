// Stand-in for UnityEngine.TextureFormat (Unity engine): pixel formats (the stand-in keeps Color pixels whatever
// the format).
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
    }
}
