// Stand-in for UnityEngine.UI.Graphic (Unity UI package): the base of every drawable UI element
// (color, material, raycast target). Nothing is drawn; CrossFadeColor animates the
// CanvasRenderer color over frames with a coroutine (at once when the duration is 0 or the object
// is inactive), and Raycast applies the CanvasGroup / Mask filters of the object and its parents.
using System.Collections;
using System.Collections.Generic;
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
        private CanvasRenderer m_CanvasRenderer;
        private Coroutine m_ColorTween;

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
            set
            {
                if (m_Color.Equals(value))
                {
                    return;
                }

                m_Color = value;
                SetVerticesDirty();
            }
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
            set
            {
                if (m_Material == value)
                {
                    return;
                }

                m_Material = value;
                SetMaterialDirty();
            }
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

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                    if (m_CanvasRenderer == null)
                    {
                        m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                    }
                }

                return m_CanvasRenderer;
            }
        }

        #region Dirty flags: only the layout one has an effect here

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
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

        public virtual void SetMaterialDirty()
        {
        }

        /// <summary>
        /// A plain Graphic has no native size; Image and RawImage override this.
        /// </summary>
        public virtual void SetNativeSize()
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
        /// (CanvasGroup, Mask) on this object and its parents must accept it. A CanvasGroup with
        /// ignoreParentGroups stops the groups above it from being asked; a Canvas with
        /// overrideSorting stops the walk.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }

            Transform t = transform;
            bool ignoreParentGroups = false;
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
                    if (filter == null)
                    {
                        continue;
                    }

                    bool raycastValid = true;
                    var group = components[i] as CanvasGroup;
                    if (group != null)
                    {
                        if (!group.enabled)
                        {
                            continue;
                        }

                        if (!ignoreParentGroups && group.ignoreParentGroups)
                        {
                            ignoreParentGroups = true;
                            raycastValid = filter.IsRaycastLocationValid(sp, eventCamera);
                        }
                        else if (!ignoreParentGroups)
                        {
                            raycastValid = filter.IsRaycastLocationValid(sp, eventCamera);
                        }
                    }
                    else
                    {
                        raycastValid = filter.IsRaycastLocationValid(sp, eventCamera);
                    }

                    if (!raycastValid)
                    {
                        return false;
                    }
                }

                t = continueTraversal ? t.parent : null;
            }

            return true;
        }

        #endregion

        #region Cross fades

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        }

        /// <summary>
        /// Fades the CanvasRenderer color (not Graphic.color) to targetColor: RGB, alpha or both.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (canvasRenderer == null || (!useRGB && !useAlpha))
            {
                return;
            }

            Color currentColor = canvasRenderer.GetColor();
            if (m_ColorTween != null)
            {
                StopCoroutine(m_ColorTween);
                m_ColorTween = null;
            }

            if (currentColor.Equals(targetColor))
            {
                return;
            }

            if (duration <= 0f || !gameObject.activeInHierarchy)
            {
                canvasRenderer.SetColor(BlendColor(currentColor, targetColor, 1f, useRGB, useAlpha));
                return;
            }

            m_ColorTween = StartCoroutine(ColorTween(currentColor, targetColor, duration, ignoreTimeScale, useRGB, useAlpha));
        }

        private IEnumerator ColorTween(Color startColor, Color targetColor, float duration, bool ignoreTimeScale, bool useRGB, bool useAlpha)
        {
            float elapsedTime = 0f;
            while (elapsedTime < duration)
            {
                elapsedTime += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                float percentage = Mathf.Clamp01(elapsedTime / duration);
                canvasRenderer.SetColor(BlendColor(startColor, targetColor, percentage, useRGB, useAlpha));
                yield return null;
            }

            canvasRenderer.SetColor(BlendColor(startColor, targetColor, 1f, useRGB, useAlpha));
            m_ColorTween = null;
        }

        private static Color BlendColor(Color startColor, Color targetColor, float percentage, bool useRGB, bool useAlpha)
        {
            Color lerped = Color.Lerp(startColor, targetColor, percentage);
            if (!useRGB)
            {
                return new Color(startColor.r, startColor.g, startColor.b, lerped.a);
            }

            if (!useAlpha)
            {
                return new Color(lerped.r, lerped.g, lerped.b, startColor.a);
            }

            return lerped;
        }

        #endregion
    }
}
