// Stand-in for Sirenix.OdinInspector.TitleGroupAttribute (Odin Inspector plugin): groups members under a
// title in the inspector. Inspector-only metadata.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class TitleGroupAttribute : PropertyGroupAttribute
    {
        public TitleGroupAttribute(string title, string subtitle = null, TitleAlignments alignment = TitleAlignments.Left, bool horizontalLine = true, bool boldTitle = true, bool indent = false, float order = 0f) : base(title, order)
        {
        }
    }
}
