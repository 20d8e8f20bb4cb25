/*
 * Turns an item subcategory into its display string for runeword screens: None gives an empty
 * string, and any other value gives the subcategory's GetString text.
 */
using Newtonsoft.Json;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIRunewordHandler
    {
        public string GetUseableEquipmentTypeString(ItemSubCategories subcateogory)
        {
            switch (subcateogory)
            {
                case ItemSubCategories.None:
                    return string.Empty;

                default:
                    return subcateogory.GetString();
            }
        }
    }
}
