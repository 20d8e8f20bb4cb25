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
        private string m_SortingLayerName = "Default";
        private int m_SortingLayerID;
        private float m_PlaneDistance = 100f;
        private float m_ScaleFactor = 1f;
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

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value; }
        }

        public int sortingLayerID
        {
            get { return m_SortingLayerID; }
            set { m_SortingLayerID = value; }
        }

        public float planeDistance
        {
            get { return m_PlaneDistance; }
            set { m_PlaneDistance = value; }
        }

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = value > 0f ? value : m_ScaleFactor; }
        }

        public float referencePixelsPerUnit
        {
            get { return m_ReferencePixelsPerUnit; }
            set { m_ReferencePixelsPerUnit = value; }
        }

        /// <summary>
        /// True when no Canvas sits above this one.
        /// </summary>
        public bool isRootCanvas
        {
            get { return FindParentCanvas(transform.parent) == null; }
        }

        /// <summary>
        /// The topmost Canvas of this tree (this one when it is the root).
        /// </summary>
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                Canvas parent = FindParentCanvas(transform.parent);
                while (parent != null)
                {
                    root = parent;
                    parent = FindParentCanvas(parent.transform.parent);
                }

                return root;
            }
        }

        private static Canvas FindParentCanvas(Transform from)
        {
            for (Transform t = from; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null)
                {
                    return canvas;
                }
            }

            return null;
        }
    }
}
