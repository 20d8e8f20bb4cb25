// Stand-in for UnityEngine.TextAnchor (Unity engine): the nine alignments, row by row from the upper
// left; UI layout groups use it for childAlignment (value % 3 = column, value / 3 = row).
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0
    }
}
