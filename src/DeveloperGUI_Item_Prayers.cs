/*
 * Draws the acquire button for prayer items. A prayer already held gains one level; otherwise a
 * new one is created in the first free quest slot. In both cases the character's relic synergy
 * count for the prayer's synergy rises by one.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;

namespace ObmeRix
{
    public partial class DeveloperGUI
    {
        #region Prayers
        private void ShowPrayersButton(ItemData itemData)
        {
            TSGUIEx.Button(Data, _acquireString, () =>
            {
                VItem prayersItem = ProfileInfo.Inventory.FindItem(itemData.Name);
                // Neither branch changes anything unless the prayers data, found by the item's
                // enum name, is valid.
                if(prayersItem != null)
                {
                    PrayersData newItemData = JsonDataManager.FindPrayersDataClone(TSEnumEx.ConvertTo<PrayersNames>(itemData.Name.ToString()));
                    if(DataValidator.IsValid(newItemData))
                    {
                        prayersItem.AddLevel(1);
                        CharacterInfo.Relic.AddSynergyCount(newItemData.Synergy, 1);
                    }
                }
                else
                {
                    int slotIndex = ProfileInfo.Inventory.GetEmptySlotIndex(ToggleSlotTypes.Quest);
                    VItem newItemInfo = VItemGenerator.CreatePrayer(itemData.Name, slotIndex);
                    // A null item from CreatePrayer leaves the inventory and synergy counts
                    // unchanged.
                    if(newItemInfo != null)
                    {
                        PrayersData newItemData = JsonDataManager.FindPrayersDataClone(TSEnumEx.ConvertTo<PrayersNames>(itemData.Name.ToString()));
                        if(DataValidator.IsValid(newItemData))
                        {
                            TakeItem(newItemInfo);
                            CharacterInfo.Relic.AddSynergyCount(newItemData.Synergy, 1);
                        }
                    }
                }
            });
        }
        #endregion
    }
}
