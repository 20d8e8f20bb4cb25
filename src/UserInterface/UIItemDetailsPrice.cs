/*
 * Shows a price line with a currency icon and an amount. SetGoldText and SetMagicStone pick the
 * icon by index in PriceSprites, 0 for gold and 1 for magic stone. Both set the amount in white
 * and reveal the Parent object, which Deactivate hides again. SetColor then tints the amount red
 * when TryUse on the selected profile's magic stone currency reports failure for that price.
 */
using ObmeRix.Data.Game;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsPrice : XBehaviour
    {
        public Transform Parent;
        public Image PriceIcon;
        public TextMeshProUGUI PriceText;
        public Sprite[] PriceSprites;

        private const int _Gold = 0;

        private const int _MagicStone = 1;

        /// <summary>
        /// The profile is read on every access, so it always follows the currently selected
        /// profile.
        /// </summary>
        private VProfile _ProfileInfo => GameApp.GetSelectedProfile();

        public override void AutoGetComponents()
        {
            PriceIcon = GetComponentInChildren<Image>();
            PriceText = GetComponentInChildren<TextMeshProUGUI>();
        }

        public void Deactivate()
        {
            Parent.SetActive(false);
        }

        public void SetGoldText(int value)
        {
            PriceIcon.SetSprite(PriceSprites[0], true);
            PriceText.SetText(value.ToString());
            PriceText.SetTextColor(Color.white);
            Parent.SetActive(true);
        }

        public void SetMagicStone(int value)
        {
            PriceIcon.SetSprite(PriceSprites[1], true);
            PriceText.SetText(value.ToString());
            PriceText.SetTextColor(Color.white);
            Parent.SetActive(true);
        }

        public void SetColor(int price)
        {
            var character = GameApp.GetSelectedCharacter();
            // With no selected character, the text color is left unchanged.
            if (character != null)
            {
                if (_ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, price))
                {
                    PriceText.SetTextColor(Color.white);
                }
                else
                {
                    PriceText.SetTextColor(Color.red);
                }
            }
        }
    }
}
