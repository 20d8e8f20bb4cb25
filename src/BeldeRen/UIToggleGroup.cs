/*
 * Keeps an ordered list of UIToggle components with at most one selected, tracked by
 * _selectedIndex, where -1 means none. On start it numbers the toggles, deselects every one and
 * selects DefaultSelectIndex if TrySelect accepts it. After that, toggles and callers move the
 * selection through TrySelect and Select, and Select first deselects the previous toggle. Execute
 * plays the selected toggle's execute feedbacks, subject to OnlyOneSound, and raises
 * OnExecuteEvent after DelayTimeOfExecute. Index-based helpers pass lock, text and callback
 * registration on to the toggles and events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using ObmeRix;

namespace BeldeRen
{
    public class UIToggleGroup : XBehaviour
    {
        public List<UIToggle> ToggleList;
        public int DefaultSelectIndex;
        public float DelayTimeOfExecute;

        public UnityEvent<UIToggle> OnSelectEvent;
        public UnityEvent<UIToggle> OnExecuteEvent;

        public bool OnlyOneSound;

        private int _selectedIndex = -1;
        /// <summary>
        /// The first Execute sets this, and nothing in this class clears it. With OnlyOneSound,
        /// execute feedbacks therefore play on the first Execute only.
        /// </summary>
        private bool _isExcute;

        public int ToggleCount
        {
            get { return ToggleList.Count; }
        }

        public override void AutoGetComponents()
        {
            // Rebuilds the list from this object and its children, inactive ones included, in
            // hierarchy order. That order becomes each toggle's Index once IndexToggle runs.
            ToggleList.Clear();
            ToggleList.AddRange(this.GetComponentsInChildren<UIToggle>(true));
        }

        protected override void OnStart()
        {
            base.OnStart();

            IndexToggle();
            // Deselecting every toggle first puts all visuals in the unselected state, since only
            // the default toggle will receive Select.
            DeselectAll();

            if (TrySelect(DefaultSelectIndex))
            {
                Select(DefaultSelectIndex);
            }
        }

        /// <summary>
        /// Must run again whenever ToggleList changes, because toggles send their stored Index back
        /// to the group.
        /// </summary>
        public void IndexToggle()
        {
            if (ToggleList.IsValid())
            {
                for (int i = 0; i < ToggleList.Count; i++)
                {
                    ToggleList[i].Index = i;
                }
            }
        }

        public void Remove(UIToggle toggle)
        {
            if (toggle != null)
            {
                // Deactivates the toggle even when it is not in this list.
                toggle.SetActive(false);

                if (ToggleList.Contains(toggle))
                {
                    int removedIndex = ToggleList.IndexOf(toggle);
                    ToggleList.Remove(toggle);
                    // Keeps the selection on the same toggle without calling Select or Deselect.
                    // Removing the selected toggle leaves none selected, and the remaining
                    // toggles are re-indexed to their new positions.
                    if (removedIndex < _selectedIndex)
                    {
                        // For example, removing index 1 while 3 is selected moves the selection
                        // index to 2, which is the same toggle's new position.
                        _selectedIndex--;
                    }
                    else if (removedIndex == _selectedIndex)
                    {
                        _selectedIndex = -1;
                    }
                    IndexToggle();
                }
            }
        }

        /// <summary>
        /// Returns false for a negative index, an index at or past the end, and the currently
        /// selected index, so callers skip redundant Select calls.
        /// </summary>
        public bool TrySelect(int toggleIndex)
        {
            if (toggleIndex < 0)
            {
                return false;
            }
            else if (ToggleList.Count <= toggleIndex)
            {
                return false;
            }
            else if (_selectedIndex == toggleIndex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expects an index that TrySelect has already accepted. Order: the previous toggle
        /// deselects, the new one selects, _selectedIndex updates, and then OnSelectEvent receives
        /// the new toggle.
        /// </summary>
        public void Select(int toggleIndex)
        {
            if (_selectedIndex >= 0)
            {
                ToggleList[_selectedIndex].Deselect();
            }

            ToggleList[toggleIndex].Select();
            _selectedIndex = toggleIndex;

            if (OnSelectEvent != null)
            {
                OnSelectEvent.Invoke(ToggleList[_selectedIndex]);
            }
        }

        public void MovePrev(int value = 1)
        {
            // With nothing selected (-1), MovePrev never selects anything. Stepping past either
            // end is rejected, not wrapped: from 0, MovePrev gives -1 and nothing changes.
            int movePrevToggle = _selectedIndex - value;
            if (TrySelect(movePrevToggle))
            {
                Select(movePrevToggle);
            }
        }

        public void MoveNext(int value = 1)
        {
            // With nothing selected, MoveNext(1) gives 0 and selects the first toggle. From the
            // last index it gives Count, which TrySelect rejects.
            int moveNextToggle = _selectedIndex + value;
            if (TrySelect(moveNextToggle))
            {
                Select(moveNextToggle);
            }
        }

        public void DeselectAll()
        {
            for (int i = 0; i < ToggleList.Count; i++)
            {
                ToggleList[i].Deselect();
            }
        }

        public void Execute()
        {
            if (_selectedIndex < 0)
            {
                return;
            }
            else if (ToggleList.Count <= _selectedIndex)
            {
                return;
            }
            else if (ToggleList[_selectedIndex] == null)
            {
                return;
            }

            bool isPlaySound = TryPlaySound();
            if (isPlaySound)
            {
                if (ToggleList[_selectedIndex].ExecuteFeedbacks != null)
                {
                    ToggleList[_selectedIndex].ExecuteFeedbacks.PlayFeedbacks();
                }
            }

            // The callback reads _selectedIndex when it runs, not when Execute was called. If the
            // selection changes during the delay, the newly selected toggle is the one passed to
            // OnExecuteEvent.
            CoroutineNextTimer(DelayTimeOfExecute, () =>
            {
                CallExecuteCallback(ToggleList[_selectedIndex]);
            });

            _isExcute = true;
        }

        /// <summary>
        /// Returns false only when OnlyOneSound is set and an Execute has already happened.
        /// </summary>
        private bool TryPlaySound()
        {
            if (OnlyOneSound)
            {
                if (_isExcute == true)
                {
                    return false;
                }
            }

            return true;
        }

        public void Lock(int toggleIndex)
        {
            // Indices at or past the end are ignored; the same check guards Unlock, SetText and
            // ResetText.
            if (ToggleList.Count > toggleIndex)
            {
                ToggleList[toggleIndex].Lock();
            }
        }

        public void Unlock(int toggleIndex)
        {
            if (ToggleList.Count > toggleIndex)
            {
                ToggleList[toggleIndex].Unlock();
            }
        }

        public void SetText(int toggleIndex, string text)
        {
            if (ToggleList.Count > toggleIndex)
            {
                ToggleList[toggleIndex].SetText(text);
            }
        }

        public void ResetText(int toggleIndex)
        {
            if (ToggleList.Count > toggleIndex)
            {
                ToggleList[toggleIndex].ResetText();
            }
        }

        public void RegisterSelectCallback(UnityAction<UIToggle> callback)
        {
            OnSelectEvent.AddListener(callback);
        }

        public void UnregisterAllSelectCallback()
        {
            OnSelectEvent.RemoveAllListeners();
        }

        public void RegisterExecuteCallback(UnityAction<UIToggle> callback)
        {
            if (OnExecuteEvent != null)
            {
                OnExecuteEvent.AddListener(callback);
                Log.Info(LogTags.UI, "실행 이벤트를 등록합니다. {0}", this.GetHierarchyPath());
            }
        }

        public void UnregisterAllExecuteCallback()
        {
            if (OnExecuteEvent != null)
            {
                OnExecuteEvent.RemoveAllListeners();
            }
        }

        private void CallExecuteCallback(UIToggle toggle)
        {
            if (OnExecuteEvent != null)
            {
                OnExecuteEvent.Invoke(toggle);
            }
        }
    }
}
