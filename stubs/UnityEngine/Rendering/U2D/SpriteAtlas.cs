// Stand-in for UnityEngine.U2D.SpriteAtlas (Unity engine): there is no packed art here, so every name asked for
// gives a blank Sprite of that name.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name)
        {
            return Sprite.CreateBlank(name);
        }
    }
}
