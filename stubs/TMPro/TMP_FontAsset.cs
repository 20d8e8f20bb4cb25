// Stand-in for TMPro.TMP_FontAsset (TextMesh Pro): a font asset assigned to a text (no glyph data;
// nothing is drawn).
namespace TMPro
{
    public class TMP_FontAsset : TMP_Asset
    {
    }
}
