/*
 * An empty subclass that adds nothing to UIGauge's behavior.
 */
namespace ObmeRix.UserInterface
{
    public class UIAllyGauge : UIGauge
    {
    }
}
