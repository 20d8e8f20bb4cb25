// Stand-in for UnityEngine.Transform (Unity engine): position, rotation and scale in a parent/child
// hierarchy. Local values are stored; world values are computed through the parent chain
// (world point = parent's scale, then rotation, then translation, applied up to the root), as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform()
        {
        }

        // RectTransform derives localPosition from its anchors; a plain Transform stores it.
        internal virtual Vector3 GetLocalPosition()
        {
            return m_LocalPosition;
        }

        internal virtual void SetLocalPosition(Vector3 value)
        {
            m_LocalPosition = value;
        }

        #region local values

        public Vector3 localPosition
        {
            get => GetLocalPosition();
            set => SetLocalPosition(value);
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = Quaternion.Normalize(value);
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        /// <summary>
        /// Read-only in this stub, unlike Unity, whose Transform.localEulerAngles also has a setter
        /// that sets localRotation from the given angles.
        /// </summary>
        public Vector3 localEulerAngles => m_LocalRotation.eulerAngles;

        #endregion

        #region world values

        public Vector3 position
        {
            get => m_Parent is null ? GetLocalPosition() : m_Parent.TransformPoint(GetLocalPosition());
            set => SetLocalPosition(m_Parent is null ? value : m_Parent.InverseTransformPoint(value));
        }

        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set
            {
                Quaternion q = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
                m_LocalRotation = Quaternion.Normalize(q);
            }
        }

        // Approximate world scale (ignores skew from rotated, non-uniformly scaled parents), as Unity's.
        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        /// <summary>
        /// up and forward are read-only in this stub, unlike Unity, where setting up or forward
        /// rotates the transform so that axis points along the given vector.
        /// </summary>
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        #endregion

        #region point and direction conversion

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = GetLocalPosition() + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
            return m_Parent is null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = m_Parent is null ? position : m_Parent.InverseTransformPoint(position);
            p = Quaternion.Inverse(m_LocalRotation) * (p - GetLocalPosition());
            return new Vector3(SafeDivide(p.x, m_LocalScale.x), SafeDivide(p.y, m_LocalScale.y), SafeDivide(p.z, m_LocalScale.z));
        }

        private static float SafeDivide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }

        #endregion

        #region movement

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World)
            {
                position += translation;
            }
            else
            {
                position += rotation * translation;
            }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
        }

        #endregion

        #region hierarchy

        public Transform parent => m_Parent;

        public int childCount => m_Children.Count;

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            World.SetParent(this, p, worldPositionStays);
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public Transform Find(string n)
        {
            if (n == null)
            {
                throw new ArgumentNullException("name");
            }
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.name == part && child.IsAlive)
                    {
                        next = child;
                        break;
                    }
                }
                if (next is null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public bool IsChildOf(Transform parent)
        {
            if (parent is null)
            {
                return false;
            }
            for (Transform t = this; !(t is null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, parent))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = World.SiblingList(this);
            siblings.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > siblings.Count)
            {
                index = siblings.Count;
            }
            siblings.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        #endregion
    }
}
