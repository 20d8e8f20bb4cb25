/*
 * Object types by position: None 0, MapObject 1, NPC 2, DropObject 3.
 */
namespace ObmeRix
{
    public enum InteractionObjectTypes
    {
        None,

        MapObject,
        NPC,
        DropObject,
    }
}
