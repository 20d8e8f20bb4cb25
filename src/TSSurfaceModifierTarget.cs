/*
 * Serializable per-target record pairing a controller and character with LastForceAppliedAtX/Y
 * values and an affected flag.
 */
namespace ObmeRix
{
    [System.Serializable]
    public class TSSurfaceModifierTarget
    {
        public TSPhysicsController TargetController;

        public TSCharacter TargetCharacter;

        public float LastForceAppliedAtX;

        public float LastForceAppliedAtY;

        public bool TargetAffectedBySurfaceModifier;
    }
}
