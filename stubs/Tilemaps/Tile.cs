// Stand-in for UnityEngine.Tilemaps.Tile (Unity engine): a tile asset with the collider shape a tilemap collider
// would give its cells.
namespace UnityEngine.Tilemaps
{
    public class Tile : TileBase
    {
        public enum ColliderType
        {
            None = 0,
            Sprite = 1,
        }

        [SerializeField]
        private ColliderType m_ColliderType = ColliderType.Sprite;

        public ColliderType colliderType
        {
            get { return m_ColliderType; }
        }
    }
}
