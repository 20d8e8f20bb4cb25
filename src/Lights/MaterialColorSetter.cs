/*
 * For a given time, evaluates the gradient and assigns that colour to the named colour property of
 * each listed material.
 */
using UnityEngine;

namespace ObmeRix.Lights
{
    public class MaterialColorSetter : MonoBehaviour, ColorSetterInterface
    {
        /// <summary>
        /// The HDR gradient allows colours brighter than the 0–1 range.
        /// </summary>
        [UnityEngine.GradientUsage(true)]
        [SerializeField]
        Gradient gradient;
        [SerializeField]
        string colorName;
        [SerializeField]
        Material[] materials;

        public void Refresh()
        {
        }

        public void SetColor(float time)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].SetColor(colorName, gradient.Evaluate(time));
            }
        }
    }
}
