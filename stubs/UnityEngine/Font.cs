// Stand-in for UnityEngine.Font (Unity engine): the font asset that UI text names (no glyphs;
// Resources.Load<Font> gives a blank one).
namespace UnityEngine
{
    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }
}
