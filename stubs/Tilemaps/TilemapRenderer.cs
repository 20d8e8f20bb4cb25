// Stand-in for UnityEngine.Tilemaps.TilemapRenderer (Unity engine): the renderer settings of a Tilemap (sorting
// comes from Renderer). Nothing is drawn.
namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Renderer
    {
        public enum SortOrder
        {
            BottomLeft = 0,
            BottomRight = 1,
            TopLeft = 2,
            TopRight = 3,
        }

        public enum Mode
        {
            Chunk = 0,
            Individual = 1,
            SRPBatch = 2,
        }

        [SerializeField]
        private SortOrder m_SortOrder;
        [SerializeField]
        private Mode m_Mode;
        [SerializeField]
        private SpriteMaskInteraction m_MaskInteraction;

        public SortOrder sortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; }
        }

        public Mode mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public SpriteMaskInteraction maskInteraction
        {
            get { return m_MaskInteraction; }
            set { m_MaskInteraction = value; }
        }
    }
}
