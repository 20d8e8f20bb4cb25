/*
 * Gamble NPC popup. On Open it sets up the gamble item group with the profile's item level for its
 * highest difficulty, writes that level into the header text, and opens the sell group. The level
 * is read from the selected profile each time it is needed.
 */
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIGamblePopup : UINPCPopup
    {
        /// <summary> 갬블 레벨 텍스트 </summary>
        public UILocalizedText MaxItemLevelText;

        /// <summary> 갬블 아이템 그룹 </summary>
        public UIGambleItemGroup GambleItems;

        /// <summary> 판매 그룹 </summary>
        public UINPCSellGroup SellGroup;

        protected ObmeRix.Data.Game.VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }

        /// <summary>
        /// Reads ProfileInfo without a null check, so a selected profile has to exist whenever this
        /// is read.
        /// </summary>
        private int ItemLevelByMaxDifficulty { get { return ProfileInfo.GetItemLevelByMaxDifficulty(); } }

        public override void AutoGetComponents()
        {
            GambleItems = base.GetComponentInChildren<UIGambleItemGroup>();
            SellGroup = base.GetComponentInChildren<UINPCSellGroup>();
            MaxItemLevelText = BeldeRen.TSComponentEx.FindComponent<UILocalizedText>(this, "Rect/Max Item Level Text");
        }

        /// <summary>
        /// Base Open runs first; the items then get their level before the text and the sell group
        /// are set.
        /// </summary>
        public override void Open()
        {
            base.Open();

            SetupItems();
            SetGamebleLevelText();
            OpenSellGroup();
        }

        private void SetupItems()
        {
            if (GambleItems != null)
            {
                GambleItems.Setup(ItemLevelByMaxDifficulty);
            }
        }

        private void SetGamebleLevelText()
        {
            if (MaxItemLevelText != null)
            {
                // This is a localized format string, and string.Format fills it with the level as
                // argument 0.
                string textString = ObmeRix.Data.JsonDataManager.FindStringClone("MaxItemLevel");
                string buffString = string.Format(textString, ItemLevelByMaxDifficulty);
                MaxItemLevelText.SetText(buffString);
            }
        }

        private void OpenSellGroup()
        {
            if (SellGroup != null)
            {
                SellGroup.Open();
            }
        }
    }
}
