// Stand-in for Rewired.Keyboard (Rewired input plugin): the system keyboard; the stand-in's input source.
namespace Rewired
{
    public sealed class Keyboard : Controller
    {
        internal Keyboard() : base(0, "Keyboard", ControllerType.Keyboard)
        {
        }
    }
}
