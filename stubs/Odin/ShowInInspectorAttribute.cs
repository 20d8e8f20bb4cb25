// Stand-in for Sirenix.OdinInspector.ShowInInspectorAttribute (Odin Inspector plugin): shows a member that
// Unity would not serialize in the inspector. Inspector-only metadata.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ShowInInspectorAttribute : Attribute
    {
    }
}
