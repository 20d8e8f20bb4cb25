// Stand-in for UnityEngine.EventSystems.RaycastResult (Unity UI package): one hit of a raycaster
// (the hit object).
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
            set { m_GameObject = value; }
        }
    }
}
