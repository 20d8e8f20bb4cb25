/*
 * Shows one skill's localized name and icon on the target gauge, with both filled in by Setup.
 */
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UCTargetGaugeElement : XBehaviour
    {
        public Image IconImage;
        public TextMeshProUGUI NameText;

        public override void AutoGetComponents()
        {
            IconImage = this.FindComponent<Image>("Icon Image");
            NameText = this.FindComponent<TextMeshProUGUI>("Name Text");
        }

        /// <summary>
        /// Each part is skipped if its component was not found, so a missing child leaves the other
        /// part working.
        /// </summary>
        public void Setup(SkillNames skillName)
        {
            SetNameText(skillName);
            SetIconImage(skillName);
        }

        private void SetNameText(SkillNames skillName)
        {
            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(skillName));
            }
        }

        private void SetIconImage(SkillNames skillName)
        {
            if (IconImage != null)
            {
                // The sprite is looked up by the skill's elite sprite name. If loading returns
                // null, the icon object is hidden.
                Sprite sprite = ResourcesManager.LoadSprite(TSSpriteEx.GetEliteSpriteName(skillName));
                if (sprite != null)
                {
                    IconImage.SetSprite(sprite);
                }

                IconImage.gameObject.SetActive(sprite != null);
            }
        }
    }
}
