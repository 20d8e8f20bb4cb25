/*
 * Declares a contract with one readable and writable boolean, TriggerEvents.
 */
namespace ObmeRix
{
    public interface TSIStateMachine
    {
        bool TriggerEvents { get; set; }
    }
}
