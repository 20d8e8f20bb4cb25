using System;

namespace ObmeRix.Data
{
    /// <summary>
    /// One state effect: the buff that carries it, and what reaching its maximum stack adds.
    /// </summary>
    [Serializable]
    public class BuffStateEffectAssetData
    {
        public StateEffects Name;

        public BuffNames Buff;

        public int MaxStack;
        public BuffNames MaxStackBuff;
        public HitmarkNames MaxStackHitmark;

        public BuffStateEffectAssetData Clone()
        {
            return (BuffStateEffectAssetData)MemberwiseClone();
        }
    }
}
