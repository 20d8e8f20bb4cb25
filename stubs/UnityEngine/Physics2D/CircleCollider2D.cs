// Stand-in for UnityEngine.CircleCollider2D (Unity engine): a circle of radius around offset; the world radius is
// scaled by the larger absolute axis of the lossy scale, as in Unity.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        [SerializeField]
        private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
        }

        internal override Shape2D GetWorldShape()
        {
            return Shape2D.Circle(ToWorld(offset), m_Radius * RadiusScale);
        }
    }
}
