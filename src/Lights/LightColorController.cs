/*
 * Drives every child ColorSetterInterface from one 0-to-1 time value, in edit mode as well as play
 * mode. OnEnable and OnDisable reset time to 0 and push it to the setters. Update pushes again
 * only when the serialized time differs from the last value sent, so moving the slider recolours
 * the setters.
 */
using UnityEngine;

namespace ObmeRix.Lights
{
    [ExecuteInEditMode]
    public class LightColorController : MonoBehaviour
    {
        [Range(0f, 1f), SerializeField]
        float time;

        public float timeValue { get { return currentTime; } }

        ColorSetterInterface[] setters;
        float currentTime;

        public void GetSetters()
        {
            setters = GetComponentsInChildren<ColorSetterInterface>();
            if (setters != null)
            {
                for (int i = 0; i < setters.Length; i++)
                {
                    setters[i].Refresh();
                }
            }
        }

        void OnEnable()
        {
            time = 0;
            GetSetters();

            UpdateSetters();
        }

        void OnDisable()
        {
            time = 0;
            UpdateSetters();
        }

        void Update()
        {
            if (currentTime != time)
            {
                UpdateSetters();
            }
        }

        public void UpdateSetters()
        {
            currentTime = time;

            // Needs setters gathered by GetSetters, which OnEnable does before its own push.
            foreach (var setter in setters)
            {
                setter.SetColor(time);
            }
        }
    }
}
