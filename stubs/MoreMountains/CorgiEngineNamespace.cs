// Stand-in for the namespace MoreMountains.CorgiEngine (Corgi Engine plugin). src only imports it with
// `using`; a namespace needs a type to exist, so this internal placeholder declares it.
namespace MoreMountains.CorgiEngine
{
    internal static class NamespaceMarker
    {
    }
}
