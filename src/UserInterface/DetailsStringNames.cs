/*
 * Names details strings for dismantle and all-dismantle, after a None default.
 */
namespace ObmeRix.UserInterface
{
    public enum DetailsStringNames
    {
        None,

        AllDismantle, 
        Dismantle,
    }
}
