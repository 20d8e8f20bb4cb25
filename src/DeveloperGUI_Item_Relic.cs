/*
 * Draws the relic acquire button. The relic is taken into the collection directly; when that
 * fails, a swap popup opens, and the relic is thrown on the ground if no swap is made.
 */
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    public partial class DeveloperGUI
    {
        private void ShowRelicButton(ItemNames itemName)
        {
            TSGUIEx.Button(Data, _acquireString, () =>
            {
                // The relic is found by the item's enum name.
                RelicNames relicName = TSEnumEx.ConvertTo<RelicNames>(itemName.ToString());
                if(Singleton<RelicCollectionManager>.Instance.TryTakeRelic(relicName) == false)
                {
                    Singleton<RelicCollectionManager>.Instance.SpawnRelicChangePopup(relicName, isSwappedRelic =>
                    {
                        if(isSwappedRelic == false)
                        {
                            Singleton<RelicCollectionManager>.Instance.ThrowGroundRelic(relicName);
                        }
                    });
                }
            });
        }
    }
}
