/*
 * Extension predicates that separate damaging status effects from crowd-control effects. The two
 * lists share no member, and unlisted effects fail both checks.
 */
namespace ObmeRix
{
    public static class StateEffectChecker
    {
        /// <summary>
        /// Only the four periodic-damage statuses qualify.
        /// </summary>
        public static bool IsDamage(this StateEffects stateEffect)
        {
            switch (stateEffect)
            {
                case StateEffects.Burning:      //  화상
                case StateEffects.Jolted:       //  감전
                case StateEffects.Bleeding:     //  출혈
                case StateEffects.Poisoning:    //  중독
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Six effects that restrict movement or action; Freeze and ElectricShock are crowd control
        /// here, not damage.
        /// </summary>
        public static bool IsCrowdControl(this StateEffects stateEffect)
        {
            switch (stateEffect)
            {
                case StateEffects.Paralysis:
                case StateEffects.Stun:
                case StateEffects.Grab:
                case StateEffects.Snare:
                case StateEffects.Freeze:
                case StateEffects.ElectricShock:
                    return true;
            }
            return false;
        }
    }
}
