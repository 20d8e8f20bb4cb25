// Stand-in for UnityEngine.Collision2D (Unity engine): what OnCollisionEnter2D/Stay2D/Exit2D receive: the other
// object's body and object.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collider2D m_Collider;

        public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }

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
    }
}
