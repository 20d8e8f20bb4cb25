/*
 * Runs the row of sell-slot tiles in an NPC vendor window and keeps it in step with the selected
 * profile's Statistics list of items for sale. Open copies each stored item into the tile with the
 * same index. RefreshTiles runs on every ITEM_SELL global event: it shifts the row one tile to the
 * right, drops the item in the last tile and puts the new item in tile 0. LineUpTiles moves items
 * left into a gap after a tile empties. Each tile change is mirrored with RegisterItemForSale or
 * UnregisterItemForSale, so a tile's index and its stored slot index stay the same.
 */
using UnityEngine;
using BeldeRen;
using ObmeRix.Data.Game;
using ObmeRix.Data;

namespace ObmeRix.UserInterface
{
    public class UINPCSellGroup : XBehaviour
    {
        //============================================================
        //  변수
        //============================================================
        //------------------------------------------------------------
        //  컴포넌트
        //----------------------------------------------------------
        public UISellSlotTile[] Tiles;

        //------------------------------------------------------------
        //  프로퍼티
        //----------------------------------------------------------
        public VProfile ProfileInfo
        {
            get
            {
                return GameApp.GetSelectedProfile();
            }
        }
        public VCharacter CharacterInfo
        {
            get
            {
                return GameApp.GetSelectedCharacter();
            }
        }
        public UIInventoryPopup InventoryPopup
        {
            get
            {
                // Returns the inventory popup only while it is the one open on the right side, and
                // null otherwise.
                if (UIManager.Instance.PopupManager.RightPopupName == UIPopupNames.Inventory)
                {
                    return UIManager.Instance.PopupManager.RightPopup as UIInventoryPopup;
                }
                return null;
            }
        }

        //============================================================
        //  자동 설정
        //============================================================
        //------------------------------------------------------------
        //  AutoSetting
        //----------------------------------------------------------
        public override void AutoSetting()
        {
            // Tiles get consecutive navigation ids starting at 2100. With three tiles the ids are
            // 2100, 2101 and 2102, the left ids are 0, 2100 and 2101, and the right ids are 2101,
            // 2102 and 0.
            int SelectIndex = 2100;
            for (int i = 0; i < Tiles.Length; i++)
            {
                Tiles[i].SelectIndex = SelectIndex;

                if (i != 0)
                {
                    Tiles[i].SelectLeftIndex = SelectIndex - 1;
                }
                else
                {
                    // The first tile has no left neighbour and gets 0.
                    Tiles[i].SelectLeftIndex = 0;
                }

                if (i != Tiles.Length - 1)
                {
                    Tiles[i].SelectRightIndex = SelectIndex + 1;
                }
                else
                {
                    // The last tile has no right neighbour and gets 0.
                    Tiles[i].SelectRightIndex = 0;
                }

                // Every tile uses the same up id, 2006.
                Tiles[i].SelectUpIndex = 2006;

                SelectIndex++;
            }
        }

        //============================================================
        //  등록/해제
        //============================================================
        //------------------------------------------------------------
        //  RegisterGlobalEvent
        //----------------------------------------------------------
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            // Each ITEM_SELL event passes its item to RefreshTiles, which inserts it at the front
            // of the row.
            GlobalEvent<VItem>.Register(GlobalEventType.ITEM_SELL, RefreshTiles);
        }

        //------------------------------------------------------------
        //  UnregisterGlobalEvent
        //----------------------------------------------------------
        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_SELL, RefreshTiles);
        }

        //============================================================
        //  컴포넌트 설정
        //============================================================
        //------------------------------------------------------------
        //  AutoGetComponents
        //----------------------------------------------------------
        public override void AutoGetComponents()
        {
            Tiles = GetComponentsInChildren<UISellSlotTile>();
        }

        //============================================================
        //  업데이트
        //============================================================
        //------------------------------------------------------------
        //  Open
        //----------------------------------------------------------
        public void Open()
        {
            for (int i = 0; i < Tiles.Length; i++)
            {
                // Index is set before Assign so the tile knows which stored slot it mirrors, for
                // example when it unregisters itself after a purchase.
                Tiles[i].Index = i;

                if (ProfileInfo.Statistics.ContainsItemForSale(i))
                {
                    Tiles[i].Assign(ProfileInfo.Statistics.FindItemForSale(i));
                }
                else
                {
                    // An empty stored slot clears the tile, so leftovers from an earlier Open are
                    // not shown.
                    Tiles[i].Unassign();
                }
            }
        }

        //------------------------------------------------------------
        //  RefreshTiles
        //----------------------------------------------------------
        public void RefreshTiles(VItem itemInfo)
        {
            // The loop walks from the end so each item is copied into i + 1 only after that tile's
            // own item has moved on. Example: [A, B, C] first drops C at i = 2, then sets tile 2
            // to B and tile 1 to A, and the new item N in tile 0 gives [N, A, B].
            for (int i = Tiles.Length - 1; i >= 0; i--)
            {
                if (Tiles[i].IsAssigned)
                {
                    if (i == Tiles.Length - 1)
                    {
                        Tiles[i].Unassign();
                        // The last tile has nowhere to shift to, so its item leaves both the row
                        // and the stored list.
                        ProfileInfo.Statistics.UnregisterItemForSale(i);
                    }
                    else
                    {
                        // Only the destination tile is written here. Tile i is not cleared in this
                        // step.
                        Tiles[i + 1].Assign(Tiles[i].AssignedItemInfo);
                        ProfileInfo.Statistics.RegisterItemForSale(i + 1, Tiles[i].AssignedItemInfo);
                    }
                }
            }

            // The incoming item always goes into the first tile, both on screen and in the stored
            // list.
            Tiles[0].Assign(itemInfo);
            ProfileInfo.Statistics.RegisterItemForSale(0, itemInfo);
        }

        //------------------------------------------------------------
        //  LineUpTiles
        //----------------------------------------------------------
        public void LineUpTiles()
        {
            for (int i = 0; i < Tiles.Length; i++)
            {
                // Each empty tile is filled from its right neighbour, which moves the gap one tile
                // to the right. Example: [A, _, B, C] becomes [A, B, _, C] at i = 1 and then [A,
                // B, C, _] at i = 2. The last tile has no right neighbour and is skipped.
                if (Tiles[i].IsAssigned == false &&
                    i != Tiles.Length - 1)
                {
                    if (Tiles[i + 1].AssignedItemInfo == null)
                    {
                        // The loop stops at the first empty tile whose right neighbour is also
                        // empty, and any items further right stay where they are.
                        return;
                    }
                    Tiles[i].Assign(Tiles[i + 1].AssignedItemInfo);
                    ProfileInfo.Statistics.RegisterItemForSale(i, Tiles[i + 1].AssignedItemInfo);

                    Tiles[i + 1].Unassign();
                    ProfileInfo.Statistics.UnregisterItemForSale(i + 1);
                }
            }
        }
    }
}
