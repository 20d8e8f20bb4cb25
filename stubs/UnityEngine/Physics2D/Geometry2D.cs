// Stand-in helper for the Unity 2D physics engine (not a Unity type): point, overlap and ray tests on Shape2D,
// all exact.
using System;

namespace UnityEngine
{
    internal static class Geometry2D
    {
        private const float Epsilon = 1e-6f;

        public static float Dot(Vector2 a, Vector2 b)
        {
            return a.x * b.x + a.y * b.y;
        }

        public static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }

        public static float Length(Vector2 v)
        {
            return (float)Math.Sqrt(v.x * v.x + v.y * v.y);
        }

        public static Vector2 Normalize(Vector2 v)
        {
            float length = Length(v);
            return length > Epsilon ? new Vector2(v.x / length, v.y / length) : new Vector2(0f, 0f);
        }

        public static bool BoundsOverlap(Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax)
        {
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y;
        }

        public static bool BoxContains(Vector2 min, Vector2 max, Vector2 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        public static Vector2 ClampToBox(Vector2 p, Vector2 min, Vector2 max)
        {
            return new Vector2(Math.Min(Math.Max(p.x, min.x), max.x), Math.Min(Math.Max(p.y, min.y), max.y));
        }

        public static Vector2 ClosestOnSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float lengthSq = Dot(ab, ab);
            if (lengthSq <= Epsilon * Epsilon)
            {
                return a;
            }
            float t = Math.Min(Math.Max(Dot(p - a, ab) / lengthSq, 0f), 1f);
            return a + ab * t;
        }

        public static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
        {
            return Length(p - ClosestOnSegment(p, a, b));
        }

