// Stand-in for UnityEngine.CanvasRenderer (Unity engine, UI module): the per-graphic render color
// that Graphic.CrossFadeColor / CrossFadeAlpha animate (multiplied with Graphic.color when drawn).
// Nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;

        public bool cull { get; set; }

        public Color GetColor()
        {
            return m_Color;
        }

        public void SetColor(Color color)
        {
            m_Color = color;
        }

        public float GetAlpha()
        {
            return m_Color.a;
        }

        public void SetAlpha(float alpha)
        {
            m_Color = new Color(m_Color.r, m_Color.g, m_Color.b, alpha);
        }
    }
}
