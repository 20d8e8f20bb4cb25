/*
 * Interface for UI elements that input can select and deselect.
 */
namespace ObmeRix.UserInterface
{
    public interface IUIInputTarget
    {
        void Select();
        void Deselect();
    }
}
