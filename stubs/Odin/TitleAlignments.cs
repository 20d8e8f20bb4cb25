// Stand-in for Sirenix.OdinInspector.TitleAlignments (Odin Inspector plugin): where an inspector title sits.
namespace Sirenix.OdinInspector
{
    public enum TitleAlignments
    {
        Left,
    }
}
