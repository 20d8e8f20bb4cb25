/*
 * Implements ColorSetterInterface with Refresh and SetColor that do nothing.
 */
using UnityEngine;

namespace ObmeRix.Lights
{
    public class LightColorSetter : MonoBehaviour, ColorSetterInterface
    {
        public void Refresh()
        {
        }

        public void SetColor(float time)
        {
        }
    }
}
