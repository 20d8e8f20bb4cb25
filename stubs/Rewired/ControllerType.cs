// Stand-in for Rewired.ControllerType (Rewired input plugin): the kind of an input device.
namespace Rewired
{
    public enum ControllerType
    {
        Keyboard = 0,
        Mouse = 1,
        Joystick = 2,
    }
}
