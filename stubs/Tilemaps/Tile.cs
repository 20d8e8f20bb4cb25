// Stand-in for UnityEngine.Tilemaps.Tile (Unity engine): a tile asset with a sprite, a colour and the collider
// shape a tilemap collider would give its cells.
namespace UnityEngine.Tilemaps
{
    public class Tile : TileBase
    {
        public enum ColliderType
        {
            None = 0,
            Sprite = 1,
            Grid = 2,
        }

        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        private GameObject m_InstancedGameObject;
        [SerializeField]
        private ColliderType m_ColliderType = ColliderType.Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public GameObject gameObject
        {
            get { return m_InstancedGameObject; }
            set { m_InstancedGameObject = value; }
        }

        public ColliderType colliderType
        {
            get { return m_ColliderType; }
            set { m_ColliderType = value; }
        }
    }
}
