/*
 * Serializable data describing one camera shake: its type, amplitude, frequency, duration and
 * priority.
 */
using System;
using UnityEngine;

namespace ObmeRix
{
    [Serializable]
    public class CameraShakeInfo
    {
        public CameraShakeNames ShakeType;

        public float Amplitude;
        public float Frequency;
        public float Duration;

        public float Priority;
    }
}
