// Stand-in for the namespace CodeStage.AntiCheat.ObscuredTypes (Anti-Cheat Toolkit plugin). src only imports
// it with `using`; a namespace needs a type to exist, so this internal placeholder declares it.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class NamespaceMarker
    {
    }
}
