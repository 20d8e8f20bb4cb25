/*
 * Fills a detail panel's icon, name, count and description from either an item name or a
 * details-string name. Each public Setup overload runs a set of private setters. Every setter
 * skips its field when that child was not found, so a prefab that lacks, say, the count text still
 * works. The component references come from fixed child paths under Rect, gathered in
 * AutoGetComponents.
 */
using UnityEngine.UI;
using TMPro;
using BeldeRen;
using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UIDefaultDetails : UIDetails
    {
        public Image IconImage;
        public TextMeshProUGUI NameText;
        public TextMeshProUGUI CountText;
        public TextMeshProUGUI DescriptionText;

        public override void AutoGetComponents()
        {
            IconImage = this.FindComponent<Image>("Rect/First Line/Icon Image");
            NameText = this.FindComponent<TextMeshProUGUI>("Rect/First Line/Name Text");
            CountText = this.FindComponent<TextMeshProUGUI>("Rect/First Line/Count Text");
            DescriptionText = this.FindComponent<TextMeshProUGUI>("Rect/Description Text");
        }

        public void Setup(ItemNames itemName)
        {
            SetDefault(itemName);
        }

        /// <summary>
        /// Does the same as the one-argument overload and also sets the count text, which shows the
        /// integer as given: 3 becomes "3".
        /// </summary>
        public void Setup(ItemNames itemName, int index)
        {
            SetDefault(itemName);
            SetCount(index);
        }

        private void SetDefault(ItemNames itemName)
        {
            SetIcon(itemName);
            SetNameText(itemName);
            SetDescriptionText(itemName);
        }

        private void SetIcon(ItemNames itemName)
        {
            if (IconImage != null)
            {
                // The icon sprite is looked up by a name derived from the item and loaded through
                // ResourcesManager.
                string spriteName = TSSpriteEx.GetSpriteName(itemName);
                IconImage.SetSprite(ResourcesManager.LoadSprite(spriteName), false);
            }
        }

        private void SetNameText(ItemNames itemName)
        {
            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(itemName));
            }
        }

        private void SetCount(int index)
        {
            if (CountText != null)
            {
                CountText.SetText(index.ToString());
            }
        }

        private void SetDescriptionText(ItemNames itemName)
        {
            if (DescriptionText != null)
            {
                DescriptionText.SetText(StringGetter.GetDescString(itemName));
            }
        }

        /// <summary>
        /// Sets only the name and the description, so the icon and count keep whatever an earlier
        /// Setup left in them.
        /// </summary>
        public void Setup(DetailsStringNames detailsName)
        {
            SetNameText(detailsName);
            SetDescriptionText(detailsName);
        }

        private void SetNameText(DetailsStringNames detailsName)
        {
            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(detailsName));
            }
        }

        private void SetDescriptionText(DetailsStringNames detailsName)
        {
            if (DescriptionText != null)
            {
                DescriptionText.SetText(StringGetter.GetDescString(detailsName));
            }
        }
    }
}
