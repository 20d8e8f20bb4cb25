// Stand-in for UnityEngine.GridLayout (Unity engine): the rectangular cell layout shared by Grid and Tilemap.
// Cell (x, y, z) starts at local (x * (cellSize.x + cellGap.x), y * (cellSize.y + cellGap.y), z * cellSize.z);
// world positions go through the component's transform.
using System;

namespace UnityEngine
{
    public class GridLayout : Behaviour
    {
        public Vector3 cellSize
        {
            get { return LayoutCellSize; }
        }

        internal virtual Vector3 LayoutCellSize
        {
            get { return new Vector3(1f, 1f, 0f); }
        }

        internal virtual Vector3 LayoutCellGap
        {
            get { return Vector3.zero; }
        }

        private Vector3 Pitch
        {
            get
            {
                Vector3 size = LayoutCellSize;
                Vector3 gap = LayoutCellGap;
                return new Vector3(size.x + gap.x, size.y + gap.y, size.z);
            }
        }

        public Vector3 CellToLocalInterpolated(Vector3 cellPosition)
        {
            Vector3 pitch = Pitch;
            return new Vector3(cellPosition.x * pitch.x, cellPosition.y * pitch.y, cellPosition.z * pitch.z);
        }

        public Vector3 LocalToCellInterpolated(Vector3 localPosition)
        {
            Vector3 pitch = Pitch;
            return new Vector3(
                pitch.x != 0f ? localPosition.x / pitch.x : 0f,
                pitch.y != 0f ? localPosition.y / pitch.y : 0f,
                pitch.z != 0f ? localPosition.z / pitch.z : 0f);
        }

        public Vector3Int LocalToCell(Vector3 localPosition)
        {
            Vector3 cell = LocalToCellInterpolated(localPosition);
            return new Vector3Int((int)Math.Floor(cell.x), (int)Math.Floor(cell.y), (int)Math.Floor(cell.z));
        }

        public Vector3 LocalToWorld(Vector3 localPosition)
        {
            return transform.TransformPoint(localPosition);
        }

        public Vector3 WorldToLocal(Vector3 worldPosition)
        {
            return transform.InverseTransformPoint(worldPosition);
        }

        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            return LocalToCell(WorldToLocal(worldPosition));
        }
    }
}
