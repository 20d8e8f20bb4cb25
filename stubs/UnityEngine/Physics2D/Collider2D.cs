// Stand-in for UnityEngine.Collider2D (Unity engine): base of the 2D colliders. Each subclass gives its world
// shape (Shape2D) from its transform; Physics2D queries and its step test those shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField]
        private Vector2 m_Offset;
        [SerializeField]
        private bool m_IsTrigger;

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        // The Rigidbody2D on this object or the nearest parent that has one.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // World bounds; empty while the collider is disabled or its object inactive, as in Unity.
        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                Shape2D shape = GetWorldShape();
                if (shape == null)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                var center = new Vector3((shape.Min.x + shape.Max.x) * 0.5f, (shape.Min.y + shape.Max.y) * 0.5f, transform.position.z);
                var size = new Vector3(shape.Max.x - shape.Min.x, shape.Max.y - shape.Min.y, 0f);
                return new Bounds(center, size);
            }
        }

        #region stand-in shape

        internal virtual Shape2D GetWorldShape()
        {
            return null;
        }

        internal Vector2 ToWorld(Vector2 local)
        {
            Vector3 world = transform.TransformPoint(new Vector3(local.x, local.y, 0f));
            return new Vector2(world.x, world.y);
        }

        // Uniform factor for radii: the larger absolute axis of the lossy scale.
        internal float RadiusScale
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }

        // World shape of a list of local-space paths (offset applied).
        internal Shape2D PathsShape(Shape2DKind kind, IEnumerable<Vector2[]> localPaths)
        {
            var paths = new List<Vector2[]>();
            foreach (Vector2[] local in localPaths)
            {
                var world = new Vector2[local.Length];
                for (int i = 0; i < local.Length; i++)
                {
                    world[i] = ToWorld(local[i] + offset);
                }
                paths.Add(world);
            }
            return Shape2D.FromPaths(kind, paths, 0f);
        }

        #endregion
    }
}
