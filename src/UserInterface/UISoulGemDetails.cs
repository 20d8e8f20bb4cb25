/*
 * Fills a soul gem tooltip. Setup fades the group in, clones the gem's data and, when it is valid,
 * reads the selected character's owned count and sets the icon, name, count and description lines.
 * Two modes follow from isIngame. Outside the game, the count shows as "xN" and each stat value is
 * multiplied by it. In the game, the count is hidden and passed to the string getter alongside the
 * single-gem value.
 */
namespace ObmeRix.UserInterface
{
    using Data;
    using Resource;
    using BeldeRen;
    using UnityEngine.UI;

    public class UISoulGemDetails : UIDetails
    {
        public XCanvasGroup XCanvasGroup;
        public Image ItemIcon;
        public UILocalizedText NameText;
        public UILocalizedText CountText;
        public UILocalizedText[] DescTexts;

        /// <summary>
        /// Set by Setup and read by every Set method, so those methods must run after it.
        /// </summary>
        private SoulGemData _soulGemData;

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponent<XCanvasGroup>();
            ItemIcon = this.FindComponent<Image>("Rect/Item Image/Image");
            NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
            CountText = this.FindComponent<UILocalizedText>("Rect/Item Image/Image/Count Text");
            DescTexts = this.FindComponentsInChildren<UILocalizedText>("Rect/Description/Layout");
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (DescTexts.IsValid())
            {
                for (int i = 0; i < DescTexts.Length; i++)
                {
                    DescTexts[i].SetTextColor(TSColors.Description);
                }
            }
        }

        /// <summary>
        /// The fade runs before the validity check, so an invalid name still fades in while showing
        /// the previous gem's text.
        /// </summary>
        public void Setup(SoulGemNames soulGemName, bool isIngame = false)
        {
            XCanvasGroup.FadeIn(0.3f, 0);
            _soulGemData = JsonDataManager.FindSoulGemDataClone(soulGemName);

            if (_soulGemData.IsValid())
            {
                // The count is looked up by the gem name's string form.
                int soulGemCount = GameApp.GetSelectedCharacter().SoulGem.FindCount(_soulGemData.Name.ToString());

                SetItemIcon();
                SetNameText();
                SetCountText(soulGemCount, isIngame);
                SetDescriptionText(soulGemCount, isIngame);
            }
        }

        private void SetItemIcon()
        {
            ItemIcon.SetSprite(_soulGemData.Name.GetSpriteName());
        }

        private void SetNameText()
        {
            NameText.SetText(StringGetter.GetString(_soulGemData.Name));
        }

        private void SetCountText(int soulGemCount, bool isIngame)
        {
            if (isIngame)
            {
                CountText.ResetText();
                CountText.SetActive(false);
                return;
            }

            CountText.SetText($"x{soulGemCount}");
            CountText.SetActive(true);
        }

        /// <summary>
        /// Stat lines fill DescTexts in order until the first None stat, then the skill line
        /// follows, and all remaining slots are hidden. For example, stats [A, B, None] with a
        /// skill fill slots 0 and 1 with stats and slot 2 with the skill. Outside the game, a value
        /// of 1.5 with 4 gems shows 6.
        /// </summary>
        private void SetDescriptionText(int soulGemCount, bool isIngame)
        {
            int index = 0;

            for (int i = 0; i < _soulGemData.Stats.Length; i++)
            {
                if (_soulGemData.Stats[i] == StatNames.None)
                {
                    break;
                }

                float option;
                string desc;

                // 인 게임일 경우
                if (isIngame)
                {
                    option = _soulGemData.StatValues[i];
                    desc = StringGetter.GetItemOptionExpendString(_soulGemData.Stats[i], option, soulGemCount);
                }
                else
                {
                    option = _soulGemData.StatValues[i] * soulGemCount;
                    desc = StringGetter.GetItemOptionExpendString(_soulGemData.Stats[i], option);
                }

                // 기본 스탯 설명 일때, 띄어쓰기 지우기
                desc = UIDetailsString.GetBaseStatString(desc);
                DescTexts[index].SetText(desc);
                DescTexts[index].SetActive(true);
                index++;
            }

            if (_soulGemData.Skill != SkillNames.None)
            {
                // In the game, the skill description is at level 1; outside it, the owned count is
                // used as the level.
                if (isIngame)
                {
                    DescTexts[index].SetText(StringGetter.GetDescString(_soulGemData.Skill, 1));
                }
                else
                {
                    DescTexts[index].SetText(StringGetter.GetDescString(_soulGemData.Skill, soulGemCount));
                }
                DescTexts[index].SetActive(true);
                index++;
            }

            // 그 외 비활성화
            for (int i = DescTexts.Length - 1; i > index - 1; i--)
            {
                DescTexts[i].SetActive(false);
            }
        }
    }
}
