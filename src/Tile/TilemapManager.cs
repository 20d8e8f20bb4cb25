/*
 * Keeps a singleton registry that maps each TileTypes value to one Tilemap and uses it to snap
 * world positions to tile anchor points. Register keeps the first tilemap for each type and
 * ignores later ones until Unregister or UnregisterAll frees that slot.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace ObmeRix.Tile
{
    public class TilemapManager : Singleton<TilemapManager>
    {
        private readonly Dictionary<TileTypes, Tilemap> _tilemaps = new Dictionary<TileTypes, Tilemap>();

        // Method
        public void Register(TileTypes tileType, Tilemap tilemap)
        {
            // A second registration for the same type is ignored without any log, so the earlier
            // tilemap stays in place.
            if (!_tilemaps.ContainsKey(tileType))
            {
                _tilemaps.Add(tileType, tilemap);
                Log.Info(LogTags.Tile, "[Manager] 타일 맵을 등록합니다. {0}, {1}", tileType, tilemap.GetHierarchyName());
            }
        }

        public void Unregister(TileTypes tileType, bool isInside = false)
        {
            if (_tilemaps.ContainsKey(tileType))
            {
                Log.Info(LogTags.Tile, "[Manager] 타일 맵을 등록 해제합니다. {0}, {1}", tileType, _tilemaps[tileType].GetHierarchyName());
                _tilemaps.Remove(tileType);
            }
        }

        public void UnregisterAll()
        {
            _tilemaps.Clear();
        }

        private Tilemap FindTilemap(TileTypes tileType)
        {
            if (_tilemaps.ContainsKey(tileType))
            {
                return _tilemaps[tileType];
            }

            return null;
        }

        /// <summary>
        /// Returns the top-edge centre of the cell that contains the position. For example, on a
        /// rectangular grid at the origin with cell size 1, the position (2.3, 4.7) falls in cell
        /// (2, 4), whose centre is (2.5, 4.5), giving (2.5, 5.0).
        /// </summary>
        public Vector3 GetClosestTile(TileTypes tileType, Vector3 worldPosition)
        {
            var tilemap = FindTilemap(tileType);
            if (tilemap != null)
            {
                Vector3Int cellPosition = tilemap.WorldToCell(worldPosition);

                Vector3 anchorPosition = tilemap.GetCellCenterWorld(cellPosition);
                anchorPosition.y += tilemap.cellSize.y * 0.5f;

                return anchorPosition;
            }

            // With no tilemap registered for the type, the input position is returned unchanged.
            return worldPosition;
        }
    }
}
