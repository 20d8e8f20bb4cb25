/*
 * Lists UI item filters, from All and class filters to equipment categories.
 */
namespace ObmeRix
{
    public enum UIFilterTypes
    {
        None,
        All,
        AllClass,
        CurrentClass,
        Craftable,
        Wearable,
        Weapon,
        Armor,
        ACC,
    }
}
