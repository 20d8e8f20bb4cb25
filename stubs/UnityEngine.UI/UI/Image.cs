// Stand-in for UnityEngine.UI.Image (Unity UI package): a sprite graphic with its fill settings.
// SetNativeSize sizes the rect to the sprite; as a layout element its preferred size is the
// sprite's size in canvas units.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private bool m_PreserveAspect;

        [SerializeField]
        private float m_FillAmount = 1f;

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

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// Sprite pixels per canvas unit: the sprite's pixelsPerUnit over the canvas's reference.
        /// </summary>
        public float pixelsPerUnit
        {
            get
            {
                float spritePixelsPerUnit = 100f;
                Sprite s = m_Sprite;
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
        public void SetNativeSize()
        {
            Sprite s = m_Sprite;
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

        #region ILayoutElement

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
            get { return PreferredSpriteSize(true); }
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
            get { return PreferredSpriteSize(false); }
        }

        /// <summary>
        /// The sprite's size in units.
        /// </summary>
        private float PreferredSpriteSize(bool width)
        {
            Sprite s = m_Sprite;
            if (s == null)
            {
                return 0f;
            }

            return (width ? s.rect.width : s.rect.height) / pixelsPerUnit;
        }

        public virtual float flexibleHeight
        {
            get { return -1f; }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }

        #endregion
    }
}
