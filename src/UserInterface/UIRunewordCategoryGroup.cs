/*
 * Runeword category group with no members beyond UIFilterGroup.
 */
namespace ObmeRix.UserInterface
{
    public class UIRunewordCategoryGroup : UIFilterGroup
    {
    }
}
