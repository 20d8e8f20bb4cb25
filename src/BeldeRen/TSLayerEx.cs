using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Layer and mask helpers. A layer is an index 0..31; a mask has one bit per layer.
    /// </summary>
    public static class TSLayerEx
    {
        /// <summary>
        /// A mask holding the three layers. For example, 24, 21 and 23 give bits 21, 23 and 24.
        /// </summary>
        public static LayerMask ConcatLayer(int layer1, int layer2, int layer3)
        {
            LayerMask mask = (1 << layer1) | (1 << layer2) | (1 << layer3);
            return mask;
        }

        public static LayerMask ConcatMask(this LayerMask mask, LayerMask other)
        {
            LayerMask result = mask.value | other.value;
            return result;
        }

        public static bool IsInMask(this int layer, LayerMask mask)
        {
            return (mask.value & (1 << layer)) != 0;
        }

        public static bool IsInMask(this GameObject gameObject, LayerMask mask)
        {
            return gameObject != null && IsInMask(gameObject.layer, mask);
        }

        public static bool IsInMask(this Collider2D collider, LayerMask mask)
        {
            return collider != null && IsInMask(collider.gameObject.layer, mask);
        }
    }
}
