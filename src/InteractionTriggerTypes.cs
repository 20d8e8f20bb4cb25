/*
 * Triggers by position: None 0, Acquire 1, Select 2, Pickup 3.
 */
namespace ObmeRix
{
    public enum InteractionTriggerTypes
    {
        None,

        Acquire,
        Select,
        Pickup,
    }
}
