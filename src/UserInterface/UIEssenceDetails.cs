/*
 * Fills a details panel for one essence: icon, grade/category line, name, skill description,
 * sub-description and stat rows. Setup fades the panel in and looks up a cloned data record by
 * name. When the record is valid, Setup hands it to helpers that each fill one area and show or
 * hide that area's divider line. OnStart sets the text colors once; Setup only rewrites content.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace ObmeRix.UserInterface
{

    public class UIEssenceDetails : UIDetails
    {
        [Title("Assign")]
        public XCanvasGroup XCanvasGroup;
        public Image ItemIcon;
        public Image StatLine;
        public Image DescLine;
        public Image SubDescLine;
        public UILocalizedText NameText;
        public UILocalizedText DescText;
        public UILocalizedText SubDescText;
        public UILocalizedText GradeCategoryText;
        /// <summary>
        /// Stat rows found under the #Stat child; their count caps how many stats can be shown.
        /// </summary>
        public UILocalizedText[] StatTexts;

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponentInChildren<XCanvasGroup>();
            ItemIcon = this.FindComponent<Image>("Rect/Item Image/Image");
            NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
            DescText = this.FindComponent<UILocalizedText>("Rect/Desc Text");
            SubDescText = this.FindComponent<UILocalizedText>("Rect/SubDesc Text");
            GradeCategoryText = this.FindComponent<UILocalizedText>("Rect/Grade and SubCategory Text");
            StatTexts = this.FindComponentsInChildren<UILocalizedText>("Rect/#Stat");
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Colors are applied here once; later Setup calls change only the text, not its color.
            if (StatTexts.IsValid())
            {
                for (int i = 0; i < StatTexts.Length; i++)
                {
                    StatTexts[i].SetTextColor(TSColors.Description);
                }
            }

            DescText?.SetTextColor(TSColors.Description);
            SubDescText?.SetTextColor(TSColors.SubDescription);
        }

        public void Setup(EssenceNames essenceName)
        {
            // The fade runs before the lookup, so the panel fades in even when the name is None or
            // the record is invalid. In that case the previous contents remain.
            XCanvasGroup.FadeIn(0.2f, 0f);

            if (essenceName != EssenceNames.None)
            {
                EssenceData essenceData = JsonDataManager.FindEssenceDataClone(essenceName);
                if (essenceData.IsValid())
                {
                    SetItemIcon(essenceData);
                    GradeCategoryText.SetText(essenceData.Type.GetString());
                    NameText.SetText(essenceName.GetString());

                    SetSkillDescText(essenceData.Skill);
                    SetSubDescText(essenceName);
                    SetupStats(essenceData);
                }
            }
        }

        private void SetItemIcon(EssenceData essenceData)
        {
            if (ItemIcon != null)
            {
                string iconSpriteName = essenceData.Name.GetSpriteName();
                ItemIcon.SetSprite(iconSpriteName, false);
            }
        }

        private void SetSkillDescText(SkillNames skillName)
        {
            if (skillName != SkillNames.None)
            {
                // The description is requested at StateLevels.Zero, so the panel shows the skill's
                // text for that level.
                string changeDesc = skillName.GetDescString(StateLevels.Zero);
                // Empty or missing text falls through to the reset below, which also hides the
                // divider. The early return keeps the divider visible when there is text.
                if (!string.IsNullOrEmpty(changeDesc))
                {
                    DescText.SetText(changeDesc);
                    DescLine.SetActive(true);
                    return;
                }
            }

            DescText.ResetText();
            DescLine.SetActive(false);
        }

        private void SetSubDescText(EssenceNames essenceName)
        {
            string changeDesc = essenceName.GetSubDescString();
            if (!string.IsNullOrEmpty(changeDesc))
            {
                SubDescText.SetText(changeDesc);
                SubDescLine.SetActive(true);
                return;
            }

            SubDescText.ResetText();
            SubDescLine.SetActive(false);
        }

        private void SetupStats(EssenceData essenceData)
        {
            // When stats exist, row i shows stat i with the value at the same index in StatValues.
            // E.g. with 2 stats and 4 rows, rows 0-1 are shown and rows 2-3 are hidden; stats
            // beyond the row count are not shown.
            if (essenceData.Stats.IsValidArray())
            {
                for (int i = 0; i < StatTexts.Length; i++)
                {
                    if (i < essenceData.Stats.Length)
                    {
                        StatNames statName = essenceData.Stats[i];
                        // StatValues is read with the same index as Stats, so the two arrays are
                        // treated as parallel.
                        float statValue = essenceData.StatValues[i];

                        string statString = statName.GetItemOptionExpendString(statValue, TSColors.Value);
                        StatTexts[i].SetText(statString);
                        StatTexts[i].SetActive(true);
                    }
                    else
                    {
                        StatTexts[i].SetActive(false);
                    }
                }
                StatLine.SetActive(true);
            }
            else
            {
                // With no stats, every row and the stat divider are hidden.
                for (int i = 0; i < StatTexts.Length; i++)
                {
                    StatTexts[i].SetActive(false);
                }
                StatLine.SetActive(false);
            }
        }
    }
}
