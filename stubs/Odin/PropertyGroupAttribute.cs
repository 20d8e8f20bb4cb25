// Stand-in for Sirenix.OdinInspector.PropertyGroupAttribute (Odin Inspector plugin): base of the attributes
// that group members in the inspector. Inspector-only metadata; nothing at run time reads it.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public abstract class PropertyGroupAttribute : Attribute
    {
        protected PropertyGroupAttribute(string groupId, float order)
        {
        }
    }
}
