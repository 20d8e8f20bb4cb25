/*
 * Lists every runeword that has unblocked data as a vertical column of pooled UIRunewordElement
 * rows and tracks which row is selected. Setup spawns the rows only once and afterward just
 * refreshes their craftable state; the ITEM_BOOKOFRUNES_ITEM_UPGRADE event refreshes them the same
 * way. Selecting a row highlights it, unselects the rest, and pushes its controller index and
 * runeword name into the owning popup. The joystick stick moves the selection up or down one row
 * at a time, throttled by a short wait, and rows pressed directly call Select through their click
 * handler.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIBookOfRunesScroll : XBehaviour
    {
        public UIBookOfRunesPopup Popup;
        public RectTransform Content;

        public float PadMoveDistance = 50;

        /// <summary>
        /// Seconds left before the stick is read again. MoveIndex sets it to 0.2, so a held stick
        /// steps one row per wait rather than one row per frame.
        /// </summary>
        private float _currentInputWaitTime;
        private List<UIRunewordElement> _elements = new List<UIRunewordElement>();
        private int _maxElementsIndex;
        /// <summary>
        /// -1 means no row is selected. NextIndex, PreviousIndex and Select all treat -1 as a stop
        /// value.
        /// </summary>
        private int _selectIndex = -1;

        public override void AutoGetComponents()
        {
            Content = this.FindComponent<RectTransform>("Viewport/Content");
            Popup = GetComponentInParent<UIBookOfRunesPopup>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // An upgrade can change which runewords are craftable, so the rows' craftable icons
            // are rechecked.
            GlobalEvent<VItem>.Register(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, Refresh);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, Refresh);
        }

        public void Setup()
        {
            // Rows spawn only when the list is empty; Clear empties it so the next Setup spawns a
            // fresh set.
            if (_elements.IsInvalid())
                SpawnLegendaryElement();
            else
                Refresh();

            _maxElementsIndex = _elements.Count - 1;
            // The reset is needed because Select ignores a repeat of the current index. Without
            // it, reopening while row 0 was selected would skip the popup refresh.
            _selectIndex = -1;
            Select(0);
        }

        public void SpawnLegendaryElement()
        {
            ItemNames[] itemNames = GetLegendaryDesigns();

            if (itemNames.IsValidArray())
            {
                if (_elements.IsInvalid())
                {
                    for (int i = 0; i < itemNames.Length; i++)
                    {
                        // A null spawn is skipped, but i still advances, so the row keeps the
                        // position its runeword has in the design list.
                        UIRunewordElement element = ResourcesManager.SpawnPrefab<UIRunewordElement>("UIRunewordElement", Content);
                        if (element != null)
                        {
                            element.Setup(itemNames[i], this, i);
                            RefreshSelectIndexElement(element, i, itemNames.Length);
                            _elements.Add(element);
                        }
                    }
                }
            }
        }

        private ItemNames[] GetLegendaryDesigns()
        {
            // The rows follow the order of the ItemNames values. Names with no valid runeword
            // data, or whose data is blocked, are dropped.
            ItemNames[] itemNames = TSEnumEx.GetValues<ItemNames>(false);
            List<ItemNames> resultItemNames = new List<ItemNames>();

            for (int i = 0; i < itemNames.Length; i++)
            {
                var Data = JsonDataManager.FindRunewordData(itemNames[i]);
                if (Data.IsValid())
                {
                    if (!Data.IsBlock)
                        resultItemNames.Add(itemNames[i]);
                }
            }

            return resultItemNames.ToArray();
        }

        private void Refresh(VItem itemInfo)
        {
            Refresh();
        }

        private void Refresh()
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].RefreshCraftable();
            }
        }

        /// <summary>
        /// Gives rows consecutive controller indices starting at 500 and links them as a column.
        /// With 3 rows: 500 links down to 501; 501 links up to 500 and down to 502; 502 links up to
        /// 501. The first row has no up link, the last row has no down link, and every row's right
        /// link is 799.
        /// </summary>
        private void RefreshSelectIndexElement(UIRunewordElement element, int count, int maxCount)
        {
            element.ClearSelectIndex();
            element.SelectIndex = 500 + count;

            if (count < maxCount - 1)
                element.SelectDownIndex = element.SelectIndex + 1;

            if (count > 0)
                element.SelectUpIndex = element.SelectIndex - 1;

            element.SelectRightIndex = 799;
        }

        public void Clear()
        {
            if (_elements.IsValid())
            {
                for (int i = 0; i < _elements.Count; i++)
                {
                    _elements[i].Despawn();
                }

                // Despawned rows go back to the pool; clearing the list makes the next Setup spawn
                // again instead of refreshing.
                _elements.Clear();
            }
        }

        public void LogicUpdate()
        {
            if (_currentInputWaitTime > 0)
            {
                _currentInputWaitTime -= Time.deltaTime;
                return;
            }

            // Only joystick input is read here. A stick y above 0.8 moves up and below -0.8 moves
            // down; smaller tilts are ignored.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                if (Singleton<TSInputManager>.Instance.PrimaryMovement.y > 0.8f)
                {
                    MoveIndex(UIMoveArrow.Up);
                }
                else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y < -0.8f)
                {
                    MoveIndex(UIMoveArrow.Down);
                }
            }
        }

        private void MoveIndex(UIMoveArrow moveArrow)
        {
            switch (moveArrow)
            {
                case UIMoveArrow.Up:
                    PreviousIndex();
                    break;

                case UIMoveArrow.Down:
                    NextIndex();
                    break;
            }

            // The wait is set even when the move hits an end of the list, so pushing past the
            // first or last row is throttled too.
            _currentInputWaitTime = 0.2f;
        }
        private void NextIndex()
        {
            // Moving down does nothing when no row is selected or the last row is already
            // selected.
            if (_selectIndex == -1 || _selectIndex == _maxElementsIndex)
                return;

            int nextIndex = _selectIndex + 1;
            Select(nextIndex);
        }
        private void PreviousIndex()
        {
            if (_selectIndex <= 0)
                return;

            int previousIndex = _selectIndex - 1;
            Select(previousIndex);
        }

        public void Select(int index)
        {
            if (index == -1)
                return;

            if (_selectIndex == index)
                return;

            _selectIndex = index;

            // An index past the last row still updates _selectIndex, but then every row is
            // unselected and the popup is not refreshed.
            for (int i = 0; i < _elements.Count; i++)
            {
                if (i == index)
                {
                    _elements[i].Select();
                    Popup.CurrentSelectIndex = _elements[i].SelectIndex;
                    Popup.RuneContents.Refresh(_elements[i].Name);
                }
                else
                {
                    _elements[i].Unselect();
                }
            }
        }
    }
}
