/*
 * Lays out an item's options into two fixed pools of child rows: base options go to the base stat
 * rows and every other option goes to the general stat rows. A row counts as free while its Name
 * is None. ClearElements resets every row to None and hides it, and each option then claims the
 * first free row. As a result, rows fill in input order and options beyond the pool size are not
 * shown. Options with a value of zero or less never claim a row. The two Compare methods later
 * write deltas against an equipped item into these rows by array index.
 */
using System;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsBaseStats : XBehaviour
    {
        public UIItemDetailsBaseStatValue[] BaseStatElements;
        public UIItemDetailsStatValue[] StatElements;
        public Image LineImage;

        public override void AutoGetComponents()
        {
            // Both arrays follow the children's hierarchy order, which fixes the order in which
            // options are placed into rows.
            BaseStatElements = GetComponentsInChildren<UIItemDetailsBaseStatValue>();
            StatElements = GetComponentsInChildren<UIItemDetailsStatValue>();
        }

        public void Refresh(ItemOption[] itemOptions)
        {
            // Clearing first frees every row so rows filled for a previous item are not reused.
            Clear();
            SetStats(itemOptions);
        }

        public void Clear()
        {
            HideLine();
            ClearElements();
            SetActive(false);
        }

        /// <summary>
        /// Rows are addressed by the option's index in selectOptions, not by stat name, and the
        /// loop stops at the row count. With no equipped options, the full value becomes the delta:
        /// 12.6 rounds to 13 and shows as +13. With an equipped base stat of 10.2, the delta is
        /// round(12.6 - 10.2) = 2.
        /// </summary>
        public void CompareBaseStatValue(ItemOption[] selectOptions, ItemOption[] equipedOptions = null)
        {
            if (!DataValidator.IsValid(selectOptions))
            {
                return;
            }

            float var;
            for (int i = 0; i < selectOptions.Length; i++)
            {
                if (BaseStatElements.Length <= i)
                {
                    break;
                }

                if (selectOptions[i].Type == ItemOptionTypes.Base)
                {
                    if (equipedOptions != null)
                    {
                        // An equipped item without this stat counts as 0, so the delta equals the
                        // selected value.
                        var = GetStatOption(equipedOptions, ItemOptionTypes.Base, selectOptions[i].Name);
                        var = Mathf.RoundToInt(selectOptions[i].Value - var);
                    }
                    else
                    {
                        var = Mathf.RoundToInt(selectOptions[i].Value);
                    }

                    BaseStatElements[i].SetCompareText((int)var);
                }
            }
        }

        /// <summary>
        /// Uses the same index-based pairing with StatElements, for by-type options. Weapon speed
        /// keeps three decimals, so 1.25 - 1.1 gives 0.15. Percent stats are scaled by 100 before
        /// rounding, so 0.15 - 0.05 gives 10. Other stats round to whole numbers.
        /// </summary>
        public void CompareTypeStatValue(ItemOption[] selectOptions, ItemOption[] equipedOptions = null)
        {
            if (!DataValidator.IsValid(selectOptions))
            {
                return;
            }

            float var2;
            float cmpRet;
            for (int i = 0; i < selectOptions.Length; i++)
            {
                if (StatElements.Length <= i)
                {
                    break;
                }

                if (selectOptions[i].Type == ItemOptionTypes.ByType)
                {
                    if (equipedOptions != null)
                    {
                        var2 = GetStatOption(equipedOptions, ItemOptionTypes.ByType, selectOptions[i].Name);

                        if (selectOptions[i].Name == StatNames.WeaponSpeed)
                        {
                            cmpRet = (float)(Math.Round((selectOptions[i].Value - var2) * 1000) / 1000);
                        }
                        else if (StatEnumChecker.IsPercent(selectOptions[i].Name))
                        {
                            cmpRet = Mathf.RoundToInt((selectOptions[i].Value * 100) - (var2 * 100));
                        }
                        else
                        {
                            cmpRet = Mathf.RoundToInt(selectOptions[i].Value - var2);
                        }
                    }
                    else if (selectOptions[i].Name == StatNames.WeaponSpeed)
                    {
                        // Without an equipped item, weapon speed is passed unrounded.
                        cmpRet = selectOptions[i].Value;
                    }
                    else if (StatEnumChecker.IsPercent(selectOptions[i].Name))
                    {
                        cmpRet = Mathf.RoundToInt(selectOptions[i].Value * 100);
                    }
                    else
                    {
                        cmpRet = Mathf.RoundToInt(selectOptions[i].Value);
                    }

                    StatElements[i].SetCompareText(selectOptions[i].Name, cmpRet);
                }
            }
        }

        /// <summary>
        /// Hides the compare text of the base stat rows only.
        /// </summary>
        public void HideCompareValue()
        {
            for (int i = 0; i < BaseStatElements.Length; i++)
            {
                BaseStatElements[i].CompareValueText.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the value of the first option matching both type and name, or 0 when none
        /// matches.
        /// </summary>
        private float GetStatOption(ItemOption[] options, ItemOptionTypes optionType, StatNames statName)
        {
            for (int i = 0; i < options.Length; i++)
            {
                if (options[i].Type == optionType && options[i].Name == statName)
                {
                    return options[i].Value;
                }
            }

            return 0f;
        }

        private void SetStats(ItemOption[] itemOptions)
        {
            ClearElements();
            for (int i = 0; i < itemOptions.Length; i++)
            {
                if (itemOptions[i].Type == ItemOptionTypes.Base)
                {
                    SetBaseStats(itemOptions[i]);
                    continue;
                }

                SetStatElements(itemOptions[i]);
            }
        }

        private void SetBaseStats(ItemOption itemOption)
        {
            for (int i = 0; i < BaseStatElements.Length; i++)
            {
                // The value check keeps zero or negative options out of the rows, and ShowLine
                // reveals the divider as soon as one row is filled.
                if (BaseStatElements[i].Name == StatNames.None && itemOption.Value > 0f)
                {
                    BaseStatElements[i].Refresh(itemOption);
                    BaseStatElements[i].SetActive(true);
                    ShowLine();

                    break;
                }
            }
        }

        private void SetStatElements(ItemOption itemOption)
        {
            for (int i = 0; i < StatElements.Length; i++)
            {
                if (StatElements[i].Name == StatNames.None && itemOption.Value > 0f)
                {
                    StatElements[i].Refresh(itemOption);
                    StatElements[i].SetActive(true);
                    ShowLine();

                    break;
                }
            }
        }

        public void ClearElements()
        {
            if (StatElements.IsValid())
            {
                for (int i = 0; i < StatElements.Length; i++)
                {
                    // The long compare text is switched off explicitly so it does not reappear
                    // when the row is activated for another item.
                    if (StatElements[i].CompareValueTextLong != null)
                    {
                        TSUITextEx.SetActive(StatElements[i].CompareValueTextLong, false);
                    }

                    StatElements[i].SetActive(false);
                    // A Name of None marks the row free for SetBaseStats and SetStatElements.
                    StatElements[i].Name = StatNames.None;
                }
            }

            for (int j = 0; j < BaseStatElements.Length; j++)
            {
                BaseStatElements[j].SetActive(false);
                BaseStatElements[j].Name = StatNames.None;
            }
        }

        private void ShowLine()
        {
            if (LineImage != null)
            {
                LineImage.SetActive(true);
            }
        }

        private void HideLine()
        {
            if (LineImage != null)
            {
                LineImage.SetActive(false);
            }
        }
    }
}
