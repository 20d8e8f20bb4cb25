// Stand-in for UnityEngine.Time (Unity engine): frame time as advanced by Engine.Frame. deltaTime is the
// frame step (capped at 1/3 s, Unity's default maximumDeltaTime) times timeScale; inside FixedUpdate, time and
// deltaTime report the fixed step, as in Unity. WaitForSecondsRealtime counts the unscaled time the frame
// driver has advanced (no wall clock).
using System;

namespace UnityEngine
{
    public class Time
    {
        private static double s_Time;
        private static double s_UnscaledTime;
        private static double s_FixedTime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_TimeScale = 1f;
        private const float kFixedDeltaTime = 0.02f;
        private const float kMaximumDeltaTime = 1f / 3f;
        private static int s_FrameCount;
        private static bool s_InFixedTimeStep;

        public static float time => s_InFixedTimeStep ? (float)s_FixedTime : (float)s_Time;
        public static double timeAsDouble => s_InFixedTimeStep ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixedTimeStep ? kFixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => (float)s_UnscaledTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static int frameCount => s_FrameCount;

        internal static double RealtimeAsDouble => s_UnscaledTime;

        public static float timeScale
        {
            get => s_TimeScale;
            set
            {
                if (value < 0f)
                {
                    Debug.LogError("Time.timeScale can't be negative.");
                    return;
                }
                s_TimeScale = value;
            }
        }

        public static float fixedDeltaTime => kFixedDeltaTime;

        #region frame driver

        internal static void BeginFrame(float frameDelta)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = frameDelta;
            s_UnscaledTime += frameDelta;
            s_DeltaTime = Math.Min(frameDelta, kMaximumDeltaTime) * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        // Starts the next fixed step if the fixed clock is behind the frame clock.
        internal static bool BeginFixedStep()
        {
            if (s_FixedTime + kFixedDeltaTime > s_Time + 1e-9)
            {
                return false;
            }
            s_FixedTime += kFixedDeltaTime;
            s_InFixedTimeStep = true;
            return true;
        }

        internal static void EndFixedStep()
        {
            s_InFixedTimeStep = false;
        }

        internal static void Reset()
        {
            s_Time = 0.0;
            s_UnscaledTime = 0.0;
            s_FixedTime = 0.0;
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            s_InFixedTimeStep = false;
        }

        #endregion
    }
}
