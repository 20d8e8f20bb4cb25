// Stand-in for the namespace RewiredConsts (constants Rewired exports from the Input Manager). src only
// imports it with `using`; a namespace needs a type to exist, so this internal placeholder declares it.
namespace RewiredConsts
{
    internal static class NamespaceMarker
    {
    }
}
