// Stand-in for UnityEngine.UI.Image (Unity UI package): a sprite graphic with its fill settings.
// SetNativeSize sizes the rect to the sprite; as a layout element its preferred size is the
// sprite's size in canvas units.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        public enum OriginHorizontal
        {
            Left,
            Right
        }

        public enum OriginVertical
        {
            Bottom,
            Top
        }

        public enum Origin90
        {
            BottomLeft,
            TopLeft,
            TopRight,
            BottomRight
        }

        public enum Origin180
        {
            Bottom,
            Left,
            Top,
            Right
        }

        public enum Origin360
        {
            Bottom,
            Right,
            Top,
            Left
        }

        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private Type m_Type = Type.Simple;

        [SerializeField]
        private bool m_PreserveAspect;

        [SerializeField]
        private FillMethod m_FillMethod = FillMethod.Radial360;

        [SerializeField]
        private float m_FillAmount = 1f;

        [SerializeField]
        private bool m_FillClockwise = true;

        [SerializeField]
        private int m_FillOrigin;

        [SerializeField]
        private float m_PixelsPerUnitMultiplier = 1f;

        private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value)
                {
                    return;
                }

                m_Sprite = value;
                SetAllDirty();
            }
        }

        /// <summary>
        /// Shown in place of sprite while set; reads back the sprite in use.
        /// </summary>
        public Sprite overrideSprite
        {
            get { return activeSprite; }
            set
            {
                if (m_OverrideSprite == value)
                {
                    return;
                }

                m_OverrideSprite = value;
                SetAllDirty();
            }
        }

        private Sprite activeSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
        }

        public Type type
        {
            get { return m_Type; }
            set
            {
                if (m_Type == value)
                {
                    return;
                }

                m_Type = value;
                SetVerticesDirty();
            }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }

        /// <summary>
        /// Changing the method resets fillOrigin, as each method has its own origins.
        /// </summary>
        public FillMethod fillMethod
        {
            get { return m_FillMethod; }
            set
            {
                if (m_FillMethod == value)
                {
                    return;
                }

                m_FillMethod = value;
                m_FillOrigin = 0;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (m_FillAmount == clamped)
                {
                    return;
                }

                m_FillAmount = clamped;
                SetVerticesDirty();
            }
        }

        public bool fillClockwise
        {
            get { return m_FillClockwise; }
            set { m_FillClockwise = value; }
        }

        public int fillOrigin
        {
            get { return m_FillOrigin; }
            set { m_FillOrigin = value; }
        }

        public float pixelsPerUnitMultiplier
        {
            get { return m_PixelsPerUnitMultiplier; }
            set { m_PixelsPerUnitMultiplier = Mathf.Max(0.01f, value); }
        }

        /// <summary>
        /// Sprite pixels per canvas unit: the sprite's pixelsPerUnit over the canvas's reference.
        /// </summary>
        public float pixelsPerUnit
        {
            get
            {
                float spritePixelsPerUnit = 100f;
                Sprite s = activeSprite;
                if (s != null)
                {
                    spritePixelsPerUnit = s.pixelsPerUnit;
                }

                float referencePixelsPerUnit = 100f;
                Canvas c = canvas;
                if (c != null)
                {
                    referencePixelsPerUnit = c.referencePixelsPerUnit;
                }

                return spritePixelsPerUnit / referencePixelsPerUnit;
            }
        }

        /// <summary>
        /// Sizes the rect to the sprite (pixel size over pixelsPerUnit). The anchors collapse onto
        /// anchorMin so sizeDelta is the size.
        /// </summary>
        public override void SetNativeSize()
        {
            Sprite s = activeSprite;
            if (s == null)
            {
                return;
            }

            float w = s.rect.width / pixelsPerUnit;
            float h = s.rect.height / pixelsPerUnit;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(w, h);
            SetAllDirty();
        }

        // --- [ ILayoutElement ] ---

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        public virtual float minWidth
        {
            get { return 0f; }
        }

        public virtual float preferredWidth
        {
            get
            {
                Sprite s = activeSprite;
                if (s == null)
                {
                    return 0f;
                }

                // Sliced and tiled images prefer their border size; the stand-in's sprites have
                // no border.
                if (m_Type == Type.Sliced || m_Type == Type.Tiled)
                {
                    return 0f;
                }

                return s.rect.width / pixelsPerUnit;
            }
        }

        public virtual float flexibleWidth
        {
            get { return -1f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
        }

        public virtual float preferredHeight
        {
            get
            {
                Sprite s = activeSprite;
                if (s == null)
                {
                    return 0f;
                }

                // Sliced and tiled images prefer their border size; the stand-in's sprites have
                // no border.
                if (m_Type == Type.Sliced || m_Type == Type.Tiled)
                {
                    return 0f;
                }

                return s.rect.height / pixelsPerUnit;
            }
        }

        public virtual float flexibleHeight
        {
            get { return -1f; }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }
    }
}
