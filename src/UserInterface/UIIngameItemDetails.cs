/*
 * Fills an in-game item details panel from either an item instance or a bare item name, fading the
 * panel in and then rebuilding each section in a fixed order. Both Setup paths first call Clear.
 * Clear hides the name, grade and level texts and empties the stat blocks. It switches the
 * description and rune blocks on before clearing them, so their later refresh calls decide what
 * stays visible. The instance path stores ItemInfo and uses the instance's grade and level. The
 * name-only path takes its grade from the first entry of the item data's Grades and its level from
 * the item data.
 */
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIIngameItemDetails : UIItemDetails
    {
        public XCanvasGroup XCanvasGroup;

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponent<XCanvasGroup>();
        }

        public void Setup(VItem itemInfo)
        {
            // Delegates with no description values.
            Setup(itemInfo, null);
        }

        public void Setup(VItem itemInfo, string[] descValues)
        {
            // The panel starts fading in before its content is rebuilt in the same call.
            XCanvasGroup.FadeIn(0.3f, 0f);

            Clear();
            ItemInfo = itemInfo;
            // The item data is fetched by name here because RefreshRequiredLevel below reads its
            // Type.
            ItemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            SetDetailsBoxImage(itemInfo.Grade);
            RefreshStats();
            SetItemImage(itemInfo.Name);
            RefreshNameText(itemInfo);
            SetGradeAndSubCategoryText(itemInfo);
            RefreshRequiredLevel(ItemData.Type, ItemInfo.Level);
            RefreshRuneOptionText(itemInfo, false);
            RefreshDescriptionText(descValues);
            RefreshSubDescriptionText(itemInfo.Name);
            SetSellingPrice(itemInfo.Level, itemInfo.Grade);
            RefreshAvilableText();
        }

        public void Setup(ItemNames itemName)
        {
            Setup(itemName, null);
        }

        public void Setup(ItemNames itemName, string[] descValues)
        {
            XCanvasGroup.FadeIn(0.3f, 0f);

            Clear();
            ItemData = JsonDataManager.FindItemDataClone(itemName);
            // With no instance, the first entry of Grades supplies the grade for both the box
            // image and the selling price, so Grades must hold at least one entry.
            SetDetailsBoxImage(ItemData.Grades[0]);
            RefreshStats();
            SetItemImage(itemName);
            RefreshNameText(itemName);
            // This path resets the grade text instead of building it from an instance grade, and
            // it skips the rune option refresh.
            ResetGradeAndTypeText();
            RefreshRequiredLevel(ItemData.Type, ItemData.Level);
            RefreshDescriptionText(descValues);
            RefreshSubDescriptionText(itemName);
            SetSellingPrice(ItemData.Level, ItemData.Grades[0]);
            RefreshAvilableText();
        }

        /// <summary>
        /// Resets every section to a blank state so a reused panel shows nothing left over from the
        /// previous item.
        /// </summary>
        public void Clear()
        {
            NameText.SetActive(false);
            GradeAndSubCategoryText.SetActive(false);
            ItemLevelText.SetActive(false);
            BaseStats.Clear();
            Description.SetActive(true);
            Description.Clear();
            SubDescription.SetActive(true);
            SubDescription.Clear();
            CategoryDescription.SetActive(true);
            CategoryDescription.Clear();
            SubStats.Clear();
            RuneStat.SetActive(true);
            RuneStat.Clear();
            AvailableClassText.gameObject.SetActive(false);
        }
    }
}
