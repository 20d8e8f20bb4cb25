// Stand-in for UnityEngine.GridLayout (Unity engine): the rectangular cell layout of a Tilemap, with a Grid's
// default cells (1 x 1 units, no gap; no Grid is built here). Cell (x, y, z) starts at local (x, y, 0); world
// positions go through the component's transform.
using System;

namespace UnityEngine
{
    public class GridLayout : Behaviour
    {
        public Vector3 cellSize
        {
            get { return new Vector3(1f, 1f, 0f); }
        }

        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            Vector3 local = transform.InverseTransformPoint(worldPosition);
            return new Vector3Int((int)Math.Floor(local.x), (int)Math.Floor(local.y), 0);
        }
    }
}
