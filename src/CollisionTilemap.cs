/*
 * Marks a tilemap as one of four collision types and keeps the tilemap manager's registry in step
 * with whether it is enabled. AutoSetting puts the object on the physics layer for its type and
 * sets its renderer's sorting. Awake caches the Tilemap, OnEnabled registers it under Type, and
 * OnDisabled unregisters it by Type alone.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Tile;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace ObmeRix
{
    public class CollisionTilemap : XBehaviour
    {
        public TileTypes Type;
        private Tilemap _tilemap;

        /// <summary>
        /// Needs a TilemapRenderer on the same object, and a type outside the four cases leaves
        /// layer and sorting unchanged.
        /// </summary>
        public override void AutoSetting()
        {
            var renderer = GetComponent<TilemapRenderer>();
            if (renderer != null)
            {
                switch (Type)
                {
                    case TileTypes.Platform:
                        // Platform and Platform2 both use the Platforms layer and differ only in draw order,
                        // -100 against -99. Oneway uses OneWayPlatforms and Ladder uses Ladders.
                        this.Layer = TSLayers.Platforms;
                        renderer.sortingLayerName = SortingLayerNames.Default.ToString();
                        renderer.sortingOrder = -100;
                        break;
                    case TileTypes.Platform2:
                        this.Layer = TSLayers.Platforms;
                        renderer.sortingLayerName = SortingLayerNames.Default.ToString();
                        renderer.sortingOrder = -99;
                        break;
                    case TileTypes.Oneway:
                        this.Layer = TSLayers.OneWayPlatforms;
                        renderer.sortingLayerName = SortingLayerNames.Default.ToString();
                        renderer.sortingOrder = -100;
                        break;
                    case TileTypes.Ladder:
                        this.Layer = TSLayers.Ladders;
                        renderer.sortingLayerName = SortingLayerNames.Default.ToString();
                        renderer.sortingOrder = -99;
                        break;
                }
            }
        }

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// Caching here lets the enable and disable hooks skip a lookup, and if the object has no
        /// Tilemap neither hook touches the manager.
        /// </summary>
        private void Awake()
        {
            _tilemap = GetComponent<Tilemap>();
        }

        protected override void OnEnabled()
        {
            // The base hook runs before registration, and OnDisabled keeps the same order.
            base.OnEnabled();

            if (_tilemap != null)
            {
                TilemapManager.Instance.Register(Type, _tilemap);
            }
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            // Only the type is passed, so the manager is not told which tilemap is leaving.
            if (_tilemap != null)
            {
                TilemapManager.Instance.Unregister(Type);
            }
        }
    }
}
