/*
 * Pooled pop-up message for an acquired item. Setup looks up the item data and despawns at once if
 * the data is invalid. Otherwise it sets the icon and hit effect, picks a frame by item type, and
 * fills the name, description and sub-description texts. Each shown text fades in at a growing
 * delay tracked in _delayTime. Setup then sizes the background to the texts, queues a fade-out
 * that starts after the last text, plays a sound and stores the despawn callback. ForceSetup is a
 * separate path driven by DevItemName: it fills the same texts without fades and resizes the
 * background.
 */
using DG.Tweening;
using Lean.Pool;
using BeldeRen;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace ObmeRix
{
    public class UIItemMessage : UIMessage
    {
        public TSUIAnimationImage LegendaryFrame;
        public TSUIAnimationImage GreenFrame;
        public Image BackgroundImage;
        public Image IconImage;

        public UILocalizedText SubDescText;

        /// <summary>
        /// Running fade-in delay. Setup resets it to FadeDelayTime, each shown name or description
        /// text adds FadeDelayTime, and FadeOut reads the final value.
        /// </summary>
        private float _delayTime;
        public ItemNames DevItemName;


        public override void AutoGetComponents()
        {
            LegendaryFrame = FindComponent<TSUIAnimationImage>("#Frame/Legendary Frame Image");
            GreenFrame = FindComponent<TSUIAnimationImage>("#Frame/Green Frame Image");
            BackgroundImage = FindComponent<Image>("Background Image");
            IconImage = FindComponent<Image>("Item Image");
            SubDescText = FindComponent<UILocalizedText>("#Text/SubDesc Text");
        }

        private void ForceSetup()
        {
            LoadData();

            if (DevItemName != ItemNames.None)
            {
                IconImage.SetSprite(DevItemName.GetSpriteName(), useNativeSize: true);
                NameText.SetText(StringGetter.GetString(DevItemName));
                ItemData itemData = JsonDataManager.FindItemDataClone(DevItemName);
                DescText.SetText(GetDescriptionString(DevItemName, itemData.Type));
                SubDescText.SetText(StringGetter.GetSubDescString(DevItemName));
            }

            // Background height is a 220 base plus the three text heights; for example, heights of
            // 40, 120 and 30 give 410.
            float sizeY = 220f;
            sizeY += NameText.GetComponent<RectTransform>().sizeDelta.y;
            sizeY += DescText.GetComponent<RectTransform>().sizeDelta.y;
            sizeY += SubDescText.GetComponent<RectTransform>().sizeDelta.y;

            RectTransform rect = BackgroundImage.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeY);
        }

        public override void Setup(ItemNames itemName, UnityAction onDespawn)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (itemData.IsValid() == false)
            {
                // Despawn runs before the new callback is stored, so the onDespawn passed to this
                // call is not invoked on this path.
                Despawn();
                return;
            }

            // The delay is reset on every Setup because pooled instances are reused and would
            // otherwise keep the previous total.
            _delayTime = FadeDelayTime;
            SetIconImage(itemName);
            StartIconHitEffect();
            PlayFrameAnimation(itemData.Type);
            SetNameText(itemName);
            SetDescText(itemName, itemData.Type);
            SetSubDescText(itemName);
            // This runs after all texts are set, so it reads the sizes of the new content.
            SetBackgroundHeight();

            // FadeOut reads the final _delayTime, so it must come after the text setters.
            FadeOut();
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Creating_Quest);

            _onDespawnCallback = onDespawn;
        }

        private void SetIconImage(ItemNames itemName)
        {
            IconImage.SetSprite(itemName.GetSpriteName(), useNativeSize: true);
        }

        private void PlayFrameAnimation(ItemTypes itemType)
        {
            // Essence and Elixir items use the green frame and every other type uses the legendary
            // frame; the unused frame is disabled so only one shows.
            if (itemType == ItemTypes.Essence ||
                itemType == ItemTypes.Elixir)
            {
                LegendaryFrame.SetActive(false);
                GreenFrame.SetActive(true);
                GreenFrame.PlayOnlyOneCoroutine();
            }
            else
            {
                GreenFrame.SetActive(false);
                LegendaryFrame.SetActive(true);
                LegendaryFrame.PlayOnlyOneCoroutine();
            }
        }

        private void SetNameText(ItemNames itemName)
        {
            string nameString = GetNameString(itemName);
            // An empty name skips both the text and the delay increase, so the next text takes its
            // slot. With FadeDelayTime 1, the description then fades at 1s instead of 2s.
            if (string.IsNullOrEmpty(nameString))
            {
                return;
            }

            if (NameText != null)
            {
                NameText.SetText(nameString);
                _ = NameText.TextPro.FadeIn(1f, FadeDuration, _delayTime);
                // Each shown text pushes the next one back by FadeDelayTime, giving starts at 1s,
                // 2s and 3s when all three texts are present and FadeDelayTime is 1.
                _delayTime += FadeDelayTime;
            }
        }

        private void SetDescText(ItemNames itemName, ItemTypes itemType)
        {
            string descString = GetDescriptionString(itemName, itemType);
            if (string.IsNullOrEmpty(descString))
            {
                return;
            }

            if (DescText != null)
            {
                DescText.SetText(descString);
                _ = DescText.TextPro.FadeIn(1f, FadeDuration, _delayTime);
                _delayTime += FadeDelayTime;
            }
        }

        private void SetSubDescText(ItemNames itemName)
        {
            string subDescString = StringGetter.GetSubDescString(itemName);
            if (string.IsNullOrEmpty(subDescString))
            {
                return;
            }

            if (SubDescText != null)
            {
                SubDescText.SetText(subDescString);
                // The sub-description is the last text, so it does not advance _delayTime and
                // FadeOut uses the delay it started at.
                _ = SubDescText.TextPro.FadeIn(1f, FadeDuration, _delayTime);
            }
        }

        private string GetNameString(ItemNames itemName)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            // Relic names are colored by the first entry in Grades; other types return the plain
            // localized name.
            if (itemData.Type == ItemTypes.Relic)
            {
                string str = StringGetter.GetString(itemData.Name);
                return ColorStringEx.ToColorGradeString(itemData.Grades[0], str);
            }
            else
            {
                return StringGetter.GetString(itemData.Name);
            }
        }

        private string GetDescriptionString(ItemNames itemName, ItemTypes itemType)
        {
            switch (itemType)
            {
                case ItemTypes.Elixir:
                    // The item name is converted to an elixir name through its enum text, so both
                    // enums must share the member name.
                    ElixirNames elixirName = itemName.ToString().ConvertTo<ElixirNames>();
                    ElixirData elixirData = JsonDataManager.FindElixirDataClone(elixirName);

                    string elixirstatString = StringGetter.GetStatString(elixirName);

                    // An elixir's linked skill adds its level-1 description on a new line under
                    // the stat text.
                    if (elixirData.Skill != SkillNames.None)
                    {
                        elixirstatString += "\n" + StringGetter.GetDescString(elixirData.Skill, 1);
                    }

                    return elixirstatString;

                case ItemTypes.Relic:
                    RelicNames relicName = itemName.ToString().ConvertTo<RelicNames>();
                    RelicData relicData = JsonDataManager.FindRelicDataClone(relicName);

                    string relicstatString = StringGetter.GetStatString(relicName);

                    if (relicData.RegisterSkills.IsValidArray() == true)
                    {
                        // Each registered relic skill with a non-empty level-1 description is
                        // appended on its own line; empty ones are skipped.
                        for (int i = 0; i < relicData.RegisterSkills.Length; i++)
                        {
                            string registerSKillString = StringGetter.GetDescString(relicData.RegisterSkills[i], 1);
                            if (string.IsNullOrEmpty(registerSKillString) == false)
                            {
                                relicstatString += "\n" + registerSKillString;
                            }
                        }
                    }

                    return relicstatString;

                default:

                    // Types other than Elixir and Relic use the item's own description string.
                    return StringGetter.GetDescString(itemName);
            }
        }

        private void SetBackgroundHeight()
        {
            float sizeY = 220f;
            sizeY += NameText.rectTransform.sizeDelta.y;
            sizeY += DescText.rectTransform.sizeDelta.y;
            sizeY += SubDescText.rectTransform.sizeDelta.y;

            BackgroundImage.rectTransform.sizeDelta = new Vector2(BackgroundImage.rectTransform.sizeDelta.x, sizeY);
        }

        private void FadeOut()
        {
            if (CanvasGroupFader != null)
            {
                // The fade-out waits two fade durations plus the running delay. Example:
                // FadeDuration 1, FadeDelayTime 1 and all three texts shown give _delayTime 3, so
                // the delay is 2 + 3 = 5 seconds.
                CanvasGroupFader.FadeOutDelayTime = (FadeDuration * 2f) + _delayTime;
                CanvasGroupFader.FadeOut(Despawn);
            }
        }
    }
}
