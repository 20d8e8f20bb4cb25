/*
 * Pickup variant of the drop-object trigger, with inherited behaviour unchanged.
 */
namespace ObmeRix
{
    public class DropObjectPickupTrigger : DropObjectTrigger
    {
    }
}
