// Stand-in for Rewired.IControllerTemplate (Rewired input plugin): a controller template (a standard layout
// such as gamepad or flight pedals) that a controller implements. src/Rewired/Demos extends it.
namespace Rewired
{
    public interface IControllerTemplate
    {
    }
}
