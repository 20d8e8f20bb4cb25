// Stand-in for Sirenix.OdinInspector.PropertyGroupAttribute (Odin Inspector plugin): base of the attributes
// that group members in the inspector. Inspector-only metadata; nothing at run time reads it.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public abstract class PropertyGroupAttribute : Attribute
    {
        public string GroupID;
        public string GroupName;
        public float Order;

        protected PropertyGroupAttribute(string groupId, float order)
        {
            GroupID = groupId;
            Order = order;
            int slash = groupId != null ? groupId.LastIndexOf('/') : -1;
            GroupName = slash >= 0 ? groupId.Substring(slash + 1) : groupId;
        }

        protected PropertyGroupAttribute(string groupId) : this(groupId, 0f)
        {
        }
    }
}
