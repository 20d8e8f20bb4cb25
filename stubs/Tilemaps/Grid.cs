// Stand-in for UnityEngine.Grid (Unity engine): the grid whose cell size and gap the Tilemaps under it use.
namespace UnityEngine
{
    public class Grid : GridLayout
    {
        [SerializeField]
        private Vector3 m_CellSize = new Vector3(1f, 1f, 0f);
        [SerializeField]
        private Vector3 m_CellGap = Vector3.zero;

        public new Vector3 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector3 cellGap
        {
            get { return m_CellGap; }
            set { m_CellGap = value; }
        }

        internal override Vector3 LayoutCellSize
        {
            get { return m_CellSize; }
        }

        internal override Vector3 LayoutCellGap
        {
            get { return m_CellGap; }
        }
    }
}
