// Stand-in for the namespace Rewired.UI.ControlMapper (Rewired input plugin, Control Mapper UI). src only
// imports it with `using`; a namespace needs a type to exist, so this internal placeholder declares it.
namespace Rewired.UI.ControlMapper
{
    internal static class NamespaceMarker
    {
    }
}
