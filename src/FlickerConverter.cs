/*
 * Maps a damage type to its renderer flicker: bleed, fire and poison over time each get their own
 * flicker, and every other damage type falls back to the generic Damage flicker.
 */
namespace ObmeRix
{
    public static class FlickerConverter
    {
        public static RendererFlickerNames ConvertToFlicker(this DamageTypes damageType)
        {
            if (damageType == DamageTypes.BleedOverTime)
            {
                return RendererFlickerNames.Bleeding;
            }
            else if (damageType == DamageTypes.FireOverTime)
            {
                return RendererFlickerNames.Burning;
            }
            else if (damageType == DamageTypes.PoisonOverTime)
            {
                return RendererFlickerNames.Poisoning;
            }

            return RendererFlickerNames.Damage;
        }

    }
}
