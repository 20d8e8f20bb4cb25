// Stand-in for UnityEngine.LayerMask (Unity engine): a 32-bit layer mask with the implicit int conversions
// and the name table lookups. The table holds Unity's built-in layers and the project's layers at the
// indices that src/TSLayers.cs documents as the project's layer settings.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Index = layer number; empty = unnamed layer.
        private static readonly string[] s_LayerNames = new string[32]
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI",
            "Background", "Foreground", "Platforms", "OneWayPlatforms", "MidHeightOneWayPlatforms",
            "MovingPlatforms", "MovingOneWayPlatforms", "MovingObjects", "Volumes", "Pushables", "Ladders",
            "Stairs", "Ledge", "Player", "Enemies", "Friendlies", "Projectiles", "InteractionObject",
            "DropObject", "Detectable", "Breakable", "", "Minimap", "Ground", "Guard", "",
        };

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

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= s_LayerNames.Length)
            {
                return "";
            }
            return s_LayerNames[layer];
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < s_LayerNames.Length; i++)
            {
                if (s_LayerNames[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null)
            {
                throw new ArgumentNullException(nameof(layerNames));
            }
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
