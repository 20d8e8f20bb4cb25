// Stand-in for TMPro.FontStyles (TextMesh Pro): the style flags of a text.
using System;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1
    }
}
