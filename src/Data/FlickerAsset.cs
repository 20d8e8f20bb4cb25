using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 렌더러 깜빡임 스크립터블 오브젝트.
    /// The hit colour a renderer flashes in, how strongly it is blended over the sprite, how
    /// often it switches on and off and for how long.
    /// </summary>
    [CreateAssetMenu(fileName = "Flicker", menuName = "ObmeRix/Scriptable/Flicker")]
    public class FlickerAsset : XScriptableObject
    {
        public Color FlickerColor = Color.white;

        [Range(0f, 1f)]
        public float FlickerBlend = 1f;

        /// <summary>
        /// Seconds between two switches of the hit colour.
        /// </summary>
        public float FlickerSpeed = 0.05f;

        /// <summary>
        /// Seconds the flicker lasts.
        /// </summary>
        public float FlickerDuration = 0.2f;
    }
}
