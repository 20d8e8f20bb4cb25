// Stand-in for Rewired.ControllerIdentifier (Rewired input plugin): the id and type that name one controller.
namespace Rewired
{
    public struct ControllerIdentifier
    {
        public int controllerId;
        public ControllerType controllerType;

        public ControllerIdentifier(ControllerType controllerType, int controllerId)
        {
            this.controllerType = controllerType;
            this.controllerId = controllerId;
        }
    }
}
