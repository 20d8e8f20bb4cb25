/*
 * Draws the acquire button for essence items, which registers the essence on the character and
 * also places an essence item in the inventory or on the ground.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using BeldeRen;

namespace ObmeRix
{
    public partial class DeveloperGUI
    {
        #region Essence
        private void ShowEssenceButton(ItemData essenceItemData)
        {
            // The notice that an essence of the same kind replaces the earlier one is drawn in
            // Korean or English, chosen by Language.
            if(Language == LanguageNames.Korean)
            {
                TSGUIEx.SubContentLabel(Data, "같은 종류의 정수를 얻을 경우 이전 정수를 대체합니다.");
            }
            else
            {
                TSGUIEx.SubContentLabel(Data, "Replace the previous essence if you get an essence of the same kind.");
            }
            TSGUIEx.Button(Data, _acquireString, () =>
            {
                AcqurieEssenceItem(essenceItemData.Name);
            });
        }

        private void AcqurieEssenceItem(ItemNames essenceItemName)
        {
            // The essence is found by the item's enum name. The character receives it first, then
            // the item goes through TakeItem.
            EssenceNames essenceName = TSEnumEx.ConvertTo<EssenceNames>(essenceItemName.ToString());
            CharacterInfo.Essence.AddEssence(essenceName);

            VItem vItem = VItemGenerator.CreateEssence(essenceItemName);
            TakeItem(vItem);
        }
        #endregion
    }
}
