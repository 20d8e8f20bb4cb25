/*
 * Lists the stats that an item's sub-category can roll on the engraving popup. Setup looks up the
 * item's data and then the option category for its SubCategory. Each attribute flag that is set
 * adds that attribute's IncludeStats to _stats, without duplicates and in flag order. SetStatTexts
 * then shows one text per stat and hides the rest.
 */
using System.Collections.Generic;

namespace ObmeRix.UserInterface
{
    public class UIItemEngravingStatGroup : BeldeRen.XBehaviour
    {
        public UILocalizedText[] StatTexts;

        public override void AutoGetComponents()
        {
            StatTexts = base.GetComponentsInChildren<UILocalizedText>();
        }
        
        /// <summary>
        /// Ordered, duplicate-free stat list that SetupStats rebuilds.
        /// </summary>
        private List<StatNames> _stats = new List<StatNames>();

        public void Activate()
        {
            SetActive(true);
        }

        public void Deactivate()
        {
            SetActive(false);
        }

        /// <summary>
        /// Nothing changes when no item data exists for the name.
        /// </summary>
        public void Setup(ItemNames itemName)
        {
            ObmeRix.Data.ItemData findData = ObmeRix.Data.JsonDataManager.FindItemDataClone(itemName);

            if (BeldeRen.DataValidator.IsValid(findData))
            {
                SetupStats(findData.SubCategory);
                SetStatTexts();
            }
        }

        private void SetupStats(ItemSubCategories subCategory)
        {
            ObmeRix.Data.OptionCategoryData findData = ObmeRix.Data.JsonDataManager.FindOptionCategoryDataClone(subCategory);

            if (BeldeRen.DataValidator.IsValid(findData))
            {
                _stats.Clear();

                // The flags are checked in a fixed order, and that order becomes the display
                // order.
                if (findData.RegularOffensive)
                {
                    AddStat(ItemOptionAttributeTypes.RegularOffensive);
                }

                if (findData.RegularDefensive)
                {
                    AddStat(ItemOptionAttributeTypes.RegularDefensive);
                }

                if (findData.ResourceGeneration)
                {
                    AddStat(ItemOptionAttributeTypes.ResourceGeneration);
                }

                if (findData.Miscellaneous)
                {
                    AddStat(ItemOptionAttributeTypes.Miscellaneous);
                }

                if (findData.Movement)
                {
                    AddStat(ItemOptionAttributeTypes.Movement);
                }

                if (findData.ElementalAttack)
                {
                    AddStat(ItemOptionAttributeTypes.ElementalAttack);
                }

                if (findData.MajorAttack)
                {
                    AddStat(ItemOptionAttributeTypes.MajorAttack);
                }

                if (findData.AttackSpeed)
                {
                    AddStat(ItemOptionAttributeTypes.AttackSpeed);
                }

                if (findData.CriticalDamage)
                {
                    AddStat(ItemOptionAttributeTypes.CriticalDamage);
                }

                if (findData.CriticalChance)
                {
                    AddStat(ItemOptionAttributeTypes.CriticalChance);
                }
            }
        }

        /// <summary>
        /// Reads IncludeStats up to the first 0 entry and skips stats already listed: [A, B, 0, C]
        /// adds only A and B, and a later attribute that lists B again adds nothing.
        /// </summary>
        private void AddStat(ItemOptionAttributeTypes attributeType)
        {
            ObmeRix.Data.OptionAttributeData findData = ObmeRix.Data.JsonDataManager.FindOptionSelectDataClone(attributeType);

            if (BeldeRen.DataValidator.IsValid(findData))
            {
                if (findData.IncludeStats != null)
                {
                    for (int i = 0; i < findData.IncludeStats.Length; i++)
                    {
                        StatNames info = findData.IncludeStats[i];

                        if (info == 0)
                        {
                            break;
                        }

                        if (!_stats.Contains(info))
                        {
                            _stats.Add(info);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Texts beyond the stat count are reset and hidden; when there are more stats than texts,
        /// the extra stats are not shown.
        /// </summary>
        private void SetStatTexts()
        {
            for (int i = 0; i < StatTexts.Length; i++)
            {
                if (i < _stats.Count)
                {
                    StatTexts[i].SetText(BeldeRen.StringGetter.GetItemOptionString(_stats[i]));
                    StatTexts[i].SetActive(true);
                }
                else
                {
                    StatTexts[i].ResetText();
                    StatTexts[i].SetActive(false);
                }
            }
        }
    }
}
