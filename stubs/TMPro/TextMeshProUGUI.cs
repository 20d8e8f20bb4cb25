// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro): the UI text component; as a layout element it
// reports TMP_Text's preferred size (min 0, not flexible).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public class TextMeshProUGUI : TMP_Text, ILayoutElement
    {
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

        public virtual float flexibleWidth
        {
            get { return -1f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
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
