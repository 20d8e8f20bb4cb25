// Stand-in helper for the Unity 2D physics engine (not a Unity type): the world-space shape of one collider.
// Boxes are axis-aligned (the AABB of the transformed box), circles are exact, polygons and edges keep their
// world-space points. Every shape keeps its axis-aligned bounds in Min/Max.
using System.Collections.Generic;

namespace UnityEngine
{
    internal enum Shape2DKind
    {
        Box,
        Circle,
        Polygon,
        Edge,
    }

    internal sealed class Shape2D
    {
        public Shape2DKind Kind;
        public Vector2 Min;                 // bounds (the box itself for Box)
        public Vector2 Max;
        public Vector2 Center;              // Circle
        public float Radius;                // Circle radius, Edge edge radius
        public List<Vector2[]> Paths;       // Polygon: closed paths, Edge: one open path

        public static Shape2D Box(Vector2 min, Vector2 max)
        {
            return new Shape2D { Kind = Shape2DKind.Box, Min = min, Max = max, Center = new Vector2((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f) };
        }

        public static Shape2D Circle(Vector2 center, float radius)
        {
            return new Shape2D
            {
                Kind = Shape2DKind.Circle,
                Center = center,
                Radius = radius,
                Min = new Vector2(center.x - radius, center.y - radius),
                Max = new Vector2(center.x + radius, center.y + radius),
            };
        }

        public static Shape2D FromPaths(Shape2DKind kind, List<Vector2[]> paths, float radius)
        {
            var shape = new Shape2D { Kind = kind, Paths = paths, Radius = radius };
            float minX = float.PositiveInfinity, minY = float.PositiveInfinity;
            float maxX = float.NegativeInfinity, maxY = float.NegativeInfinity;
            foreach (Vector2[] path in paths)
            {
                foreach (Vector2 p in path)
                {
                    if (p.x < minX) minX = p.x;
                    if (p.y < minY) minY = p.y;
                    if (p.x > maxX) maxX = p.x;
                    if (p.y > maxY) maxY = p.y;
                }
            }
            if (float.IsPositiveInfinity(minX))
            {
                minX = minY = maxX = maxY = 0f;
            }
            shape.Min = new Vector2(minX - radius, minY - radius);
            shape.Max = new Vector2(maxX + radius, maxY + radius);
            shape.Center = new Vector2((minX + maxX) * 0.5f, (minY + maxY) * 0.5f);
            return shape;
        }

        // Each segment of the shape (closed paths for polygons, the open path for edges).
        public IEnumerable<(Vector2 a, Vector2 b)> Segments()
        {
            if (Paths == null)
            {
                yield break;
            }
            foreach (Vector2[] path in Paths)
            {
                int count = path.Length;
                if (count < 2)
                {
                    continue;
                }
                int last = Kind == Shape2DKind.Polygon ? count : count - 1;
                for (int i = 0; i < last; i++)
                {
                    yield return (path[i], path[(i + 1) % count]);
                }
            }
        }
    }
}
