// Stand-in for UnityEngine.Renderer (Unity engine): what a renderer holds (enabled, materials, sorting). Nothing
// is drawn. `material` gives this renderer its own copy of the shared material on first use, as in Unity.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private Material[] m_Materials = new Material[0];
        [SerializeField]
        private string m_SortingLayerName = "Default";
        [SerializeField]
        private int m_SortingOrder;

        [NonSerialized]
        private bool m_OwnsMaterial;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
                m_OwnsMaterial = false;
            }
        }

        public Material material
        {
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null)
                {
                    return null;
                }
                OwnMaterials();
                return m_Materials[0];
            }
            set
            {
                sharedMaterial = value;
            }
        }

        // Replaces the shared materials with this renderer's own copies, once.
        private void OwnMaterials()
        {
            if (m_OwnsMaterial)
            {
                return;
            }
            for (int i = 0; i < m_Materials.Length; i++)
            {
                Material shared = m_Materials[i];
                if (shared != null)
                {
                    var copy = new Material(shared);
                    copy.name = shared.name + " (Instance)";
                    m_Materials[i] = copy;
                }
            }
            m_OwnsMaterial = true;
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = string.IsNullOrEmpty(value) ? "Default" : value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
