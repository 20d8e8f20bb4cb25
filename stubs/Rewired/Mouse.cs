// Stand-in for Rewired.Mouse (Rewired input plugin): the system mouse.
namespace Rewired
{
    public sealed class Mouse : Controller
    {
        internal Mouse() : base(0, "Mouse", ControllerType.Mouse)
        {
        }
    }
}
