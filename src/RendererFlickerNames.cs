/*
 * Flicker kinds for renderers; None is 0 and later members count up from 1.
 */
namespace ObmeRix
{
    public enum RendererFlickerNames
    {
        None = 0,
        Damage,
        Bleeding,
        Burning,
        Poisoning,
        Chilled,

        Fire,
        Cold,
        Lightning,

        Invulnerable,

        White,
        Yellow,
    }
}
