/*
 * Lists trail choices for activation, deactivation, element spawning and element lifetime; with no
 * explicit values, each enum's members number from 0.
 */
using UnityEngine;

namespace JF_SpriteTrail
{
    public enum TrailActivationCondition
    {
        AlwaysEnabled,
        Manual,
        VelocityMagnitude
    }

    public enum TrailDeactivationCondition
    {
        Manual,
        VelocityMagnitude,
        Time
    }

    public enum TrailElementSpawnCondition
    {
        Time,
        FrameCount,
        Distance
    }

    public enum TrailElementDurationCondition
    {
        Time,
        ElementCount,
    }
}
