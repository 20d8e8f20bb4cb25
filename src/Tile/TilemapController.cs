/*
 * When auto-setting runs, this scans every cell in the bounds of the first child Tilemap. It
 * clears each tile that uses the Sprite collider type and whose TileBase has a negative instance
 * ID, then logs how many tiles were removed.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace ObmeRix.Tile
{
    public class TilemapController : XBehaviour
    {
        public override void AutoSetting()
        {
            DeleteEmptyTileBases();
        }

        private void DeleteEmptyTileBases()
        {
            int deleteCounter = 0;
            // Only the first Tilemap found under this object is cleaned; if there is none, nothing
            // is logged.
            Tilemap tilemap = GetComponentInChildren<Tilemap>();
            if (tilemap != null)
            {
                BoundsInt bounds = tilemap.cellBounds;
                foreach (Vector3Int localPosition in bounds.allPositionsWithin)
                {
                    // Tiles with any other collider type are kept whatever their instance ID.
                    if (tilemap.GetColliderType(localPosition) == UnityEngine.Tilemaps.Tile.ColliderType.Sprite)
                    {
                        TileBase tile = tilemap.GetTile(localPosition);
                        if (tile != null)
                        {
                            if (tile.GetInstanceID() < 0)
                            {
                                tilemap.SetTile(localPosition, null);
                                ++deleteCounter;
                            }
                        }
                    }
                }
                Log.Info(string.Format("빈 타일 베이스를 삭제합니다. 삭제 개수:({0})", deleteCounter));
            }
        }
    }
}
