using System;

namespace ObmeRix.Data.Game
{
    /// <summary>
    /// An equipment item: a VItem built by VItemGenerator.CreateEquipment with a level, a grade
    /// and rolled options. It saves and loads as a plain VItem.
    /// </summary>
    [Serializable]
    public class VEquipment : VItem
    {
        public VEquipment()
        {
        }

        public VEquipment(ItemNames itemName) : base(itemName)
        {
        }
    }
}
