// Stand-in for Rewired.ControllerAssignmentChangedEventArgs (Rewired input plugin): sent by
// Player.ControllerHelper.ControllerAddedEvent / ControllerRemovedEvent.
namespace Rewired
{
    public sealed class ControllerAssignmentChangedEventArgs
    {
        public readonly Player player;
        public readonly Controller controller;
        /// <summary>True when the controller was assigned, false when it was removed.</summary>
        public readonly bool state;

        internal ControllerAssignmentChangedEventArgs(Player player, Controller controller, bool state)
        {
            this.player = player;
            this.controller = controller;
            this.state = state;
        }
    }
}
