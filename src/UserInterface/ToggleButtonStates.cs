/*
 * Toggle button states for selection, locking, pointer enter and exit, click and hover.
 */
namespace ObmeRix.UserInterface
{
    public enum ToggleButtonStates
    {
        None,

        Select,
        Unselect,
        Lock,
        Unlock,
        Enter,
        Exit,
        Click,
        MouseOver,
    }
}
