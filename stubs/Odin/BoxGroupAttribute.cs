// Stand-in for Sirenix.OdinInspector.BoxGroupAttribute (Odin Inspector plugin): draws members in a labelled
// box in the inspector. Inspector-only metadata.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class BoxGroupAttribute : PropertyGroupAttribute
    {
        public BoxGroupAttribute(string group) : base(group, 0f)
        {
        }
    }
}
