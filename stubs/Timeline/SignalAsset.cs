// Stand-in for UnityEngine.Timeline.SignalAsset (Unity Timeline): a named signal a SignalReceiver reacts to.
namespace UnityEngine.Timeline
{
    public class SignalAsset : ScriptableObject
    {
    }
}
