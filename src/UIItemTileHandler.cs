/*
 * Finds the first free slot in a grid of WidthCount × HeightCount tiles with indices 0 through
 * MaxCount. ClearTileInfo rebuilds the map with every tile marked free.
 * GetAddDroppableInventorySlot marks the slots used by items of this ToggleType, then scans upward
 * from MinCount. Setup and ClearTileInfo must run before a search, because indices missing from
 * the map never count as free.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Data.Game;

namespace ObmeRix
{
    public class UIItemTileHandler
    {
        public ToggleSlotTypes ToggleType;
        public int WidthCount;
        public int HeightCount;
        public int MinCount;

        /// <summary>
        /// Last valid index, not a count; for example, a 5 × 4 grid gives 19.
        /// </summary>
        public int MaxCount => WidthCount * HeightCount - 1;
        public Dictionary<int, bool> ItemTiles = new Dictionary<int, bool>();

        public void Setup(int widthCount, int heightCount)
        {
            WidthCount = widthCount;
            HeightCount = heightCount;
        }

        public void ClearTileInfo()
        {
            ItemTiles.Clear();
            // Clearing first lets Add run on a rebuilt map without duplicate keys, and the loop
            // includes MaxCount itself.
            for (int i = 0; i <= MaxCount; i++)
            {
                ItemTiles.Add(i, false);
            }
        }

        public int GetAddDroppableInventorySlot(VItem[] items)
        {
            int[] usedIndex = GetAllUsedSlotIndex(items);
            // Marking only ever sets tiles to true, so tiles freed since the last ClearTileInfo
            // stay occupied until the map is cleared again.
            RefreshTileState(usedIndex);
            for (int option = MinCount; option <= MaxCount; option++)
            {
                int intIndex = option;
                bool flag = TryEmptyIndex(intIndex);
                if (flag)
                {
                    return intIndex;
                }
            }
            // -1 means no tile from MinCount to MaxCount is free.
            return -1;
        }

        private void RefreshTileState(int[] usedIndex)
        {
            for (int i = 0; i < usedIndex.Length; i++)
            {
                // Used indices outside the map are ignored instead of being added.
                if (ItemTiles.ContainsKey(usedIndex[i]))
                {
                    ItemTiles[usedIndex[i]] = true;
                }
            }
        }

        private int[] GetAllUsedSlotIndex(VItem[] items)
        {
            List<int> usedIndex = new List<int>();

            if (items.Length > 0)
            {
                for (int itemIndex = 0; itemIndex < items.Length; itemIndex++)
                {
                    if (items[itemIndex].ToggleSlotType == ToggleType)
                    {
                        // Each matching item appends its own slot indices through the shared list,
                        // so one item may fill several tiles.
                        items[itemIndex].GetSlotIndex(ref usedIndex);
                    }
                }
            }

            return usedIndex.ToArray();
        }

        private bool TryEmptyIndex(int intIndex)
        {
            if (ItemTiles.ContainsKey(intIndex))
            {
                if (ItemTiles[intIndex] == false)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
