using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Shows the field greyed out in the inspector, so it is read there but not edited. No effect
    /// at run time.
    /// </summary>
    public class ReadonlyAttribute : PropertyAttribute
    {
    }
}
