/*
 * Sets up the normal relic tiles and the unique relic tile and gives them directional selection
 * indices. Setup clears the tiles and, with a character selected, numbers the tiles by array
 * position and passes the size values down. AutoSetting and the GAME_TOGGLE_REFRESH event choose
 * between the default layout and the rune-tab variant. The rune-tab variant only changes where the
 * normal tiles go on a down move. UnequipRelic removes a relic from the selected character's relic
 * data by SID.
 */
using UnityEngine;

using BeldeRen;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Feedbacks;

namespace ObmeRix.UserInterface
{
    public class UIRelicSlotTileGroupController : BeldeRen.XBehaviour
    {
        public UIInventoryPopup Inventory;
        public UIRelicUniqueTileGroupController UniqueController;

        public UIRelicSlotTile[] RelicSlotTiles;
        public Vector2 SelectSizeDelta;

        public Vector3 CenterPosition;
        public UIRelicSlotTile SelectTile;

        public TSFeedbacks UnlockFeedback;

        public override void AutoGetComponents()
        {
            Inventory = this.FindFirstParentComponent<UIInventoryPopup>();
            UniqueController = this.FindComponent<UIRelicUniqueTileGroupController>("#UniqueSlotField");
            RelicSlotTiles = this.FindComponentsInChildren<UIRelicSlotTile>("#RelicSlotField");
            UnlockFeedback = this.FindComponent<TSFeedbacks>("#Feedbacks/Unlock");
        }
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<ToggleSlotTypes>.Register(GlobalEventType.GAME_TOGGLE_REFRESH, RefreshTab);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<ToggleSlotTypes>.Unregister(GlobalEventType.GAME_TOGGLE_REFRESH, RefreshTab);
        }

        /// <summary>
        /// The rune tab only redirects down moves to 64, the SelectIndex UIInvenRuneGroup gives its
        /// first rune field; any other tab restores the full default layout.
        /// </summary>
        private void RefreshTab(ToggleSlotTypes type)
        {
            if (type == ToggleSlotTypes.Rune)
            {
                SetRuneTabPadMoveIndex();
            }
            else
            {
                SetDefaultPadMoveIndex();
            }
        }

        public override void AutoSetting()
        {
            SetDefaultPadMoveIndex();
        }

        /// <summary>
        /// Indices run from 11 upward in array order, with 13 given to the unique tile, so normal
        /// tiles get 11, 12, 14, 15 and so on. Index 11 gets left 0, and indices up to 14 point
        /// right to the next index. Up is 4 for indices up to 13 and 9 beyond. Down is +13 for 11
        /// and 12, +10 for the last tile and +11 otherwise, so with four tiles index 14 gets down
        /// 25.
        /// </summary>
        public void SetDefaultPadMoveIndex()
        {
            int index = 11;

            for (int i = 0; i < RelicSlotTiles.Length; ++i)
            {
                // Index 13 goes to the unique tile (left 12, right 14, down 23, up 5); it is
                // reached only when there are at least three normal tiles.
                if (index == 13)
                {
                    UniqueController.Tile.SelectIndex = index;
                    UniqueController.Tile.SelectLeftIndex = index - 1;
                    UniqueController.Tile.SelectRightIndex = index + 1;
                    UniqueController.Tile.SelectDownIndex = index + 10;
                    UniqueController.Tile.SelectUpIndex = 5;
                    ++index;
                }

                RelicSlotTiles[i].SelectIndex = index;

                if (RelicSlotTiles[i].SelectIndex <= 14)
                {
                    RelicSlotTiles[i].SelectRightIndex = index + 1;
                }

                if (RelicSlotTiles[i].SelectIndex > 11)
                {
                    RelicSlotTiles[i].SelectLeftIndex = index - 1;
                }
                else
                {
                    RelicSlotTiles[i].SelectLeftIndex = 0;
                }

                if (RelicSlotTiles[i].SelectIndex <= 13)
                {
                    RelicSlotTiles[i].SelectUpIndex = 4;
                }
                else if (RelicSlotTiles[i].SelectIndex <= 13)
                {
                    RelicSlotTiles[i].SelectUpIndex = 4;
                }
                else
                {
                    RelicSlotTiles[i].SelectUpIndex = 9;
                }

                if (index <= 12)
                {
                    RelicSlotTiles[i].SelectDownIndex = index + 13;
                }
                else if (i + 1 == RelicSlotTiles.Length)
                {
                    RelicSlotTiles[i].SelectDownIndex = index + 10;
                }
                else
                {
                    RelicSlotTiles[i].SelectDownIndex = index + 11;
                }

                ++index;
            }
        }

        /// <summary>
        /// Same numbering from 11, but 17 is reserved for the unique tile, whose right is set to
        /// 100. Indices up to 22 point right to the next index, and every normal tile gets up and
        /// down 0.
        /// </summary>
        public void SetUnlockPadMoveIndex()
        {
            int index = 11;

            for (int i = 0; i < RelicSlotTiles.Length; ++i)
            {
                if (index == 17)
                {
                    UniqueController.Tile.SelectIndex = index;
                    UniqueController.Tile.SelectLeftIndex = index - 1;
                    UniqueController.Tile.SelectRightIndex = 100;
                    ++index;
                }

                RelicSlotTiles[i].SelectIndex = index;

                if (RelicSlotTiles[i].SelectIndex <= 22)
                {
                    RelicSlotTiles[i].SelectRightIndex = index + 1;
                }

                if (RelicSlotTiles[i].SelectIndex > 11)
                {
                    RelicSlotTiles[i].SelectLeftIndex = index - 1;
                }

                RelicSlotTiles[i].SelectUpIndex = 0;
                RelicSlotTiles[i].SelectDownIndex = 0;

                ++index;
            }
        }

        /// <summary>
        /// Changes only SelectDownIndex; the other directions keep whatever the last default layout
        /// set.
        /// </summary>
        private void SetRuneTabPadMoveIndex()
        {
            for (int i = 0; i < RelicSlotTiles.Length; ++i)
            {
                RelicSlotTiles[i].SelectDownIndex = 64;
            }
        }

        public void Setup()
        {
            Clear();

            if (GameApp.GetSelectedCharacter() != null)
            {
                for (int i = 0; i < RelicSlotTiles.Length; ++i)
                {
                    RelicSlotTiles[i].Setup(i);
                    RelicSlotTiles[i].SelectFrameSizeDelta = SelectSizeDelta;
                }

                UniqueController.Setup();
                // The unique tile's Index becomes the last normal tile's index (Length - 1), set
                // after UniqueController.Setup copies the frame size.
                UniqueController.Tile.Index = RelicSlotTiles.Length - 1;
            }
        }

        public void Clear()
        {
            for (int i = 0; i < RelicSlotTiles.Length; ++i)
            {
                if (!RelicSlotTiles[i].IsAssigned)
                {
                    RelicSlotTiles[i].Unassign();
                }
            }
            // The unique tile is unassigned on every Clear, whatever its state.
            UniqueController.Tile.Unassign();
        }

        public void BreakNormalButton(int index)
        {
        }

        #region +==== Unequip (착용해제) ====+

        /// <summary>
        /// Only the character's relic data changes; tiles are left as they are, so
        /// UIRelicUniqueTile clears its own tile after calling this.
        /// </summary>
        public void UnequipRelic(SID itemSID)
        {
            VCharacter characterData = GameApp.GetSelectedCharacter();
            if (characterData != null)
            {
                characterData.Relic.UnregisterRelic(itemSID);
            }
        }

        #endregion
    }
}
