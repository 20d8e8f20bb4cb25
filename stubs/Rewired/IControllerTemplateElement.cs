// Stand-in for Rewired.IControllerTemplateElement (Rewired input plugin): one element of a controller template.
namespace Rewired
{
    public interface IControllerTemplateElement
    {
    }
}
