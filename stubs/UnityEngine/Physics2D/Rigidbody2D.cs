// Stand-in for UnityEngine.Rigidbody2D (Unity engine): the body pose is the transform. Physics2D.Simulate moves
// Dynamic and Kinematic bodies by their velocity (forces added to a Dynamic body change its velocity first; no
// gravity, no collision response) or to the target of MovePosition/MoveRotation.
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
        private float m_Drag;
        [SerializeField]
        private float m_AngularDrag = 0.05f;
        [SerializeField]
        private RigidbodyConstraints2D m_Constraints;
        [SerializeField]
        private bool m_UseFullKinematicContacts;

        [NonSerialized]
        private Vector2 m_Velocity;
        [NonSerialized]
        private float m_AngularVelocity;
        [NonSerialized]
        private Vector2 m_Force;
        [NonSerialized]
        private float m_Torque;
        [NonSerialized]
        private bool m_HasTargetPosition;
        [NonSerialized]
        private Vector2 m_TargetPosition;
        [NonSerialized]
        private bool m_HasTargetRotation;
        [NonSerialized]
        private float m_TargetRotation;
        [NonSerialized]
        private bool m_Awake = true;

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
                    m_AngularVelocity = 0f;
                }
            }
        }

        public bool isKinematic
        {
            get { return m_BodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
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
                    m_Awake = true;
                }
            }
        }

        // Degrees per second.
        public float angularVelocity
        {
            get { return m_AngularVelocity; }
            set
            {
                if (m_BodyType != RigidbodyType2D.Static)
                {
                    m_AngularVelocity = value;
                }
            }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Math.Max(0.0001f, value); }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public float drag
        {
            get { return m_Drag; }
            set { m_Drag = value; }
        }

        public float angularDrag
        {
            get { return m_AngularDrag; }
            set { m_AngularDrag = value; }
        }

        public RigidbodyConstraints2D constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public bool freezeRotation
        {
            get { return (m_Constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set
            {
                m_Constraints = value ? m_Constraints | RigidbodyConstraints2D.FreezeRotation : m_Constraints & ~RigidbodyConstraints2D.FreezeRotation;
            }
        }

        public bool useFullKinematicContacts
        {
            get { return m_UseFullKinematicContacts; }
            set { m_UseFullKinematicContacts = value; }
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

        // Degrees around z.
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set
            {
                Vector3 euler = transform.eulerAngles;
                transform.rotation = Quaternion.Euler(euler.x, euler.y, value);
            }
        }

        public Vector2 worldCenterOfMass
        {
            get { return position; }
        }

        public void MovePosition(Vector2 position)
        {
            m_HasTargetPosition = true;
            m_TargetPosition = position;
        }

        public void MoveRotation(float angle)
        {
            m_HasTargetRotation = true;
            m_TargetRotation = angle;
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
            m_Awake = true;
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            Vector3 world = transform.TransformDirection(new Vector3(relativeForce.x, relativeForce.y, 0f));
            AddForce(new Vector2(world.x, world.y), mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                m_AngularVelocity += torque / m_Mass;
            }
            else
            {
                m_Torque += torque;
            }
        }

        public bool IsAwake()
        {
            return m_Awake;
        }

        public bool IsSleeping()
        {
            return !m_Awake;
        }

        public void WakeUp()
        {
            m_Awake = true;
        }

        public void Sleep()
        {
            m_Awake = false;
        }

        public bool IsTouching(Collider2D collider)
        {
            return Physics2D.IsBodyTouching(this, collider, Physics2D.AllLayers);
        }

        public bool IsTouchingLayers(int layerMask = Physics2D.AllLayers)
        {
            return Physics2D.IsBodyTouching(this, null, layerMask);
        }

        // --- [ stand-in step ] ---

        internal void Step(float step)
        {
            if (m_BodyType == RigidbodyType2D.Static)
            {
                m_HasTargetPosition = false;
                m_HasTargetRotation = false;
                m_Force = Vector2.zero;
                m_Torque = 0f;
                return;
            }
            if (m_BodyType == RigidbodyType2D.Dynamic)
            {
                m_Velocity += m_Force * (step / m_Mass);
                m_AngularVelocity += m_Torque * (step / m_Mass);
            }
            m_Force = Vector2.zero;
            m_Torque = 0f;

            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                m_Velocity.x = 0f;
            }
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                m_Velocity.y = 0f;
            }
            if ((m_Constraints & RigidbodyConstraints2D.FreezeRotation) != 0)
            {
                m_AngularVelocity = 0f;
            }

            if (m_HasTargetPosition)
            {
                position = m_TargetPosition;
                m_HasTargetPosition = false;
            }
            else if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                position = position + m_Velocity * step;
            }

            if (m_HasTargetRotation)
            {
                rotation = m_TargetRotation;
                m_HasTargetRotation = false;
            }
            else if (m_AngularVelocity != 0f)
            {
                rotation = rotation + m_AngularVelocity * step;
            }
        }
    }
}
