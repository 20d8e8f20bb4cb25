using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// Gamepad and key selection over the popups' pointer elements. The elements of the open
    /// popups are registered under their SelectIndex; one of them is the current selection.
    /// Selecting an element sends it OnPointerEnter and the one before OnPointerExit, as the mouse
    /// would. Each frame the UI move buttons go to the current element's Select*Index neighbour,
    /// UISubmit clicks it with the left button and UISubmit2 with the right. An element that is
    /// not active in the hierarchy (a hidden group, a closed popup) cannot be selected.
    /// </summary>
    public class UIPopupSelectController : XBehaviour
    {
        private readonly Dictionary<int, TSUIPointerEvent> _pointerEvents = new Dictionary<int, TSUIPointerEvent>();

        /// <summary>
        /// SelectIndex of the current selection; 0 when nothing is selected.
        /// </summary>
        public int CurrentIndex { get; private set; }

        private TSUIPointerEvent CurrentPointerEvent
        {
            get { return Find(CurrentIndex); }
        }

        #region Register

        /// <summary>
        /// Adds the elements under their SelectIndex, replacing what held that index. Elements
        /// numbered 0 are left out.
        /// </summary>
        public void RegisterActivatePointerEvents(TSUIPointerEvent[] pointerEvents)
        {
            for (int i = 0; i < pointerEvents.Length; i++)
            {
                Register(pointerEvents[i]);
            }
        }

        /// <summary>
        /// Registers the element again after its SelectIndex changed; its old index is freed.
        /// </summary>
        public void RefreshActivatePointerEvent(TSUIPointerEvent pointerEvent)
        {
            List<int> oldIndices = new List<int>();
            foreach (KeyValuePair<int, TSUIPointerEvent> pair in _pointerEvents)
            {
                if (pair.Value == pointerEvent && pair.Key != pointerEvent.SelectIndex)
                {
                    oldIndices.Add(pair.Key);
                }
            }

            for (int i = 0; i < oldIndices.Count; i++)
            {
                _pointerEvents.Remove(oldIndices[i]);
            }

            Register(pointerEvent);
        }

        private void Register(TSUIPointerEvent pointerEvent)
        {
            if (pointerEvent.SelectIndex != 0)
            {
                _pointerEvents[pointerEvent.SelectIndex] = pointerEvent;
            }
        }

        /// <summary>
        /// Registers the elements and selects index.
        /// </summary>
        public void Open(int index, TSUIPointerEvent[] pointerEvents)
        {
            RegisterActivatePointerEvents(pointerEvents);
            Select(index);
        }

        /// <summary>
        /// Like Open, for elements that were numbered again since they were registered.
        /// </summary>
        public void RefreshOpen(int index, TSUIPointerEvent[] pointerEvents)
        {
            for (int i = 0; i < pointerEvents.Length; i++)
            {
                RefreshActivatePointerEvent(pointerEvents[i]);
            }

            Select(index);
        }

        /// <summary>
        /// Drops the selection and every registered element.
        /// </summary>
        public void Clear()
        {
            Deselect(CurrentIndex);
            _pointerEvents.Clear();
            CurrentIndex = 0;
        }

        #endregion

        #region Select

        public void Select(ItemSlotIdNames slotIdName)
        {
            Select((int)slotIdName);
        }

        /// <summary>
        /// An index with no selectable element leaves the selection as it is.
        /// </summary>
        public void Select(int index)
        {
            TSUIPointerEvent pointerEvent = Find(index);
            if (!IsSelectable(pointerEvent))
            {
                Log.Info(LogTags.UI_SelectEvent, "선택할 수 있는 이벤트가 없습니다. {0}", index);
                return;
            }

            if (index != CurrentIndex)
            {
                Deselect(CurrentIndex);
            }

            CurrentIndex = index;
            pointerEvent.OnPointerEnter();
        }

        public void Deselect(int index)
        {
            TSUIPointerEvent pointerEvent = Find(index);
            if (pointerEvent != null)
            {
                pointerEvent.OnPointerExit();
            }

            if (index == CurrentIndex)
            {
                CurrentIndex = 0;
            }
        }

        private TSUIPointerEvent Find(int index)
        {
            if (index == 0)
            {
                return null;
            }

            TSUIPointerEvent pointerEvent;
            if (_pointerEvents.TryGetValue(index, out pointerEvent) && pointerEvent != null)
            {
                return pointerEvent;
            }
            return null;
        }

        private static bool IsSelectable(TSUIPointerEvent pointerEvent)
        {
            return pointerEvent != null && pointerEvent.gameObject.activeInHierarchy;
        }

        #endregion

        #region Update

        /// <summary>
        /// Called by UIPopupManager every frame after the popups have updated. At most one move
        /// happens per frame, checked up, down, left, right.
        /// </summary>
        public void LogicUpdate()
        {
            TSUIPointerEvent current = CurrentPointerEvent;
            if (!IsSelectable(current))
            {
                return;
            }

            TSInputManager input = Singleton<TSInputManager>.Instance;
            if (input.UIMoveUpButton.CheckState(ButtonStates.ButtonDown))
            {
                Move(current.SelectUpIndex);
            }
            else if (input.UIMoveDownButton.CheckState(ButtonStates.ButtonDown))
            {
                Move(current.SelectDownIndex);
            }
            else if (input.UIMoveLeftButton.CheckState(ButtonStates.ButtonDown))
            {
                Move(current.SelectLeftIndex);
            }
            else if (input.UIMoveRightButton.CheckState(ButtonStates.ButtonDown))
            {
                Move(current.SelectRightIndex);
            }
            else if (input.UISubmitButton.CheckState(ButtonStates.ButtonDown))
            {
                current.OnPointerClickLeft();
            }
            else if (input.UISubmit2Button.CheckState(ButtonStates.ButtonDown))
            {
                current.OnPointerClickRight();
            }
        }

        private void Move(int index)
        {
            if (index != 0)
            {
                Select(index);
            }
        }

        #endregion
    }
}
