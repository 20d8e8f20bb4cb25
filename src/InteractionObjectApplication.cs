/*
 * Applications numbered by position: Activate is 1 through Operate at 5.
 */
namespace ObmeRix
{
    public enum InteractionObjectApplication
    {
        None,

        Activate,
        Deactivate,
        Lock,
        Unlock,
        Operate,
    }
}
