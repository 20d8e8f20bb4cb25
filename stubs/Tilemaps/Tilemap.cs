// Stand-in for UnityEngine.Tilemaps.Tilemap (Unity engine): a dictionary of cells (tile, collider type).
// Cells are laid out by GridLayout; cell <-> world goes through this object's transform.
// cellBounds grows to take in every tile set and does not shrink when tiles are removed, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public sealed class Tilemap : GridLayout
    {
        [Serializable]
        private sealed class Cell
        {
            public TileBase Tile;
            public Tile.ColliderType ColliderType;
        }

        private readonly Dictionary<Vector3Int, Cell> m_Cells = new Dictionary<Vector3Int, Cell>();

        [SerializeField]
        private Vector3Int m_Origin;
        [SerializeField]
        private Vector3Int m_Size;
        [SerializeField]
        private Vector3 m_TileAnchor = new Vector3(0.5f, 0.5f, 0f);

        public BoundsInt cellBounds
        {
            get { return new BoundsInt(m_Origin, m_Size); }
        }

        #region cells

        private void Include(Vector3Int position)
        {
            if (m_Size.x <= 0 || m_Size.y <= 0 || m_Size.z <= 0)
            {
                m_Origin = position;
                m_Size = new Vector3Int(1, 1, 1);
                return;
            }
            Vector3Int max = m_Origin + m_Size;
            var newMin = new Vector3Int(Math.Min(m_Origin.x, position.x), Math.Min(m_Origin.y, position.y), Math.Min(m_Origin.z, position.z));
            var newMax = new Vector3Int(Math.Max(max.x, position.x + 1), Math.Max(max.y, position.y + 1), Math.Max(max.z, position.z + 1));
            m_Origin = newMin;
            m_Size = newMax - newMin;
        }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
            {
                m_Cells.Remove(position);
                return;
            }
            var concrete = tile as Tile;
            m_Cells[position] = new Cell
            {
                Tile = tile,
                ColliderType = concrete != null ? concrete.colliderType : Tile.ColliderType.None,
            };
            Include(position);
        }

        private Cell Find(Vector3Int position)
        {
            Cell cell;
            if (!m_Cells.TryGetValue(position, out cell))
            {
                return null;
            }
            if (cell.Tile == null)
            {
                // The tile asset was destroyed.
                m_Cells.Remove(position);
                return null;
            }
            return cell;
        }

        public TileBase GetTile(Vector3Int position)
        {
            Cell cell = Find(position);
            return cell != null ? cell.Tile : null;
        }

        public Tile.ColliderType GetColliderType(Vector3Int position)
        {
            Cell cell = Find(position);
            return cell != null ? cell.ColliderType : Tile.ColliderType.None;
        }

        public Vector3 GetCellCenterWorld(Vector3Int position)
        {
            // The tile anchor is added here, while Unity's cell center does not depend on the
            // anchor; with the default anchor (0.5, 0.5), both give the middle of the cell.
            return transform.TransformPoint(new Vector3(position.x + m_TileAnchor.x, position.y + m_TileAnchor.y, 0f));
        }

        #endregion
    }
}
