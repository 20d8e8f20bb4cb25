/*
 * The engraving popup's item slot: hovering shows the BlacksmithSalvage frame, and a right click
 * sends ITEM_ENGRAVING_UNASSINGED, which the engraving popup handles by clearing itself.
 */
namespace ObmeRix.UserInterface
{
    public class UIItemEngravingSlotTile : UIItemSlotTile
    {
        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            base.SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, this.transform, null);
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();
            BeldeRen.GlobalEvent.Send(GlobalEventType.ITEM_ENGRAVING_UNASSINGED);
        }
    }
}