        // Even-odd rule over one closed path.
        public static bool PointInPath(Vector2 p, Vector2[] path)
        {
            bool inside = false;
            int count = path.Length;
            for (int i = 0, j = count - 1; i < count; j = i++)
            {
                Vector2 a = path[i];
                Vector2 b = path[j];
                if ((a.y > p.y) != (b.y > p.y))
                {
                    float x = (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x;
                    if (p.x < x)
                    {
                        inside = !inside;
                    }
                }
            }
            if (!inside)
            {
                // Points on the outline count as inside, as Unity's OverlapPoint does.
                for (int i = 0; i < count; i++)
                {
                    if (SegmentDistance(p, path[i], path[(i + 1) % count]) <= 1e-5f)
                    {
                        return true;
                    }
                }
            }
            return inside;
        }

        public static bool SegmentsIntersect(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            Vector2 r = b - a;
            Vector2 s = d - c;
            float denominator = Cross(r, s);
            Vector2 ac = c - a;
            if (Math.Abs(denominator) < Epsilon)
            {
                // Parallel: they meet only if collinear and overlapping.
                if (Math.Abs(Cross(ac, r)) > Epsilon)
                {
                    return false;
                }
                float lengthSq = Dot(r, r);
                if (lengthSq < Epsilon)
                {
                    return SegmentDistance(a, c, d) <= Epsilon;
                }
                float t0 = Dot(ac, r) / lengthSq;
                float t1 = Dot(d - a, r) / lengthSq;
                return Math.Max(t0, t1) >= 0f && Math.Min(t0, t1) <= 1f;
            }
            float t = Cross(ac, s) / denominator;
            float u = Cross(ac, r) / denominator;
            return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
        }

        public static float SegmentSegmentDistance(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            if (SegmentsIntersect(a, b, c, d))
            {
                return 0f;
            }
            return Math.Min(Math.Min(SegmentDistance(a, c, d), SegmentDistance(b, c, d)),
                Math.Min(SegmentDistance(c, a, b), SegmentDistance(d, a, b)));
        }

        // Liang-Barsky clip of segment ab against the box.
        public static bool SegmentIntersectsBox(Vector2 a, Vector2 b, Vector2 min, Vector2 max)
        {
            float t0 = 0f;
            float t1 = 1f;
            Vector2 d = b - a;
            if (!Clip(-d.x, a.x - min.x, ref t0, ref t1)) return false;
            if (!Clip(d.x, max.x - a.x, ref t0, ref t1)) return false;
            if (!Clip(-d.y, a.y - min.y, ref t0, ref t1)) return false;
            if (!Clip(d.y, max.y - a.y, ref t0, ref t1)) return false;
            return true;
        }

        private static bool Clip(float p, float q, ref float t0, ref float t1)
        {
            if (Math.Abs(p) < Epsilon)
            {
                return q >= 0f;
            }
            float r = q / p;
            if (p < 0f)
            {
                if (r > t1) return false;
                if (r > t0) t0 = r;
            }
            else
            {
                if (r < t0) return false;
                if (r < t1) t1 = r;
            }
            return true;
        }

        #region point

        public static bool ContainsPoint(Shape2D shape, Vector2 p)
        {
            if (!BoxContains(shape.Min, shape.Max, p))
            {
                return false;
            }
            switch (shape.Kind)
            {
                // A Box shape here is always axis-aligned, so a point in a corner of a rotated
                // BoxCollider2D's bounds counts as inside, whereas Unity tests the rotated box
                // itself.
                case Shape2DKind.Box:
                    return true;
                case Shape2DKind.Circle:
                    return Dot(p - shape.Center, p - shape.Center) <= shape.Radius * shape.Radius;
                case Shape2DKind.Polygon:
                    foreach (Vector2[] path in shape.Paths)
                    {
                        if (path.Length >= 3 && PointInPath(p, path))
                        {
                            return true;
                        }
                    }
                    return false;
                default:
                    foreach (var segment in shape.Segments())
                    {
                        if (SegmentDistance(p, segment.a, segment.b) <= Math.Max(shape.Radius, 1e-5f))
                        {
                            return true;
                        }
                    }
                    return false;
            }
        }

        #endregion

        #region overlap

        public static bool OverlapBox(Shape2D shape, Vector2 min, Vector2 max)
        {
            if (!BoundsOverlap(shape.Min, shape.Max, min, max))
            {
                return false;
            }
            switch (shape.Kind)
            {
                case Shape2DKind.Box:
                    return true;
                case Shape2DKind.Circle:
                {
                    Vector2 closest = ClampToBox(shape.Center, min, max);
                    return Dot(closest - shape.Center, closest - shape.Center) <= shape.Radius * shape.Radius;
                }
                case Shape2DKind.Polygon:
                {
                    foreach (Vector2[] path in shape.Paths)
                    {
                        foreach (Vector2 p in path)
                        {
                            if (BoxContains(min, max, p))
                            {
                                return true;
                            }
                        }
                    }
                    foreach (var segment in shape.Segments())
                    {
                        if (SegmentIntersectsBox(segment.a, segment.b, min, max))
                        {
                            return true;
                        }
                    }
                    // The box may lie wholly inside the polygon.
                    return ContainsPoint(shape, min);
                }
                default:
                {
                    var grownMin = new Vector2(min.x - shape.Radius, min.y - shape.Radius);
                    var grownMax = new Vector2(max.x + shape.Radius, max.y + shape.Radius);
                    foreach (var segment in shape.Segments())
                    {
                        if (SegmentIntersectsBox(segment.a, segment.b, grownMin, grownMax))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        public static bool OverlapCircle(Shape2D shape, Vector2 center, float radius)
        {
            var circleMin = new Vector2(center.x - radius, center.y - radius);
            var circleMax = new Vector2(center.x + radius, center.y + radius);
            if (!BoundsOverlap(shape.Min, shape.Max, circleMin, circleMax))
            {
                return false;
            }
            switch (shape.Kind)
            {
                case Shape2DKind.Box:
                {
                    Vector2 closest = ClampToBox(center, shape.Min, shape.Max);
                    return Dot(closest - center, closest - center) <= radius * radius;
                }
                case Shape2DKind.Circle:
                {
                    float sum = radius + shape.Radius;
                    return Dot(shape.Center - center, shape.Center - center) <= sum * sum;
                }
                case Shape2DKind.Polygon:
                {
                    if (ContainsPoint(shape, center))
                    {
                        return true;
                    }
                    foreach (var segment in shape.Segments())
                    {
                        if (SegmentDistance(center, segment.a, segment.b) <= radius)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                default:
                    foreach (var segment in shape.Segments())
                    {
                        if (SegmentDistance(center, segment.a, segment.b) <= radius + shape.Radius)
                        {
                            return true;
                        }
                    }
                    return false;
            }
        }

        public static bool Overlap(Shape2D a, Shape2D b)
        {
            if (!BoundsOverlap(a.Min, a.Max, b.Min, b.Max))
            {
                return false;
            }
            if (a.Kind == Shape2DKind.Box)
            {
                return OverlapBox(b, a.Min, a.Max);
            }
            if (b.Kind == Shape2DKind.Box)
            {
                return OverlapBox(a, b.Min, b.Max);
            }
            if (a.Kind == Shape2DKind.Circle)
            {
                return OverlapCircle(b, a.Center, a.Radius);
            }
            if (b.Kind == Shape2DKind.Circle)
            {
                return OverlapCircle(a, b.Center, b.Radius);
            }

            // Polygon and edge outlines against each other.
            float reach = (a.Kind == Shape2DKind.Edge ? a.Radius : 0f) + (b.Kind == Shape2DKind.Edge ? b.Radius : 0f);
            foreach (var sa in a.Segments())
            {
                foreach (var sb in b.Segments())
                {
                    if (SegmentSegmentDistance(sa.a, sa.b, sb.a, sb.b) <= reach)
                    {
                        return true;
                    }
                }
            }
            if (a.Kind == Shape2DKind.Polygon && AnyPointInside(b, a))
            {
                return true;
            }
            if (b.Kind == Shape2DKind.Polygon && AnyPointInside(a, b))
            {
                return true;
            }
            return false;
        }

        private static bool AnyPointInside(Shape2D points, Shape2D polygon)
        {
            foreach (Vector2[] path in points.Paths)
            {
                foreach (Vector2 p in path)
                {
                    if (ContainsPoint(polygon, p))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region rays

        // direction must be normalized. A start inside the shape is handled by the caller.

        public static bool RaycastBox(Vector2 origin, Vector2 direction, Vector2 min, Vector2 max, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = new Vector2(0f, 0f);
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            Vector2 enterNormal = new Vector2(-direction.x, -direction.y);

            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y;
                float d = axis == 0 ? direction.x : direction.y;
                float lo = axis == 0 ? min.x : min.y;
                float hi = axis == 0 ? max.x : max.y;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d;
                float t2 = (hi - o) / d;
                // Entering through the min face when moving up the axis, else through the max face.
                float faceSign = d > 0f ? -1f : 1f;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    enterNormal = axis == 0 ? new Vector2(faceSign, 0f) : new Vector2(0f, faceSign);
                }
                if (t2 < exit)
                {
                    exit = t2;
                }
                if (enter > exit)
                {
                    return false;
                }
            }
            if (exit < 0f)
            {
                return false;
            }
            if (enter < 0f)
            {
                distance = 0f;
                normal = new Vector2(-direction.x, -direction.y);
                return true;
            }
            if (enter > maxDistance)
            {
                return false;
            }
            distance = enter;
            normal = enterNormal;
            return true;
        }

        public static bool RaycastCircle(Vector2 origin, Vector2 direction, Vector2 center, float radius, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = new Vector2(0f, 0f);
            Vector2 m = origin - center;
            float b = Dot(m, direction);
            float c = Dot(m, m) - radius * radius;
            if (c > 0f && b > 0f)
            {
                return false;
            }
            float discriminant = b * b - c;
            if (discriminant < 0f)
            {
                return false;
            }
            float t = -b - (float)Math.Sqrt(discriminant);
            if (t < 0f)
            {
                t = 0f;
            }
            if (t > maxDistance)
            {
                return false;
            }
            distance = t;
            normal = Normalize(origin + direction * t - center);
            if (Dot(normal, normal) < 0.5f)
            {
                normal = new Vector2(-direction.x, -direction.y);
            }
            return true;
        }

        public static bool RaycastSegments(Shape2D shape, Vector2 origin, Vector2 direction, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = float.PositiveInfinity;
            normal = new Vector2(0f, 0f);
            bool hit = false;
            foreach (var segment in shape.Segments())
            {
                Vector2 edge = segment.b - segment.a;
                float denominator = Cross(direction, edge);
                if (Math.Abs(denominator) < 1e-9f)
                {
                    continue;
                }
                Vector2 toStart = segment.a - origin;
                float t = Cross(toStart, edge) / denominator;
                float s = Cross(toStart, direction) / denominator;
                if (t < 0f || t > maxDistance || s < 0f || s > 1f || t >= distance)
                {
                    continue;
                }
                distance = t;
                Vector2 n = Normalize(new Vector2(edge.y, -edge.x));
                if (Dot(n, direction) > 0f)
                {
                    n = new Vector2(-n.x, -n.y);
                }
                normal = n;
                hit = true;
            }
            return hit;
        }

        public static bool Cast(Shape2D shape, Vector2 origin, Vector2 direction, float maxDistance, out float distance, out Vector2 normal)
        {
            switch (shape.Kind)
            {
                case Shape2DKind.Box:
                    return RaycastBox(origin, direction, shape.Min, shape.Max, maxDistance, out distance, out normal);
                case Shape2DKind.Circle:
                    return RaycastCircle(origin, direction, shape.Center, shape.Radius, maxDistance, out distance, out normal);
                default:
                    return RaycastSegments(shape, origin, direction, maxDistance, out distance, out normal);
            }
        }

        #endregion
    }
}
