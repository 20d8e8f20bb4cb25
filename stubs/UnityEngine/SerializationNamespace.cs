// Stand-in for the namespace UnityEngine.Serialization (Unity engine). src only imports it with `using`; a namespace
// needs a type to exist, so this internal placeholder declares it.
namespace UnityEngine.Serialization
{
    internal static class NamespaceMarker
    {
    }
}
