// Stand-in for Sirenix.OdinInspector.RequiredAttribute (Odin Inspector plugin): the inspector warns when the
// member is left empty. Inspector-only metadata.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class RequiredAttribute : Attribute
    {
    }
}
