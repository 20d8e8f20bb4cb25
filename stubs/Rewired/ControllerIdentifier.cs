// Stand-in for Rewired.ControllerIdentifier (Rewired input plugin): the id that names one controller.
namespace Rewired
{
    public struct ControllerIdentifier
    {
        public int controllerId;
    }
}
