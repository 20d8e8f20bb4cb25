/*
 * Arranges the child gamble items into a three-column grid for directional selection and keeps
 * their prices current. AutoSetting numbers the items from 2000 and links each one to its left,
 * right, up and down neighbours. Setup passes one level ceiling to every item, and MagicStone earn
 * and pay events re-run each item's price text so that its color follows the balance.
 */
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIGambleItemGroup : BeldeRen.XBehaviour
    {
        public UIGambleItem[] GambleItems;

        public override void AutoGetComponents()
        {
            // The child order from GetComponentsInChildren defines the grid order that
            // IndexGembleItems uses.
            GambleItems = base.GetComponentsInChildren<UIGambleItem>();
        }

        public override void AutoSetting()
        {
            IndexGembleItems();
        }

        /// <summary>
        /// Items are laid out three per row in child order. Example: i = 4 gets index 2004, left
        /// 2003, right 2005, up 2001 and down 2007, while i = 7 gets 2007, left 2006, right 2008,
        /// up 2004 and down 2100. First-column items get 0 on the left, third-column items get 0 on
        /// the right, and the first row gets 0 above.
        /// </summary>
        private void IndexGembleItems()
        {
            if (BeldeRen.DataValidator.IsValid(GambleItems))
            {
                int count = 2000;

                for (int i = 0; i < GambleItems.Length; i++)
                {
                    GambleItems[i].SelectIndex = count;

                    if (i % 3 != 0)
                    {
                        GambleItems[i].SelectLeftIndex = count - 1;
                    }
                    else
                    {
                        GambleItems[i].SelectLeftIndex = 0;
                    }

                    if ((i + 1) % 3 != 0)
                    {
                        GambleItems[i].SelectRightIndex = count + 1;
                    }
                    else
                    {
                        GambleItems[i].SelectRightIndex = 0;
                    }

                    if (i > 2)
                    {
                        GambleItems[i].SelectUpIndex = count - 3;
                    }
                    else
                    {
                        GambleItems[i].SelectUpIndex = 0;
                    }

                    // Only the first six items link down to the next row; from index 6 on, the
                    // down target is 2100.
                    if (i < 6)
                    {
                        GambleItems[i].SelectDownIndex = count + 3;
                    }
                    else
                    {
                        GambleItems[i].SelectDownIndex = 2100;
                    }

                    count++;
                }
            }
        }

        /// <summary>
        /// Both currency events route to the same handler, and UnregisterGlobalEvent must remove
        /// the same pair.
        /// </summary>
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            BeldeRen.GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_ERANED, OnGlobalEventRefreshPrice);
            BeldeRen.GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_PAYED, OnGlobalEventRefreshPrice);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            BeldeRen.GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_ERANED, OnGlobalEventRefreshPrice);
            BeldeRen.GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_PAYED, OnGlobalEventRefreshPrice);
        }

        /// <summary>
        /// Only MagicStone changes matter, because that is the currency the gamble items charge.
        /// </summary>
        private void OnGlobalEventRefreshPrice(CurrencyNames currencyName)
        {
            if (currencyName != CurrencyNames.MagicStone)
            {
                return;
            }

            if (BeldeRen.DataValidator.IsValid(GambleItems))
            {
                for (int i = 0; i < GambleItems.Length; i++)
                {
                    GambleItems[i].SetPriceText();
                }
            }
        }

        public void Setup(int itemLevelByMaxReached)
        {
            if (BeldeRen.DataValidator.IsValid(GambleItems))
            {
                for (int i = 0; i < GambleItems.Length; i++)
                {
                    GambleItems[i].Setup(itemLevelByMaxReached);
                }
            }
        }
    }
}
