/*
 * Names the attacker life or resource measure, current, missing or maximum, a buff links to.
 */
namespace ObmeRix {
    public enum LinkedBuffStatTypes {
        None,
        CurrentLifeOfAttacker,
        MissingLifeOfAttacker,
        MaxLifeOfAttacker,
        CurrentResourceOfAttacker,
        MissingResourceOfAttacker,
        MaxResourceOfAttacker,
    }
}
