/*
 * Wraps the base resource's add, use and recovery so that a change the base accepts asks the
 * owning vital to redraw its resource gauge; a rejected add or use returns false and leaves the
 * gauge alone.
 */
using System;

namespace ObmeRix
{
    /// <summary>
    /// Mana as a skill resource. Every accepted change redraws the resource gauge.
    /// </summary>
    [Serializable]
    public class Mana : VitalResource
    {
        public override VitalResourceTypes Type => VitalResourceTypes.Mana;

        public override bool AddCurrentValue(int value)
        {
            if (base.AddCurrentValue(value))
            {
                Vital?.RefreshResourceGauge();
                return true;
            }
            return false;
        }

        public override bool UseCurrentValue(int value, DamageResult damageResult = null)
        {
            if (base.UseCurrentValue(value, damageResult))
            {
                Vital?.RefreshResourceGauge();
                return true;
            }
            return false;
        }

        protected override void OnRecovery(int value)
        {
            // The refresh comes after the base call, so the gauge reads the recovered value; a
            // null Vital skips it.
            base.OnRecovery(value);
            Vital?.RefreshResourceGauge();
        }
    }
}
