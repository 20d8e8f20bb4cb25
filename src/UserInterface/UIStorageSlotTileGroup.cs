/*
 * Lays out a grid of storage tiles and fills them from the selected profile's storage for one tab
 * type. AutoSetting gives each tile a select index counting up from 2000, plus left, right, up and
 * down neighbours for controller navigation, with rows ten tiles wide. Awake numbers the tiles by
 * array position as slot indexes. Refresh walks tiles and items together and assigns an item only
 * to the tile whose index matches its slot. Storage add, remove and refresh events all redraw the
 * tab currently chosen in the popup's tab controller.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIStorageSlotTileGroup : XBehaviour
    {
        public UIStorageSlotTile[] Tiles;
        public UIStoragePopup Popup;

        protected VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }

        public override void AutoSetting()
        {
            if (DataValidator.IsValid(Tiles))
            {
                // 2000 is also the select index that the storage tab selects for joystick users on
                // activation, so that selection lands on tile 0.
                var addNumber = 2000;

                for (var i = 0; i < Tiles.Length; i++)
                {
                    Tiles[i].SelectIndex = addNumber + i;

                    // 현재 라인의 왼쪽 끝 셀
                    if (Tiles[i].SelectIndex % 10 == 0)
                    {
                        // Because 2000 is a multiple of ten, SelectIndex % 10 equals i % 10; tiles
                        // 0, 10, 20 and so on get 0 instead of a left neighbour.
                        Tiles[i].SelectLeftIndex = 0;
                    }
                    else
                    {
                        Tiles[i].SelectLeftIndex = Tiles[i].SelectIndex - 1;
                    }

                    // 현재 라인의 오른쪽 끝 셀
                    if (i % 10 == 9)
                    {
                        // For example, tile 9 (select 2009) gets 0 on the right, while tile 8
                        // points to 2009.
                        Tiles[i].SelectRightIndex = 0;
                    }
                    else
                    {
                        Tiles[i].SelectRightIndex = Tiles[i].SelectIndex + 1;
                    }

                    // 아래쪽 라인
                    if (i <= 36)
                    {
                        // Tiles up to index 36 point ten below, so tile 36 points to 2046; tiles
                        // 37 and later get 0.
                        Tiles[i].SelectDownIndex = Tiles[i].SelectIndex + 10;
                    }
                    else
                    {
                        Tiles[i].SelectDownIndex = 0;
                    }

                    // 위쪽 라인
                    if (i > 9)
                    {
                        // Tiles from index 10 onward point ten above, so tile 12 points to 2002;
                        // the first row gets 0.
                        Tiles[i].SelectUpIndex = Tiles[i].SelectIndex - 10;
                    }
                    else
                    {
                        Tiles[i].SelectUpIndex = 0;
                    }
                }
            }
        }

        public override void AutoGetComponents()
        {
            Tiles = GetComponentsInChildren<UIStorageSlotTile>();
            Popup = GetComponentInParent<UIStoragePopup>();
        }

        public void Awake()
        {
            if (DataValidator.IsValid(Tiles))
            {
                for (var i = 0; i < Tiles.Length; i++)
                {
                    // This is the slot position that Refresh compares with each item's SlotIndex.
                    Tiles[i].Index = i;
                }
            }
        }

        #region 이벤트 등록

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<VItem>.Register(GlobalEventType.ITEM_STORAGE_ADD, OnAddStorageItem);
            GlobalEvent<VItem>.Register(GlobalEventType.ITEM_STORAGE_REMOVE, OnRemoveStorageItem);
            GlobalEvent.Register(GlobalEventType.ITEM_STORAGE_REFRESH, OnRefreshStorage);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_STORAGE_ADD, OnAddStorageItem);
            GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_STORAGE_REMOVE, OnRemoveStorageItem);
            GlobalEvent.Unregister(GlobalEventType.ITEM_STORAGE_REFRESH, OnRefreshStorage);
        }

        #endregion

        public void OnAddStorageItem(VItem itemInfo)
        {
            Refresh(Popup.TabGroupController.CurrentTabType);
        }

        public void OnRemoveStorageItem(VItem itemInfo)
        {
            Refresh(Popup.TabGroupController.CurrentTabType);
        }

        public void OnRefreshStorage()
        {
            Refresh(Popup.TabGroupController.CurrentTabType);
        }

        public void Refresh(ToggleSlotTypes toggleSlotType)
        {
            // Items are consumed in array order, so the walk expects them sorted by ascending
            // SlotIndex. For example, items in slots 1 and 3 fill tiles 1 and 3, and tiles 0, 2
            // and the rest are cleared.
            var items = ProfileInfo.Storage.GetItem(toggleSlotType);
            if (DataValidator.IsValid(items))
            {
                int j = 0;
                int itemCount = items.Length;

                for (var i = 0; i < Tiles.Length; i++)
                {
                    // Once every item has been placed, each remaining tile is cleared.
                    if (j == itemCount)
                    {
                        Tiles[i].Unassign();
                        continue;
                    }

                    if (Tiles[i].Index != items[j].SlotIndex)
                    {
                        Tiles[i].Unassign();
                        continue;
                    }

                    Tiles[i].Assign(items[j]);
                    j++;
                }
            }
            else
            {
                // When there are no valid items for this type, every tile is cleared.
                for (var i = 0; i < Tiles.Length; i++)
                {
                    Tiles[i].Unassign();
                }
            }
        }
    }
}
