// Stand-in for UnityEngine.CanvasRenderer (Unity engine, UI module): the per-graphic render color
// that Graphic.CrossFadeColor animates (multiplied with Graphic.color when drawn).
// Nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;

        public Color GetColor()
        {
            return m_Color;
        }

        public void SetColor(Color color)
        {
            m_Color = color;
        }
    }
}
