// Stand-in for TMPro.TMP_SpriteAsset (TextMesh Pro): the sprite sheet that <sprite> tags of a text
// draw from (no sprite data; nothing is drawn).
namespace TMPro
{
    public class TMP_SpriteAsset : TMP_Asset
    {
    }
}
