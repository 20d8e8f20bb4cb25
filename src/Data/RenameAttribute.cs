using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// Shows the field under another label in the inspector. No effect at run time.
    /// </summary>
    public class RenameAttribute : PropertyAttribute
    {
        public string Name { get; private set; }

        public RenameAttribute(string name)
        {
            Name = name;
        }
    }
}
