// Stand-in for TMPro.TextAlignmentOptions (TextMesh Pro): horizontal and vertical alignment combined
// as flags (low byte horizontal, the bits above it vertical).
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Bottom = 1026
    }
}
