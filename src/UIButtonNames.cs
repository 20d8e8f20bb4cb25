/*
 * Names UI buttons for rune keeper, engraving, potion crafting and rune book actions.
 */
namespace ObmeRix
{
    public enum UIButtonNames
    {
        None,

        RuneKeeper_Select_Option,
        RuneKeeper_Engraving,
        Engraving_Confirm,
        Potion_Crafting,

        RuneBook_Element,
        RuneBook_Upgrade_Item,
    }
}
