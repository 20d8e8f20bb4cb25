// Stand-in for UnityEngine.UI.Graphic (Unity UI package): the base of every drawable UI element
// (color, material, raycast target). Nothing is drawn; Raycast applies the CanvasGroup / Mask
// filters of the object and its parents.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultUI;

        [SerializeField]
        protected Material m_Material;

        [SerializeField]
        private Color m_Color = Color.white;

        [SerializeField]
        private bool m_RaycastTarget = true;

        private RectTransform m_RectTransform;

        /// <summary>
        /// The shared material of graphics that have none of their own.
        /// </summary>
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                {
                    s_DefaultUI = new Material(Shader.Find("UI/Default"));
                    s_DefaultUI.name = "Default UI Material";
                }

                return s_DefaultUI;
            }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        /// <summary>
        /// The assigned material, or the default UI material when none is assigned.
        /// </summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        public RectTransform rectTransform
        {
            get
            {
                if (m_RectTransform == null)
                {
                    m_RectTransform = GetComponent<RectTransform>();
                }

                return m_RectTransform;
            }
        }

        /// <summary>
        /// The nearest enabled Canvas on this object or above it.
        /// </summary>
        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Canvas found = t.GetComponent<Canvas>();
                    if (found != null && found.isActiveAndEnabled)
                    {
                        return found;
                    }
                }

                return null;
            }
        }

        #region Dirty flags: only the layout one has an effect here

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
        }

        public virtual void SetLayoutDirty()
        {
            if (!IsActive())
            {
                return;
            }

            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        public virtual void SetVerticesDirty()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            if (rectTransform != null)
            {
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            }

            base.OnDisable();
        }

        #endregion

        #region Raycast

        /// <summary>
        /// Whether a raycast at the screen point may hit this graphic: every ICanvasRaycastFilter
        /// (enabled CanvasGroup, Mask) on this object and its parents must accept it. A Canvas with
        /// overrideSorting stops the walk.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }

            Transform t = transform;
            bool continueTraversal = true;
            while (t != null)
            {
                Component[] components = t.GetComponents<Component>();
                for (int i = 0; i < components.Length; i++)
                {
                    var parentCanvas = components[i] as Canvas;
                    if (parentCanvas != null && parentCanvas.overrideSorting)
                    {
                        continueTraversal = false;
                    }

                    var filter = components[i] as ICanvasRaycastFilter;
                    var group = components[i] as CanvasGroup;
                    if (filter == null || (group != null && !group.enabled))
                    {
                        continue;
                    }

                    if (!filter.IsRaycastLocationValid(sp, eventCamera))
                    {
                        return false;
                    }
                }

                t = continueTraversal ? t.parent : null;
            }

            return true;
        }

        #endregion
    }
}
