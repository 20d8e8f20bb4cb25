/*
 * Holds the shop's slots and links their selection indices into a three-wide grid starting at
 * 2000. It records which item each slot index was given, so the shop can ask whether a name and
 * grade pair is already on sale, and it forwards prices to single slots. Setup and SetPrice ignore
 * indices at or past the slot count.
 */
using ObmeRix.Data;
using BeldeRen;
using System.Collections.Generic;

namespace ObmeRix.UserInterface
{
    public class UIShopItemGroup : XBehaviour
    {
        public UIShopItem[] ShopItems;

        public override void AutoGetComponents()
        {
            ShopItems = GetComponentsInChildren<UIShopItem>();
        }

        public override void AutoSetting()
        {
            if (ShopItems.IsValid())
            {
                // Example with 9 slots: slot 4 gets 2004, left 2003, right 2005, up 2001 and down
                // 2007; slot 0 has left 0 and up 0; slot 2 has right 0; slots 6 to 8 go down to
                // 2100.
                int index = 2000;
                for (int i = 0; i < ShopItems.Length; i++)
                {
                    ShopItems[i].SelectIndex = index;

                    if ((i) % 3 != 0)
                    {
                        ShopItems[i].SelectLeftIndex = index - 1;
                    }
                    else
                    {
                        ShopItems[i].SelectLeftIndex = 0;
                    }

                    if ((i + 1) % 3 != 0)
                    {
                        ShopItems[i].SelectRightIndex = index + 1;
                    }
                    else
                    {
                        ShopItems[i].SelectRightIndex = 0;
                    }

                    if (i > 2)
                    {
                        ShopItems[i].SelectUpIndex = index - 3;
                    }
                    else
                    {
                        ShopItems[i].SelectUpIndex = 0;
                    }

                    // Down links use a fixed threshold: slots below 6 link three ahead and all
                    // later slots link to 2100.
                    if (i < 6)
                    {
                        ShopItems[i].SelectDownIndex = index + 3;
                    }
                    else
                    {
                        ShopItems[i].SelectDownIndex = 2100;
                    }

                    index = index + 1;
                }
            }
        }

        /// <summary>
        /// Maps slot index to the item Setup last gave it, null included; entries are never
        /// removed.
        /// </summary>
        private Dictionary<int, VItem> _sellingItems = new Dictionary<int, VItem>();

        public void Setup(VItem itemInfo, int index)
        {
            if (ShopItems != null && ShopItems.Length > index)
            {
                ShopItems[index].Setup(itemInfo);

                // Overwriting keeps one entry per slot when a slot is restocked.
                if (_sellingItems.ContainsKey(index))
                {
                    _sellingItems[index] = itemInfo;
                }
                else
                {
                    _sellingItems.Add(index, itemInfo);
                }
            }
        }

        /// <summary>
        /// True for any slot that has ever been set up, even with a null item.
        /// </summary>
        public bool Contains(int index)
        {
            if (_sellingItems.ContainsKey(index))
            {
                return true;
            }

            return false;
        }

        public bool Contains(ItemNames Name, GradeNames grade)
        {
            for (int i = 0; i < ShopItems.Length; i++)
            {
                if (_sellingItems.ContainsKey(i))
                {
                    // Slots holding null are skipped, so slots cleared by Setup(null) are
                    // ignored.
                    if (_sellingItems[i] != null &&
                        _sellingItems[i].Name == Name &&
                        _sellingItems[i].Grade == grade)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void SetPrice(CurrencyNames currencyName, int price, int index)
        {
            if (ShopItems != null && ShopItems.Length > index)
            {
                ShopItems[index].SetPrice(currencyName, price);
            }
        }
    }
}
