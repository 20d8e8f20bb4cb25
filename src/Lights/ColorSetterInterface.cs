/*
 * Interface for objects that refresh and set a color from a float time.
 */
namespace ObmeRix.Lights
{
    public interface ColorSetterInterface
    {
        void Refresh();

        void SetColor(float time);
    }
}
