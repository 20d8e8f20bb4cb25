// Stand-in for Cinemachine.CinemachineImpulseManager (Cinemachine package), kept internal: the impulses
// sources have generated, each with its start time. An impulse keeps full strength for its sustain time and
// then fades linearly over its decay time (Cinemachine's default envelope: 0.2 s and 0.7 s).
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    internal static class CinemachineImpulseManager
    {
        private const float SustainTime = 0.2f;
        private const float DecayTime = 0.7f;

        private struct ImpulseEvent
        {
            public Vector3 Velocity;
            public float StartTime;
        }

        private static readonly List<ImpulseEvent> s_events = new List<ImpulseEvent>();

        public static void AddImpulse(Vector3 velocity)
        {
            s_events.Add(new ImpulseEvent { Velocity = velocity, StartTime = Time.time });
        }

        /// <summary>Sum of the live impulses' displacement now.</summary>
        public static Vector3 GetImpulse()
        {
            Vector3 sum = Vector3.zero;
            float now = Time.time;
            for (int i = s_events.Count - 1; i >= 0; i--)
            {
                float age = now - s_events[i].StartTime;
                if (age < 0f || age >= SustainTime + DecayTime)
                {
                    s_events.RemoveAt(i);
                    continue;
                }
                float strength = age <= SustainTime ? 1f : 1f - (age - SustainTime) / DecayTime;
                sum += s_events[i].Velocity * strength;
            }
            return sum;
        }
    }
}
