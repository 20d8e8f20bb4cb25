// Stand-in for UnityEngine.Physics2D (Unity engine): queries (ray, line, box and circle casts, point, circle, box,
// area and collider overlaps) over the live colliders, the layer collision matrix and ignored pairs, and
// Simulate(step): moves Dynamic and Kinematic Rigidbody2D by their velocity (no gravity, no collision response),
// then finds the touching collider pairs and sends OnTriggerEnter2D/Stay2D/Exit2D(Collider2D) or
// OnCollisionEnter2D/Stay2D/Exit2D(Collision2D) to both objects (and to the object of an attached body elsewhere).
// Pairs follow Unity's rules: colliders on the same body never touch; a pair needs a non-static body on one side;
// a trigger pair then always reports; a solid pair needs a Dynamic body, or a Kinematic one that uses full
// kinematic contacts. Shapes: see Shape2D. Colliders are found through Object.FindObjectsOfType at each call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static readonly bool[,] s_IgnoredLayers = new bool[32, 32];
        private static readonly HashSet<PairKey> s_IgnoredPairs = new HashSet<PairKey>();
        private static Dictionary<PairKey, Contact> s_Contacts = new Dictionary<PairKey, Contact>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;
        public static bool callbacksOnDisable { get; set; } = true;
        public static bool autoSyncTransforms { get; set; }

        // --- [ stand-in pair bookkeeping ] ---

        private struct PairKey : IEquatable<PairKey>
        {
            public readonly Collider2D A;
            public readonly Collider2D B;

            public PairKey(Collider2D a, Collider2D b)
            {
                // Ordered so that (a, b) and (b, a) are the same key.
                if (a.GetInstanceID() <= b.GetInstanceID())
                {
                    A = a;
                    B = b;
                }
                else
                {
                    A = b;
                    B = a;
                }
            }

            public bool Equals(PairKey other)
            {
                return ReferenceEquals(A, other.A) && ReferenceEquals(B, other.B);
            }

            public override bool Equals(object obj)
            {
                return obj is PairKey other && Equals(other);
            }

            public override int GetHashCode()
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(A) * 397 ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(B);
            }
        }

        private sealed class Contact
        {
            public Collider2D A;
            public Collider2D B;
            public bool IsTrigger;
            public Shape2D ShapeA;
            public Shape2D ShapeB;
        }

        private struct QueryFilter
        {
            public int LayerMask;
            public float MinDepth;
            public float MaxDepth;
            public bool UseTriggers;

            public static QueryFilter Make(int layerMask, float minDepth, float maxDepth)
            {
                return new QueryFilter { LayerMask = layerMask, MinDepth = minDepth, MaxDepth = maxDepth, UseTriggers = queriesHitTriggers };
            }

            public static QueryFilter From(ContactFilter2D filter)
            {
                return new QueryFilter
                {
                    LayerMask = filter.useLayerMask ? filter.layerMask.value : AllLayers,
                    MinDepth = filter.useDepth ? filter.minDepth : float.NegativeInfinity,
                    MaxDepth = filter.useDepth ? filter.maxDepth : float.PositiveInfinity,
                    UseTriggers = filter.useTriggers,
                };
            }

            public bool Accepts(Collider2D collider)
            {
                if (!UseTriggers && collider.isTrigger)
                {
                    return false;
                }
                if (((1 << collider.gameObject.layer) & LayerMask) == 0)
                {
                    return false;
                }
                float z = collider.transform.position.z;
                return z >= MinDepth && z <= MaxDepth;
            }
        }

        // A collider takes part in physics while it is alive, enabled, on an active object and not on a body that
        // is switched out of the simulation.
        internal static bool IsInWorld(Collider2D collider)
        {
            if (collider == null || !collider.enabled || !collider.gameObject.activeInHierarchy)
            {
                return false;
            }
            Rigidbody2D body = collider.attachedRigidbody;
            return body == null || body.simulated;
        }

        private static List<KeyValuePair<Collider2D, Shape2D>> WorldColliders()
        {
            var list = new List<KeyValuePair<Collider2D, Shape2D>>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (!IsInWorld(collider))
                {
                    continue;
                }
                Shape2D shape = collider.GetWorldShape();
                if (shape != null)
                {
                    list.Add(new KeyValuePair<Collider2D, Shape2D>(collider, shape));
                }
            }
            return list;
        }

        private static List<KeyValuePair<Collider2D, Shape2D>> QueryColliders(QueryFilter filter)
        {
            List<KeyValuePair<Collider2D, Shape2D>> list = WorldColliders();
            list.RemoveAll(entry => !filter.Accepts(entry.Key));
            return list;
        }

        // --- [ casts ] ---

        private static List<RaycastHit2D> CastAll(Vector2 origin, Vector2 direction, float distance, Vector2 halfExtents, float radius, QueryFilter filter)
        {
            var hits = new List<RaycastHit2D>();
            if (float.IsNaN(distance) || distance < 0f)
            {
                distance = 0f;
            }
            Vector2 dir = Geometry2D.Normalize(direction);
            bool hasDirection = Geometry2D.Dot(dir, dir) > 0.5f;
            foreach (var entry in QueryColliders(filter))
            {
                Collider2D collider = entry.Key;
                Shape2D shape = entry.Value;
                if (Geometry2D.CastStartsInside(shape, origin, halfExtents, radius))
                {
                    if (queriesStartInColliders)
                    {
                        Vector2 normal = hasDirection ? new Vector2(-dir.x, -dir.y) : new Vector2(0f, 0f);
                        Vector2 point = halfExtents.x > 0f || halfExtents.y > 0f || radius > 0f ? Geometry2D.ClosestPoint(shape, origin) : origin;
                        hits.Add(new RaycastHit2D(collider, origin, point, normal, 0f, 0f));
                    }
                    continue;
                }
                if (!hasDirection)
                {
                    continue;
                }
                float hitDistance;
                Vector2 hitNormal;
                if (Geometry2D.Cast(shape, origin, dir, distance, halfExtents, radius, out hitDistance, out hitNormal))
                {
                    Vector2 centroid = origin + dir * hitDistance;
                    Vector2 point = centroid - new Vector2(hitNormal.x * (halfExtents.x + radius), hitNormal.y * (halfExtents.y + radius));
                    float fraction = float.IsPositiveInfinity(distance) || distance <= 0f ? 0f : hitDistance / distance;
                    hits.Add(new RaycastHit2D(collider, centroid, point, hitNormal, hitDistance, fraction));
                }
            }
            // Nearest first (a stable sort keeps the scan order for equal distances).
            var sorted = new List<RaycastHit2D>(hits.Count);
            foreach (var hit in hits)
            {
                int index = sorted.Count;
                while (index > 0 && sorted[index - 1].distance > hit.distance)
                {
                    index--;
                }
                sorted.Insert(index, hit);
            }
            return sorted;
        }

        private static RaycastHit2D First(List<RaycastHit2D> hits)
        {
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        private static int Fill<T>(List<T> found, T[] results)
        {
            int count = Math.Min(found.Count, results.Length);
            for (int i = 0; i < count; i++)
            {
                results[i] = found[i];
            }
            return count;
        }

        private static int Fill<T>(List<T> found, List<T> results)
        {
            results.Clear();
            results.AddRange(found);
            return found.Count;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return First(CastAll(origin, direction, distance, Vector2.zero, 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance = float.PositiveInfinity)
        {
            return Fill(CastAll(origin, direction, distance, Vector2.zero, 0f, QueryFilter.From(contactFilter)), results);
        }

        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, List<RaycastHit2D> results, float distance = float.PositiveInfinity)
        {
            return Fill(CastAll(origin, direction, distance, Vector2.zero, 0f, QueryFilter.From(contactFilter)), results);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return CastAll(origin, direction, distance, Vector2.zero, 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(CastAll(origin, direction, distance, Vector2.zero, 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return First(CastAll(start, end - start, Geometry2D.Length(end - start), Vector2.zero, 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int Linecast(Vector2 start, Vector2 end, ContactFilter2D contactFilter, RaycastHit2D[] results)
        {
            return Fill(CastAll(start, end - start, Geometry2D.Length(end - start), Vector2.zero, 0f, QueryFilter.From(contactFilter)), results);
        }

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return CastAll(start, end - start, Geometry2D.Length(end - start), Vector2.zero, 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(CastAll(start, end - start, Geometry2D.Length(end - start), Vector2.zero, 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        // The swept box is axis-aligned: a rotated box sweeps as its bounds.
        private static Vector2 BoxHalfExtents(Vector2 size, float angle)
        {
            double radians = angle * Math.PI / 180.0;
            float cos = (float)Math.Abs(Math.Cos(radians));
            float sin = (float)Math.Abs(Math.Sin(radians));
            float halfX = Math.Abs(size.x) * 0.5f;
            float halfY = Math.Abs(size.y) * 0.5f;
            return new Vector2(cos * halfX + sin * halfY, sin * halfX + cos * halfY);
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return First(CastAll(origin, direction, distance, BoxHalfExtents(size, angle), 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance = float.PositiveInfinity)
        {
            return Fill(CastAll(origin, direction, distance, BoxHalfExtents(size, angle), 0f, QueryFilter.From(contactFilter)), results);
        }

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return CastAll(origin, direction, distance, BoxHalfExtents(size, angle), 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(CastAll(origin, direction, distance, BoxHalfExtents(size, angle), 0f, QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return First(CastAll(origin, direction, distance, Vector2.zero, Math.Abs(radius), QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int CircleCast(Vector2 origin, float radius, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance = float.PositiveInfinity)
        {
            return Fill(CastAll(origin, direction, distance, Vector2.zero, Math.Abs(radius), QueryFilter.From(contactFilter)), results);
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return CastAll(origin, direction, distance, Vector2.zero, Math.Abs(radius), QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(CastAll(origin, direction, distance, Vector2.zero, Math.Abs(radius), QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        // --- [ overlaps ] ---

        private static List<Collider2D> OverlapAll(Func<Shape2D, bool> test, QueryFilter filter)
        {
            var found = new List<Collider2D>();
            foreach (var entry in QueryColliders(filter))
            {
                if (test(entry.Value))
                {
                    found.Add(entry.Key);
                }
            }
            return found;
        }

        private static Collider2D FirstOrNull(List<Collider2D> found)
        {
            return found.Count > 0 ? found[0] : null;
        }

        private static Func<Shape2D, bool> PointTest(Vector2 point)
        {
            return shape => Geometry2D.ContainsPoint(shape, point);
        }

        private static Func<Shape2D, bool> CircleTest(Vector2 point, float radius)
        {
            return shape => Geometry2D.OverlapCircle(shape, point, Math.Abs(radius));
        }

        private static Func<Shape2D, bool> BoxTest(Vector2 point, Vector2 size, float angle)
        {
            Vector2 half = BoxHalfExtents(size, angle);
            return shape => Geometry2D.OverlapBox(shape, point - half, point + half);
        }

        private static Func<Shape2D, bool> AreaTest(Vector2 pointA, Vector2 pointB)
        {
            var min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
            var max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
            return shape => Geometry2D.OverlapBox(shape, min, max);
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return FirstOrNull(OverlapAll(PointTest(point), QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int OverlapPoint(Vector2 point, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return Fill(OverlapAll(PointTest(point), QueryFilter.From(contactFilter)), results);
        }

        public static int OverlapPoint(Vector2 point, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            return Fill(OverlapAll(PointTest(point), QueryFilter.From(contactFilter)), results);
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return OverlapAll(PointTest(point), QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(OverlapAll(PointTest(point), QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return FirstOrNull(OverlapAll(CircleTest(point, radius), QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return Fill(OverlapAll(CircleTest(point, radius), QueryFilter.From(contactFilter)), results);
        }

        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            return Fill(OverlapAll(CircleTest(point, radius), QueryFilter.From(contactFilter)), results);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return OverlapAll(CircleTest(point, radius), QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(OverlapAll(CircleTest(point, radius), QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return FirstOrNull(OverlapAll(BoxTest(point, size, angle), QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return Fill(OverlapAll(BoxTest(point, size, angle), QueryFilter.From(contactFilter)), results);
        }

        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            return Fill(OverlapAll(BoxTest(point, size, angle), QueryFilter.From(contactFilter)), results);
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return OverlapAll(BoxTest(point, size, angle), QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(OverlapAll(BoxTest(point, size, angle), QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return FirstOrNull(OverlapAll(AreaTest(pointA, pointB), QueryFilter.Make(layerMask, minDepth, maxDepth)));
        }

        public static int OverlapArea(Vector2 pointA, Vector2 pointB, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return Fill(OverlapAll(AreaTest(pointA, pointB), QueryFilter.From(contactFilter)), results);
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return OverlapAll(AreaTest(pointA, pointB), QueryFilter.Make(layerMask, minDepth, maxDepth)).ToArray();
        }

        public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Fill(OverlapAll(AreaTest(pointA, pointB), QueryFilter.Make(layerMask, minDepth, maxDepth)), results);
        }

        private static List<Collider2D> OverlapColliderAll(Collider2D collider, ContactFilter2D contactFilter)
        {
            var found = new List<Collider2D>();
            Shape2D shape = IsInWorld(collider) ? collider.GetWorldShape() : null;
            if (shape == null)
            {
                return found;
            }
            foreach (var entry in QueryColliders(QueryFilter.From(contactFilter)))
            {
                if (!ReferenceEquals(entry.Key, collider) && Geometry2D.Overlap(shape, entry.Value))
                {
                    found.Add(entry.Key);
                }
            }
            return found;
        }

        public static int OverlapCollider(Collider2D collider, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return Fill(OverlapColliderAll(collider, contactFilter), results);
        }

        public static int OverlapCollider(Collider2D collider, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            return Fill(OverlapColliderAll(collider, contactFilter), results);
        }

        public static Vector2 ClosestPoint(Vector2 position, Collider2D collider)
        {
            return collider.ClosestPoint(position);
        }

        // --- [ layer matrix and ignored pairs ] ---

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            s_IgnoredLayers[layer1, layer2] = ignore;
            s_IgnoredLayers[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return s_IgnoredLayers[layer1, layer2];
        }

        public static int GetLayerCollisionMask(int layer)
        {
            int mask = 0;
            for (int other = 0; other < 32; other++)
            {
                if (!s_IgnoredLayers[layer, other])
                {
                    mask |= 1 << other;
                }
            }
            return mask;
        }

        public static void SetLayerCollisionMask(int layer, int layerMask)
        {
            for (int other = 0; other < 32; other++)
            {
                IgnoreLayerCollision(layer, other, (layerMask & (1 << other)) == 0);
            }
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            var key = new PairKey(collider1, collider2);
            if (ignore)
            {
                s_IgnoredPairs.Add(key);
            }
            else
            {
                s_IgnoredPairs.Remove(key);
            }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return s_IgnoredPairs.Contains(new PairKey(collider1, collider2));
        }

        // --- [ contacts of the last step ] ---

        public static bool IsTouching(Collider2D collider1, Collider2D collider2)
        {
            if (collider1 == null || collider2 == null)
            {
                return false;
            }
            Contact contact;
            return s_Contacts.TryGetValue(new PairKey(collider1, collider2), out contact) && IsInWorld(collider1) && IsInWorld(collider2);
        }

        public static bool IsTouchingLayers(Collider2D collider, int layerMask = AllLayers)
        {
            if (!IsInWorld(collider))
            {
                return false;
            }
            foreach (Contact contact in s_Contacts.Values)
            {
                Collider2D other = ReferenceEquals(contact.A, collider) ? contact.B : ReferenceEquals(contact.B, collider) ? contact.A : null;
                if (other != null && IsInWorld(other) && ((1 << other.gameObject.layer) & layerMask) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        // Whether any collider attached to the body touches the given collider (or, without one, any collider in
        // the mask).
        internal static bool IsBodyTouching(Rigidbody2D body, Collider2D target, int layerMask)
        {
            if (body == null || !body.simulated)
            {
                return false;
            }
            foreach (Contact contact in s_Contacts.Values)
            {
                for (int side = 0; side < 2; side++)
                {
                    Collider2D own = side == 0 ? contact.A : contact.B;
                    Collider2D other = side == 0 ? contact.B : contact.A;
                    if (!IsInWorld(own) || !IsInWorld(other) || !ReferenceEquals(own.attachedRigidbody, body))
                    {
                        continue;
                    }
                    if (target != null ? ReferenceEquals(other, target) : ((1 << other.gameObject.layer) & layerMask) != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // --- [ simulation ] ---

        public static void SyncTransforms()
        {
            // Shapes are read from the transforms at every query; there is nothing to push.
        }

        public static bool Simulate(float step)
        {
            if (step <= 0f)
            {
                return false;
            }

            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body != null && body.simulated && body.gameObject.activeInHierarchy)
                {
                    body.Step(step);
                }
            }

            var colliders = WorldColliders();
            var bodies = new Rigidbody2D[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                bodies[i] = colliders[i].Key.attachedRigidbody;
            }
            var current = new Dictionary<PairKey, Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Shape2D shapeI = colliders[i].Value;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Shape2D shapeJ = colliders[j].Value;
                    if (!Geometry2D.BoundsOverlap(shapeI.Min, shapeI.Max, shapeJ.Min, shapeJ.Max))
                    {
                        continue;
                    }
                    Collider2D a = colliders[i].Key;
                    Collider2D b = colliders[j].Key;
                    bool isTrigger;
                    if (!CanTouch(a, bodies[i], b, bodies[j], out isTrigger) || !Geometry2D.Overlap(shapeI, shapeJ))
                    {
                        continue;
                    }
                    var key = new PairKey(a, b);
                    bool aFirst = ReferenceEquals(key.A, a);
                    current[key] = new Contact
                    {
                        A = key.A,
                        B = key.B,
                        IsTrigger = isTrigger,
                        ShapeA = aFirst ? shapeI : shapeJ,
                        ShapeB = aFirst ? shapeJ : shapeI,
                    };
                }
            }

            Dictionary<PairKey, Contact> previous = s_Contacts;
            s_Contacts = current;

            foreach (var pair in current)
            {
                Contact before;
                bool existed = previous.TryGetValue(pair.Key, out before);
                if (existed && before.IsTrigger != pair.Value.IsTrigger)
                {
                    Notify(before, "Exit");
                    existed = false;
                }
                Notify(pair.Value, existed ? "Stay" : "Enter");
            }
            foreach (var pair in previous)
            {
                if (!current.ContainsKey(pair.Key))
                {
                    Notify(pair.Value, "Exit");
                }
            }
            return true;
        }

        private static RigidbodyType2D BodyType(Rigidbody2D body)
        {
            return body != null ? body.bodyType : RigidbodyType2D.Static;
        }

        private static bool CanTouch(Collider2D a, Rigidbody2D bodyA, Collider2D b, Rigidbody2D bodyB, out bool isTrigger)
        {
            isTrigger = a.isTrigger || b.isTrigger;
            if (bodyA != null && ReferenceEquals(bodyA, bodyB))
            {
                return false;
            }
            if (s_IgnoredLayers[a.gameObject.layer, b.gameObject.layer] || s_IgnoredPairs.Contains(new PairKey(a, b)))
            {
                return false;
            }
            RigidbodyType2D typeA = BodyType(bodyA);
            RigidbodyType2D typeB = BodyType(bodyB);
            if (typeA == RigidbodyType2D.Static && typeB == RigidbodyType2D.Static)
            {
                return false;
            }
            if (isTrigger)
            {
                return true;
            }
            if (typeA == RigidbodyType2D.Dynamic || typeB == RigidbodyType2D.Dynamic)
            {
                return true;
            }
            return (typeA == RigidbodyType2D.Kinematic && bodyA.useFullKinematicContacts)
                || (typeB == RigidbodyType2D.Kinematic && bodyB.useFullKinematicContacts);
        }

        private static void Notify(Contact contact, string phase)
        {
            if (contact.IsTrigger)
            {
                string message = "OnTrigger" + phase + "2D";
                Send(contact.A, message, contact.B);
                Send(contact.B, message, contact.A);
                return;
            }
            string collisionMessage = "OnCollision" + phase + "2D";
            Send(contact.A, collisionMessage, MakeCollision(contact, true));
            Send(contact.B, collisionMessage, MakeCollision(contact, false));
        }

        // To the collider's object, and to its body's object when the body sits elsewhere (as Unity does).
        private static void Send(Collider2D receiver, string message, object argument)
        {
            if (receiver == null)
            {
                return;
            }
            GameObject target = receiver.gameObject;
            Rigidbody2D body = receiver.attachedRigidbody;
            if (target != null)
            {
                target.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
            if (body != null && body.gameObject != null && body.gameObject != target)
            {
                body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static Collision2D MakeCollision(Contact contact, bool forA)
        {
            Collider2D own = forA ? contact.A : contact.B;
            Collider2D other = forA ? contact.B : contact.A;
            Shape2D ownShape = forA ? contact.ShapeA : contact.ShapeB;
            Shape2D otherShape = forA ? contact.ShapeB : contact.ShapeA;
            Vector2 ownVelocity = own != null && own.attachedRigidbody != null ? own.attachedRigidbody.velocity : Vector2.zero;
            Vector2 otherVelocity = other != null && other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector2.zero;

            Vector2 point;
            Vector2 normal;
            float separation;
            Geometry2D.Contact(ownShape, otherShape, out point, out normal, out separation);
            var contactPoint = new ContactPoint2D
            {
                m_Point = point,
                m_Normal = normal,
                m_Separation = separation,
                m_RelativeVelocity = otherVelocity - ownVelocity,
                m_Collider = other,
                m_OtherCollider = own,
            };
            return new Collision2D
            {
                m_Collider = other,
                m_OtherCollider = own,
                m_RelativeVelocity = otherVelocity - ownVelocity,
                m_Contacts = new[] { contactPoint },
            };
        }
    }
}
