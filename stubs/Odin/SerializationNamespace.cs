// Stand-in for the namespace Sirenix.Serialization (Odin Inspector plugin, serializer). src only imports it
// with `using`; a namespace needs a type to exist, so this internal placeholder declares it.
namespace Sirenix.Serialization
{
    internal static class NamespaceMarker
    {
    }
}
