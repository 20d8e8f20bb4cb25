/*
 * Declares a public class with no members, so it adds no behavior of its own.
 */
namespace Assets.Scripts.UI.Inventory.Controller
{
    public class UIInventoryItemDetailsController
    {
    }
}
