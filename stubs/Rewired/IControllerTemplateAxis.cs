// Stand-in for Rewired.IControllerTemplateAxis (Rewired input plugin): an axis element of a controller template.
namespace Rewired
{
    public interface IControllerTemplateAxis : IControllerTemplateElement
    {
    }
}
