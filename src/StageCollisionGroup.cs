/*
 * Editor-side helper for a stage's collision grid. It finds the four tilemap renderers by path
 * under a child named Grid and gives each the Default sorting layer with a fixed order.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace ObmeRix
{
    public class StageCollisionGroup : XBehaviour
    {
        public TilemapRenderer PlatformRenderer;
        public TilemapRenderer Platform2Renderer;
        public TilemapRenderer LadderRenderer;
        public TilemapRenderer OnewayRenderer;

        #region DEVELOP

        /// <summary>
        /// Each renderer is found by its hierarchy path, so renaming or moving a tilemap under Grid
        /// breaks its lookup, and AutoSetting skips any field that is left null.
        /// </summary>
        public override void AutoGetComponents()
        {
            PlatformRenderer = this.FindComponent<TilemapRenderer>("Grid/Tilemap-Platform");
            Platform2Renderer = this.FindComponent<TilemapRenderer>("Grid/Tilemap-Platform2");
            LadderRenderer = this.FindComponent<TilemapRenderer>("Grid/Tilemap-Ladder");
            OnewayRenderer = this.FindComponent<TilemapRenderer>("Grid/Tilemap-Oneway");
        }

        /// <summary>
        /// Platform2 draws at -99, one step above the others at -100, and Ladder gets -100 here,
        /// unlike CollisionTilemap, which gives the Ladder type -99.
        /// </summary>
        public override void AutoSetting()
        {
            if (PlatformRenderer != null)
            {
                PlatformRenderer.sortingLayerName = SortingLayerNames.Default.ToString();
                PlatformRenderer.sortingOrder = -100;
            }

            if (Platform2Renderer != null)
            {
                Platform2Renderer.sortingLayerName = SortingLayerNames.Default.ToString();
                Platform2Renderer.sortingOrder = -99;
            }

            if (LadderRenderer != null)
            {
                LadderRenderer.sortingLayerName = SortingLayerNames.Default.ToString();
                LadderRenderer.sortingOrder = -100;
            }

            if (OnewayRenderer != null)
            {
                OnewayRenderer.sortingLayerName = SortingLayerNames.Default.ToString();
                OnewayRenderer.sortingOrder = -100;
            }
        }

        #endregion
    }
}
