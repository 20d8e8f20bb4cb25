/*
 * Shows an elixir's icon, name and a list of effect lines in a fading panel. Setup fetches the
 * elixir data by name. The effect lines reuse a fixed pool of text objects collected under
 * Rect/Description/Layout: stat lines come first, then one skill line, and any leftover text
 * objects are hidden. OnStart gives the pool its description colour once, so Setup only changes
 * text and visibility.
 */
using BeldeRen;
using ObmeRix.Data;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIIngameElixirDetails : UIDetails
    {
        public XCanvasGroup XCanvasGroup;
        public Image ItemIcon;
        public UILocalizedText NameText;
        public UILocalizedText[] DescTexts;

        private ElixirData _elixirData;

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponent<XCanvasGroup>();
            ItemIcon = this.FindComponent<Image>("Rect/Item Image/Image");
            NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
            DescTexts = this.FindComponentsInChildren<UILocalizedText>("Rect/Description/Layout");
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (DataValidator.IsValid(DescTexts))
            {
                for (int i = 0; i < DescTexts.Length; i++)
                {
                    DescTexts[i].SetTextColor(TSColors.Description);
                }
            }
        }

        public void Setup(ElixirNames itemName)
        {
            XCanvasGroup.FadeIn(0.3f);
            _elixirData = JsonDataManager.FindElixirDataClone(itemName);
            SetItemIcon();
            SetNameText();
            SetDescriptionText();
        }

        private void SetItemIcon()
        {
            ItemIcon.SetSprite(TSSpriteEx.GetSpriteName(_elixirData.Name), true);
        }

        private void SetNameText()
        {
            NameText.SetText(StringGetter.GetString(_elixirData.Name));
        }

        private void SetDescriptionText()
        {
            // The data is fetched again by the name in _elixirData; if it is invalid, the text
            // pool is left as it was.
            ElixirData elixirClone = JsonDataManager.FindElixirDataClone(_elixirData.Name);
            if (!DataValidator.IsValid(elixirClone))
            {
                return;
            }

            // index is the next unused slot in DescTexts. The pool must hold at least as many
            // entries as the lines written, and StatValues must have an entry at every stat index
            // read.
            int index = 0;

            // 스텟
            for (int i = 0; i < elixirClone.Stats.Length; i++)
            {
                // A None entry ends the stat list, so any entries after it are ignored.
                if (elixirClone.Stats[i] == StatNames.None)
                {
                    break;
                }

                StatNames statType = elixirClone.Stats[i];
                float statValue = elixirClone.StatValues[i];
                string content = StringGetter.GetItemOptionExpendString(statType, statValue, TSColors.Value);
                DescTexts[index].SetText(UIDetailsString.GetBaseStatString(content));
                DescTexts[index].SetActive(true);

                ++index;
            }

            // 스킬
            if (elixirClone.Skill != SkillNames.None)
            {
                DescTexts[index].SetText(StringGetter.GetDescString(elixirClone.Skill, 1));
                DescTexts[index].SetActive(true);

                ++index;
            }

            // 남은 텍스트는 비활성화 시킨다.
            for (int i = DescTexts.Length - 1; i > (index - 1); --i)
            {
                DescTexts[i].SetActive(false);
            }
        }
    }
}
