// Stand-in for UnityEngine.Collision2D (Unity engine): what OnCollisionEnter2D/Stay2D/Exit2D receive. collider is
// the other object's collider, otherCollider the receiver's own.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collider2D m_Collider;
        internal Collider2D m_OtherCollider;
        internal Vector2 m_RelativeVelocity;
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];

        public Collider2D collider { get { return m_Collider; } }
        public Collider2D otherCollider { get { return m_OtherCollider; } }
        public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public Rigidbody2D otherRigidbody { get { return m_OtherCollider != null ? m_OtherCollider.attachedRigidbody : null; } }
        public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
        public bool enabled { get { return true; } }
        public int contactCount { get { return m_Contacts.Length; } }
        public ContactPoint2D[] contacts { get { return (ContactPoint2D[])m_Contacts.Clone(); } }

        public Transform transform
        {
            get
            {
                Rigidbody2D body = rigidbody;
                if (body != null)
                {
                    return body.transform;
                }
                return m_Collider != null ? m_Collider.transform : null;
            }
        }

        public GameObject gameObject
        {
            get
            {
                Rigidbody2D body = rigidbody;
                if (body != null)
                {
                    return body.gameObject;
                }
                return m_Collider != null ? m_Collider.gameObject : null;
            }
        }

        public ContactPoint2D GetContact(int index)
        {
            return m_Contacts[index];
        }

        public int GetContacts(ContactPoint2D[] contacts)
        {
            int count = System.Math.Min(contacts.Length, m_Contacts.Length);
            System.Array.Copy(m_Contacts, contacts, count);
            return count;
        }
    }
}
