/*
 * Fills a pool of option rows with an item's sub options. Each option goes to the first free row
 * whose preset Type equals the option's type. A row is free while its Name is None, and
 * ClearElements resets every row that way before filling. Options with no free row of their type
 * are not shown. Unlike the base stats block, options with zero or negative values still get a
 * row.
 */
using BeldeRen;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsSubStats : XBehaviour
    {
        public UIItemDetailsStatValue[] StatElements;
        public Image LineImage;

        public override void AutoGetComponents()
        {
            StatElements = GetComponentsInChildren<UIItemDetailsStatValue>();
        }

        public void Refresh(ItemOption[] itemOptions)
        {
            SetActive(true);
            SetStats(itemOptions);
        }

        public void Clear()
        {
            ClearElements();
            LineImage.SetActive(false);
            SetActive(false);
        }

        // -> Stat Values
        private void SetStats(ItemOption[] itemOptions)
        {
            ClearElements();
            for (int i = 0; i < itemOptions.Length; i++)
            {
                for (int j = 0; j < StatElements.Length; j++)
                {
                    if (StatElements[j].Type == itemOptions[i].Type && StatElements[j].Name == StatNames.None)
                    {
                        StatElements[j].Refresh(itemOptions[i]);
                        StatElements[j].SetActive(true);
                        // The divider line turns on once any row is filled and stays off when no
                        // option finds a row.
                        LineImage.SetActive(true);
                        break;
                    }
                }
            }
        }

        private void ClearElements()
        {
            for (int i = 0; i < StatElements.Length; i++)
            {
                StatElements[i].SetActive(false);
                StatElements[i].Name = StatNames.None;
            }
        }
    }
}
