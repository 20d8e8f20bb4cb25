/*
 * Fills one rune-book page for a legendary item. Refresh fades the page in, looks up the item's
 * runeword data and stores it in _runewordData. If the data is valid, it passes the data to the
 * child widgets (legendary option, rune icons, crafting panel). It then sets the equipment-type
 * text, the class text and the design image. The private helpers all read _runewordData, so they
 * are only meaningful after Refresh has stored a valid entry. AutoGetComponents wires the
 * references through child searches and fixed hierarchy paths, so renaming those objects breaks
 * the lookup.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using UnityEngine.UI;

namespace ObmeRix
{
    public class UIBookOfRunesContents : XBehaviour
    {
        public XCanvasGroup CanvasGroup;
        public Image RunewordDesignImage;
        public UIBookOfRunesContentsIcons Icons;
        public UIBookOfRunesLegendaryOption LegendaryOption;
        public UILocalizedText UseableEquipmentTypesText;
        public UILocalizedText UseableClassText;
        public UIBookOfRunesCrafting Crafting;

        private UIRunewordHandler _handler = new UIRunewordHandler();
        private RunewordData _runewordData;

        public override void AutoGetComponents()
        {
            CanvasGroup = GetComponentInChildren<XCanvasGroup>();
            RunewordDesignImage = FindComponent<Image>("#Page/#Left Page/Runeword Design Image");
            UseableEquipmentTypesText = FindComponent<UILocalizedText>("#Page/#Right Page/Useable Equipment Types Text");
            UseableClassText = FindComponent<UILocalizedText>("#Page/#Right Page/Useable Class Text");
            Icons = GetComponentInChildren<UIBookOfRunesContentsIcons>();
            LegendaryOption = GetComponentInChildren<UIBookOfRunesLegendaryOption>();
            Crafting = GetComponentInChildren<UIBookOfRunesCrafting>();
        }

        public void Refresh(ItemNames itemName)
        {
            // The fade starts before the lookup, so the page still fades in when the data is
            // missing and the widgets keep their previous content.
            CanvasGroup.FadeIn(0.6f, 0f);

            _runewordData = JsonDataManager.FindRunewordData(itemName);
            // On invalid data this logs an error and returns early; _runewordData keeps the
            // invalid result and none of the child widgets are refreshed.
            if (_runewordData.IsValid() == false)
            {
                Log.Error($"전설 장비({itemName})의 정보를 찾을 수 없습니다. 룬의 서에서 전설 장비의 설계도를 표시할 수 없습니다.");
                return;
            }

            LegendaryOption.Refresh(itemName);
            Icons.Refresh(_runewordData.CombinationRunes);
            RefreshUseableText();
            SetWearableText();
            SetRunewordDesignImage();
            // Only Crafting is null-checked, so a page without a crafting panel still works; the
            // other children must be assigned.
            Crafting?.Refresh(_runewordData);
        }

        private void RefreshUseableText()
        {
            if (UseableEquipmentTypesText != null)
            {
                string value = _handler.GetUseableEquipmentTypeString(_runewordData.SubCategory);
                // The localized "UseableEquipment" entry is a format string, and the colored
                // subcategory text fills its placeholder.
                string format = string.Format(JsonDataManager.FindStringClone("UseableEquipment"), value.ToColorString(TSColors.EquipmentCategory));
                UseableEquipmentTypesText.SetText(format);
            }
        }

        private void SetWearableText()
        {
            // Runewords usable by anyone show the shared all-classes string without reading any
            // profile.
            if (_runewordData.UseableClass == CharacterClasses.Anyone)
            {
                UseableClassText.SetText(JsonDataManager.FindStringClone("AllClassesPublic"));
            }
            else
            {
                // With no GameApp instance the class text is left unchanged.
                if (GameApp.Instance != null)
                {
                    VProfile profile = GameApp.GetSelectedProfile();
                    CharacterClasses currClass = profile.GetCurrentCharacterClass();

                    string format = string.Format(JsonDataManager.FindStringClone("UseableClass"), _runewordData.UseableClass.GetString());

                    // The text is plain when the selected profile's current class matches the
                    // required class; otherwise the whole line is drawn in red.
                    if (currClass == _runewordData.UseableClass)
                    {
                        UseableClassText.SetText(format);
                    }
                    else
                    {
                        UseableClassText.SetText(format.ToColorString(TSColors.Red));
                    }
                }
            }
        }

        private void SetRunewordDesignImage()
        {
            // The sprite is looked up by the runeword's design name, and a missing sprite hides
            // the image instead of leaving an old one visible.
            var sprite = ResourcesManager.LoadSprite(_runewordData.Name.GetSpriteDesignName());
            if (sprite != null)
            {
                RunewordDesignImage.SetSprite(sprite, true);
                RunewordDesignImage.SetActive(isActive: true);
            }
            else
            {
                RunewordDesignImage.SetActive(isActive: false);
            }
        }
    }
}
