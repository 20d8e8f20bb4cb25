// Stand-in for UnityEngine.Canvas (Unity engine, UI module): the root of a UI tree; holds its render
// mode, camera and sort keys. Graphics find their canvas as the nearest enabled Canvas above them.
// Nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private Camera m_WorldCamera;
        private int m_SortingOrder;
        private bool m_OverrideSorting;
        private float m_ReferencePixelsPerUnit = 100f;

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; }
        }

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public bool overrideSorting
        {
            get { return m_OverrideSorting; }
            set { m_OverrideSorting = value; }
        }

        public float referencePixelsPerUnit
        {
            get { return m_ReferencePixelsPerUnit; }
            set { m_ReferencePixelsPerUnit = value; }
        }
    }
}
