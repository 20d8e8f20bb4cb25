// Stand-in for Rewired.ActionElementMap (Rewired input plugin): one binding of an action to a controller
// element (a key, button or axis) inside a controller map.
namespace Rewired
{
    public sealed class ActionElementMap
    {
        public string elementIdentifierName { get; internal set; }

        internal ActionElementMap()
        {
        }
    }
}
