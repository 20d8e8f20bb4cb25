/*
 * Holds the unique relic tile and its related images. Setup copies SelectFrameSizeDelta to the
 * tile, and the wearable-frame show and hide calls are forwarded to it.
 * UIRelicSlotTileGroupController calls Setup and reads Tile to set the tile's navigation indices
 * and Index.
 */
namespace ObmeRix.UserInterface
{
    using UnityEngine;

    using BeldeRen;
    using ObmeRix.Feedbacks;

    public class UIRelicUniqueTileGroupController : XBehaviour
    {
        public UIInventoryPopup Inventory;

        public UIRelicUniqueTile Tile;

        public XImage RedLightImage;

        public XImage CenterSlotBackground;

        public Vector2 SelectFrameSizeDelta;

        public TSFeedbacks UnlockFeedback;

        public override void AutoGetComponents()
        {
            this.Tile = base.GetComponentInChildren<UIRelicUniqueTile>();
            Inventory = this.FindFirstParentComponent<UIInventoryPopup>();
            RedLightImage = this.FindComponent<XImage>("#Rect/Unique Slot Tile/Unique Red Light Image");
            CenterSlotBackground = this.FindComponent<XImage>("#Rect/UniqueSlotBackgrond");
            UnlockFeedback = this.FindComponent<TSFeedbacks>("#Feedbacks/Unlock");
        }

        public void Setup()
        {
            this.Tile.SelectFrameSizeDelta = SelectFrameSizeDelta;
        }

        public void ShowWearableFrame()
        {
            this.Tile.ShowWearableFrame();
        }

        public void HideWearableFrame()
        {
            this.Tile.HideWearableFrame();
        }

        private void TriggerUnlockFeedback()
        {
            // The null-conditional call lets this run when no unlock feedback was found under
            // "#Feedbacks/Unlock".
            UnlockFeedback?.PlayFeedbacks();
        }
    }
}
