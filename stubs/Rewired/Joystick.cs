// Stand-in for Rewired.Joystick (Rewired input plugin): a game pad or joystick. The stand-in connects none.
namespace Rewired
{
    public class Joystick : Controller
    {
        protected Joystick(int id, string name) : base(id, name, ControllerType.Joystick)
        {
        }
    }
}
