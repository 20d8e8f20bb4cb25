// Stand-in for the namespace MoreMountains.Tools (More Mountains tools plugin). src only imports it with
// `using`; a namespace needs a type to exist, so this internal placeholder declares it.
namespace MoreMountains.Tools
{
    internal static class NamespaceMarker
    {
    }
}
