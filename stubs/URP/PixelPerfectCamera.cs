// Stand-in for UnityEngine.Experimental.Rendering.Universal.PixelPerfectCamera (Unity URP 2D): the pixel-perfect
// settings of a camera (the assets' pixels per unit). The camera itself is not resized.
namespace UnityEngine.Experimental.Rendering.Universal
{
    public class PixelPerfectCamera : MonoBehaviour
    {
        [SerializeField]
        private int m_AssetsPPU = 100;

        public int assetsPPU
        {
            get { return m_AssetsPPU; }
        }
    }
}
