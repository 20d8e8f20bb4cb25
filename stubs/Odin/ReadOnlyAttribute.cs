// Stand-in for Sirenix.OdinInspector.ReadOnlyAttribute (Odin Inspector plugin): the member is shown but not
// editable in the inspector. Inspector-only metadata; it does not affect code.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }
}
