// Stand-in for UnityEngine.Physics2D (Unity engine): Raycast and OverlapBox over the live colliders, and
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
    /// <summary>
    /// Each Simulate call moves the simulated bodies, rebuilds the table of touching pairs and
    /// swaps it into s_Contacts. It then sends Enter or Stay for each new pair, Exit for each pair
    /// that is gone, and Exit then Enter when a pair switches between trigger and solid.
    /// IsBodyTouching reads that stored table, so it answers from the last step rather than from
    /// current positions. Raycast and OverlapBox instead scan the live colliders on every call.
    /// </summary>
    public class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static Dictionary<PairKey, Contact> s_Contacts = new Dictionary<PairKey, Contact>();

        #region stand-in pair bookkeeping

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

        // Queries hit triggers and colliders they start in (Unity's default settings).
        private static List<KeyValuePair<Collider2D, Shape2D>> QueryColliders(int layerMask)
        {
            List<KeyValuePair<Collider2D, Shape2D>> list = WorldColliders();
            list.RemoveAll(entry => ((1 << entry.Key.gameObject.layer) & layerMask) == 0);
            return list;
        }

        #endregion

        #region casts

        private static List<RaycastHit2D> CastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            if (float.IsNaN(distance) || distance < 0f)
            {
                distance = 0f;
            }
            Vector2 dir = Geometry2D.Normalize(direction);
            bool hasDirection = Geometry2D.Dot(dir, dir) > 0.5f;
            foreach (var entry in QueryColliders(layerMask))
            {
                Collider2D collider = entry.Key;
                Shape2D shape = entry.Value;
                if (Geometry2D.ContainsPoint(shape, origin))
                {
                    Vector2 normal = hasDirection ? new Vector2(-dir.x, -dir.y) : new Vector2(0f, 0f);
                    hits.Add(new RaycastHit2D(collider, origin, normal, 0f));
                    continue;
                }
                if (!hasDirection)
                {
                    continue;
                }
                float hitDistance;
                Vector2 hitNormal;
                if (Geometry2D.Cast(shape, origin, dir, distance, out hitDistance, out hitNormal))
                {
                    hits.Add(new RaycastHit2D(collider, origin + dir * hitDistance, hitNormal, hitDistance));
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

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return First(CastAll(origin, direction, distance, layerMask));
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

        #endregion

        #region overlaps

        private static List<Collider2D> OverlapAll(Func<Shape2D, bool> test, int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (var entry in QueryColliders(layerMask))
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

        /// <summary>
        /// A rotated box is tested as its axis-aligned bounds, so a 2 by 2 box at 45 degrees checks
        /// half-extents of about 1.414 on each axis. That can report colliders near the box's
        /// corners that the rotated box itself misses, whereas Unity tests the rotated box exactly.
        /// </summary>
        private static Func<Shape2D, bool> BoxTest(Vector2 point, Vector2 size, float angle)
        {
            Vector2 half = BoxHalfExtents(size, angle);
            return shape => Geometry2D.OverlapBox(shape, point - half, point + half);
        }

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            return FirstOrNull(OverlapAll(BoxTest(point, size, angle), layerMask));
        }

        #endregion

        #region contacts of the last step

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

        #endregion

        #region simulation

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
                    current[key] = new Contact
                    {
                        A = key.A,
                        B = key.B,
                        IsTrigger = isTrigger,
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

        /// <summary>
        /// Layers are never checked here, so every pair can touch regardless of the layer collision
        /// matrix or Physics2D.IgnoreCollision, both of which Unity applies before it reports any
        /// contact.
        /// </summary>
        private static bool CanTouch(Collider2D a, Rigidbody2D bodyA, Collider2D b, Rigidbody2D bodyB, out bool isTrigger)
        {
            isTrigger = a.isTrigger || b.isTrigger;
            if (bodyA != null && ReferenceEquals(bodyA, bodyB))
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

        /// <summary>
        /// Only the other collider is filled in; Unity's Collision2D also carries contact points
        /// and relative velocity, which are not set here.
        /// </summary>
        private static Collision2D MakeCollision(Contact contact, bool forA)
        {
            Collider2D other = forA ? contact.B : contact.A;
            return new Collision2D
            {
                m_Collider = other,
            };
        }

        #endregion
    }
}
