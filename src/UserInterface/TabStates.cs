/*
 * Tab states Select and Deselect, with None as the zero default.
 */
namespace ObmeRix.UserInterface
{
    public enum TabStates
    {
        None,

        Select,
        Deselect,
    }
}
