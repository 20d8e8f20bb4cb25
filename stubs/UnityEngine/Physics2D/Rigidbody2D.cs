// Stand-in for UnityEngine.Rigidbody2D (Unity engine): the body pose is the transform. Physics2D.Simulate moves
// Dynamic and Kinematic bodies by their velocity (forces added to a Dynamic body change its velocity first; no
// gravity, no collision response).
using System;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [SerializeField]
        private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        [SerializeField]
        private bool m_Simulated = true;
        [SerializeField]
        private float m_Mass = 1f;
        [SerializeField]
        private float m_GravityScale = 1f;
        [SerializeField]
        private bool m_UseFullKinematicContacts;

        [NonSerialized]
        private Vector2 m_Velocity;
        [NonSerialized]
        private Vector2 m_Force;

        public RigidbodyType2D bodyType
        {
            get { return m_BodyType; }
            set
            {
                m_BodyType = value;
                if (value == RigidbodyType2D.Static)
                {
                    // A static body does not move.
                    m_Velocity = Vector2.zero;
                }
            }
        }

        // A body that is not simulated takes its colliders out of the physics world.
        public bool simulated
        {
            get { return m_Simulated; }
            set { m_Simulated = value; }
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set
            {
                if (m_BodyType != RigidbodyType2D.Static)
                {
                    m_Velocity = value;
                }
            }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        /// <summary>
        /// Read-only here; Unity's useFullKinematicContacts can also be set.
        /// </summary>
        public bool useFullKinematicContacts
        {
            get { return m_UseFullKinematicContacts; }
        }

        public Vector2 position
        {
            get
            {
                Vector3 p = transform.position;
                return new Vector2(p.x, p.y);
            }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                m_Velocity += force * (1f / m_Mass);
            }
            else
            {
                m_Force += force;
            }
        }

        /// <summary>
        /// Unity's IsTouchingLayers defaults layerMask to all layers; here the mask must be passed.
        /// </summary>
        public bool IsTouchingLayers(int layerMask)
        {
            return Physics2D.IsBodyTouching(this, null, layerMask);
        }

        #region stand-in step

        internal void Step(float step)
        {
            if (m_BodyType == RigidbodyType2D.Static)
            {
                m_Force = Vector2.zero;
                return;
            }
            if (m_BodyType == RigidbodyType2D.Dynamic)
            {
                m_Velocity += m_Force * (step / m_Mass);
            }
            m_Force = Vector2.zero;

            if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                position = position + m_Velocity * step;
            }
        }

        #endregion
    }
}
