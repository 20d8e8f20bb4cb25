// Stand-in for the namespace UnityEngine.Profiling (Unity engine). src only imports it with `using`; a namespace
// needs a type to exist, so this internal placeholder declares it.
namespace UnityEngine.Profiling
{
    internal static class NamespaceMarker
    {
    }
}
