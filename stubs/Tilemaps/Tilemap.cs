// Stand-in for UnityEngine.Tilemaps.Tilemap (Unity engine): a dictionary of cells (tile, colour, collider type).
// cellSize and cellGap come from the Grid above it; cell <-> world goes through this object's transform.
// cellBounds grows to take in every tile set and shrinks only on CompressBounds (or ClearAllTiles), as in Unity.
// Nothing is drawn, so the Refresh calls have no work to do.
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
            public Color Color;
            public Tile.ColliderType ColliderType;
        }

        private readonly Dictionary<Vector3Int, Cell> m_Cells = new Dictionary<Vector3Int, Cell>();

        [SerializeField]
        private Vector3Int m_Origin;
        [SerializeField]
        private Vector3Int m_Size;
        [SerializeField]
        private Vector3 m_TileAnchor = new Vector3(0.5f, 0.5f, 0f);
        [SerializeField]
        private Color m_Color = Color.white;

        public Grid layoutGrid
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Grid grid = t.GetComponent<Grid>();
                    if (grid != null)
                    {
                        return grid;
                    }
                }
                return null;
            }
        }

        internal override Vector3 LayoutCellSize
        {
            get
            {
                Grid grid = layoutGrid;
                return grid != null ? grid.cellSize : new Vector3(1f, 1f, 0f);
            }
        }

        internal override Vector3 LayoutCellGap
        {
            get
            {
                Grid grid = layoutGrid;
                return grid != null ? grid.cellGap : Vector3.zero;
            }
        }

        public Vector3 tileAnchor
        {
            get { return m_TileAnchor; }
            set { m_TileAnchor = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Vector3Int origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3Int size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public BoundsInt cellBounds
        {
            get { return new BoundsInt(m_Origin, m_Size); }
        }

        public Bounds localBounds
        {
            get
            {
                Vector3 min = CellToLocal(m_Origin);
                Vector3 max = CellToLocal(m_Origin + m_Size);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        // --- [ cells ] ---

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
                Color = concrete != null ? concrete.color : Color.white,
                ColliderType = concrete != null ? concrete.colliderType : Tile.ColliderType.None,
            };
            Include(position);
        }

        public void SetTiles(Vector3Int[] positionArray, TileBase[] tileArray)
        {
            for (int i = 0; i < positionArray.Length; i++)
            {
                SetTile(positionArray[i], tileArray[i]);
            }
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

        public T GetTile<T>(Vector3Int position) where T : TileBase
        {
            return GetTile(position) as T;
        }

        public bool HasTile(Vector3Int position)
        {
            return Find(position) != null;
        }

        public Sprite GetSprite(Vector3Int position)
        {
            var tile = GetTile(position) as Tile;
            return tile != null ? tile.sprite : null;
        }

        public Color GetColor(Vector3Int position)
        {
            Cell cell = Find(position);
            return cell != null ? cell.Color : Color.white;
        }

        public void SetColor(Vector3Int position, Color color)
        {
            Cell cell = Find(position);
            if (cell != null)
            {
                cell.Color = color;
            }
        }

        public Tile.ColliderType GetColliderType(Vector3Int position)
        {
            Cell cell = Find(position);
            return cell != null ? cell.ColliderType : Tile.ColliderType.None;
        }

        public void SetColliderType(Vector3Int position, Tile.ColliderType colliderType)
        {
            Cell cell = Find(position);
            if (cell != null)
            {
                cell.ColliderType = colliderType;
            }
        }

        public TileBase[] GetTilesBlock(BoundsInt bounds)
        {
            var tiles = new List<TileBase>();
            foreach (Vector3Int position in bounds.allPositionsWithin)
            {
                tiles.Add(GetTile(position));
            }
            return tiles.ToArray();
        }

        public bool ContainsTile(TileBase tileAsset)
        {
            foreach (Cell cell in m_Cells.Values)
            {
                if (cell.Tile != null && ReferenceEquals(cell.Tile, tileAsset))
                {
                    return true;
                }
            }
            return false;
        }

        public void SwapTile(TileBase changeTile, TileBase newTile)
        {
            foreach (Vector3Int position in new List<Vector3Int>(m_Cells.Keys))
            {
                if (ReferenceEquals(m_Cells[position].Tile, changeTile))
                {
                    SetTile(position, newTile);
                }
            }
        }

        public int GetUsedTilesCount()
        {
            var distinct = new HashSet<TileBase>();
            foreach (Cell cell in m_Cells.Values)
            {
                if (cell.Tile != null)
                {
                    distinct.Add(cell.Tile);
                }
            }
            return distinct.Count;
        }

        public void ClearAllTiles()
        {
            m_Cells.Clear();
            m_Origin = Vector3Int.zero;
            m_Size = Vector3Int.zero;
        }

        // Shrinks cellBounds to the cells that hold a tile.
        public void CompressBounds()
        {
            bool any = false;
            Vector3Int min = Vector3Int.zero;
            Vector3Int max = Vector3Int.zero;
            foreach (Vector3Int position in new List<Vector3Int>(m_Cells.Keys))
            {
                if (Find(position) == null)
                {
                    continue;
                }
                if (!any)
                {
                    min = position;
                    max = position;
                    any = true;
                    continue;
                }
                min = new Vector3Int(Math.Min(min.x, position.x), Math.Min(min.y, position.y), Math.Min(min.z, position.z));
                max = new Vector3Int(Math.Max(max.x, position.x), Math.Max(max.y, position.y), Math.Max(max.z, position.z));
            }
            m_Origin = any ? min : Vector3Int.zero;
            m_Size = any ? max - min + Vector3Int.one : Vector3Int.zero;
        }

        public void RefreshTile(Vector3Int position)
        {
            // No rendered or collider data to rebuild for the cell.
        }

        public void RefreshAllTiles()
        {
            // No rendered or collider data to rebuild.
        }

        public Vector3 GetCellCenterLocal(Vector3Int position)
        {
            return CellToLocalInterpolated(new Vector3(position.x + m_TileAnchor.x, position.y + m_TileAnchor.y, position.z + m_TileAnchor.z));
        }

        public Vector3 GetCellCenterWorld(Vector3Int position)
        {
            return LocalToWorld(GetCellCenterLocal(position));
        }
    }
}
