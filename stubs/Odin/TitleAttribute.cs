// Stand-in for Sirenix.OdinInspector.TitleAttribute (Odin Inspector plugin): a title drawn above a member in
// the inspector. Inspector-only metadata.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class TitleAttribute : Attribute
    {
        public string Title;
        public string Subtitle;
        public bool Bold;
        public bool HorizontalLine;
        public TitleAlignments TitleAlignment;

        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left, bool horizontalLine = true, bool bold = true)
        {
            Title = title;
            Subtitle = subtitle;
            TitleAlignment = titleAlignment;
            HorizontalLine = horizontalLine;
            Bold = bold;
        }
    }
}
