using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Masks of the character layers, one bit per layer (TSLayers.Mask).
    /// </summary>
    public static class GameLayerMasks
    {
        public static LayerMask Player
        {
            get { return TSLayers.Mask.Player; }
        }

        public static LayerMask Monster
        {
            get { return TSLayers.Mask.Enemies; }
        }

        public static LayerMask Ally
        {
            get { return TSLayers.Mask.Friendlies; }
        }
    }
}
