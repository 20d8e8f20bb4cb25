using System;

namespace ObmeRix.Data
{
    /// <summary>
    /// One state effect, named by Name.
    /// </summary>
    [Serializable]
    public class BuffStateEffectAssetData
    {
        public StateEffects Name;

        public BuffStateEffectAssetData Clone()
        {
            return (BuffStateEffectAssetData)MemberwiseClone();
        }
    }
}
