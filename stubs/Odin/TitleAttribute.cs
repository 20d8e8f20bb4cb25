// Stand-in for Sirenix.OdinInspector.TitleAttribute (Odin Inspector plugin): a title drawn above a member in
// the inspector. Inspector-only metadata.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class TitleAttribute : Attribute
    {
        public TitleAttribute(string title)
        {
        }
    }
}
