// Stand-in for UnityEngine.Renderer (Unity engine): what a renderer holds (enabled, materials, sorting). Nothing
// is drawn. `material` gives this renderer its own copy of the shared material on first use, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private static readonly List<string> s_SortingLayers = new List<string> { "Default" };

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

        public bool isVisible
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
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

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set
            {
                m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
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

        public Material[] materials
        {
            get
            {
                OwnMaterials();
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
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

        // Layer ids are handed out in the order names are first seen ("Default" is 0).
        public int sortingLayerID
        {
            get
            {
                int index = s_SortingLayers.IndexOf(m_SortingLayerName);
                if (index < 0)
                {
                    s_SortingLayers.Add(m_SortingLayerName);
                    index = s_SortingLayers.Count - 1;
                }
                return index;
            }
            set { m_SortingLayerName = value >= 0 && value < s_SortingLayers.Count ? s_SortingLayers[value] : "Default"; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
