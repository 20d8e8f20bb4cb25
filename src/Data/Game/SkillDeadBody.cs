using BeldeRen;

namespace ObmeRix.Data.Game
{
    /// <summary>
    /// A body lying beside the skills for sale. The selling group initializes it with the stock,
    /// which puts it back in the room when the stock is laid out again.
    /// </summary>
    public class SkillDeadBody : XBehaviour
    {
        public void Initialize()
        {
            SetActive(true);
        }
    }
}
