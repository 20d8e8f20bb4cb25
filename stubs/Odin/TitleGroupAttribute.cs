// Stand-in for Sirenix.OdinInspector.TitleGroupAttribute (Odin Inspector plugin): groups members under a
// title in the inspector. Inspector-only metadata.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class TitleGroupAttribute : PropertyGroupAttribute
    {
        public TitleGroupAttribute(string title, float order = 0f) : base(title, order)
        {
        }
    }
}
