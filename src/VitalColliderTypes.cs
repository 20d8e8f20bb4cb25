/*
 * Vital collider variants: Default and three numbered types, after None at zero.
 */
namespace ObmeRix
{
    public enum VitalColliderTypes
    {
        None,
        Default,
        Type1,
        Type2,
        Type3,
    }
}
