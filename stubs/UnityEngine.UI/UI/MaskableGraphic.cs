// Stand-in for UnityEngine.UI.MaskableGraphic (Unity UI package): a Graphic that a parent Mask may
// clip (the flag only; nothing is drawn).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField]
        private bool m_Maskable = true;

        public bool maskable
        {
            get { return m_Maskable; }
            set { m_Maskable = value; }
        }
    }
}
