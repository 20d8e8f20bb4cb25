// Stand-in for UnityEngine.UI.Scrollbar (Unity UI package): a 0..1 value and a handle size. There is no
// handle rect to move, and dragging is not modelled.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [SerializeField]
        private float m_Value;

        [SerializeField]
        private float m_Size = 0.2f;

        /// <summary>
        /// 0..1.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// The handle's share of the bar, 0..1.
        /// </summary>
        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }
}
