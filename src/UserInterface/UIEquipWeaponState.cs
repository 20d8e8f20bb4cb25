/*
 * Looks up an item's data by name and records whether it needs both hands; if the lookup fails,
 * IsBothHands keeps the value it already held.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIEquipWeaponState
    {
        public bool IsBothHands = false;

        public void SetEquipableHands(ItemNames itemName)
        {
            ItemData find = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(find))
            {
                if (find.IsBothHands)
                {
                    IsBothHands = true;
                }
                else
                {
                    IsBothHands = false;
                }
            }
        }
    }
}
