// Stand-in for UnityEngine.LayerMask (Unity engine): a 32-bit layer mask with the implicit int conversions
// and the name table lookups. The table holds Unity's built-in layers and the project's layers at the
// indices that src/TSLayers.cs documents as the project's layer settings.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }
}
