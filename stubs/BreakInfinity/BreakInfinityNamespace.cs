// Stand-in for the namespace BreakInfinity (break_infinity big-number library). src only imports it with
// `using`; a namespace needs a type to exist, so this internal placeholder declares it.
namespace BreakInfinity
{
    internal static class NamespaceMarker
    {
    }
}
