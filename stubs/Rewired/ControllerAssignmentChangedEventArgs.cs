// Stand-in for Rewired.ControllerAssignmentChangedEventArgs (Rewired input plugin): sent by
// Player.ControllerHelper.ControllerAddedEvent / ControllerRemovedEvent.
namespace Rewired
{
    public sealed class ControllerAssignmentChangedEventArgs
    {
        public readonly Controller controller;
    }
}
