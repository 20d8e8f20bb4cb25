using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Layout of the skill tree grid: slots are named by a column letter and a row number ("B2"),
    /// and each slot has the scroll position of the skill panel that brings it to the centre of
    /// the view.
    /// </summary>
    public class UISkillSlotHandler
    {
        /// <summary>
        /// Distance between two slot centres in the grid.
        /// </summary>
        public const float SLOT_WIDTH = 200f;
        public const float SLOT_HEIGHT = 150f;

        /// <summary>
        /// Columns in the skill tree. The columns from the middle on are the right side, whose
        /// details panels open to the left.
        /// </summary>
        public const int COLUMN_COUNT = 6;

        public readonly string[] HorizontalIndex = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L" };

        public bool CheckRightSkillSlot(int column)
        {
            return column >= COLUMN_COUNT / 2;
        }

        /// <summary>
        /// The panel moves the other way from the slot: column 0 row 0 sits at the panel's origin,
        /// and a slot further right or lower needs the panel further left or higher.
        /// </summary>
        public Vector2 GetSlotConvertPannel(int row, int column)
        {
            return new Vector2(-column * SLOT_WIDTH, row * SLOT_HEIGHT);
        }
    }
}
