/*
 * Empty behaviour class that derives from XBehaviour and declares no members.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicCategoryGroup : XBehaviour
    {
    }
}
