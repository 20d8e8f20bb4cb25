/*
 * Tracks a list of XToggles by index together with which one is currently on. AutoGetComponents
 * collects the child toggles and the Unity ToggleGroup, and AutoSetting numbers them by list
 * position. SpawnToggle appends a pooled toggle with the next index. DespawnToggle removes an
 * entry, renumbers the toggles after it and shifts SelectedIndex to match. The toggles call
 * OnToggleOn and OnToggleOff, which update SelectedIndex and raise the UnityEvents only on an
 * actual change.
 */
using System.Collections.Generic;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {

    /// <summary>
    /// A concrete subclass, so the int event can be serialized and edited in the inspector.
    /// </summary>
    [System.Serializable]
    public class ToggleGroupEvent : UnityEvent<int> { }

    public class XToggleGroup : XBehaviour {

        public ToggleGroup Group;
        public List<XToggle> Toggles = new List<XToggle>();
        /// <summary>
        /// -1 when no toggle is on.
        /// </summary>
        public int SelectedIndex = -1;
        public ToggleGroupEvent OnToggleOnEvent;
        public ToggleGroupEvent OnToggleOffEvent;

        public override void AutoGetComponents() {
            Group = GetComponent<ToggleGroup>();
            Toggles.Clear();
            Toggles.AddRange(GetComponentsInChildren<XToggle>());
        }

        public override void AutoSetting() {
            if (Toggles != null && Toggles.Count > 0) {
                for (int i = 0; i < Toggles.Count; i++) {
                    // Each toggle's index equals its list position: three children get 0, 1 and 2.
                    Toggles[i].Setup(this, i);
                }
            }
        }

        public virtual XToggle SpawnToggle(string togglePrefabName) {
            XToggle toggle = ResourcesManager.SpawnPrefab<XToggle>(togglePrefabName, transform);
            if (toggle != null) {
                toggle.localPosition = Vector3.zero;
                // The index is the count before adding, so with 2 toggles the new one gets index
                // 2. If the spawn fails, null is returned and the list is left unchanged.
                toggle.Setup(this, Toggles.Count);
                Toggles.Add(toggle);
            }
            return toggle;
        }

        public void DespawnToggle(int toggleIndex) {
            if (Toggles.Count > toggleIndex) {
                // Drops the list entry (the caller returns the object to the pool) and renumbers
                // later toggles so their ToggleIndex matches their new list position.
                Toggles.RemoveAt(toggleIndex);
                for (int i = toggleIndex; i < Toggles.Count; i++) {
                    Toggles[i].Setup(this, i);
                }
                // With toggles 0–3 and SelectedIndex 3, despawning 1 renumbers the rest to 0–2 and
                // SelectedIndex becomes 2. Despawning the selected toggle sets -1 without raising
                // the off event.
                if (SelectedIndex == toggleIndex) {
                    SelectedIndex = -1;
                } else if (SelectedIndex > toggleIndex) {
                    SelectedIndex--;
                }
            }
        }

        public void OnToggleOn(int index) {
            // A repeated on for the already-selected index raises nothing.
            if (SelectedIndex != index) {
                SelectedIndex = index;
                CallOnToggleOnEvent(index);
            }
        }

        public void OnToggleOff(int index) {
            // An off for any index other than the selected one is ignored.
            if (SelectedIndex == index) {
                SelectedIndex = -1;
                CallOnToggleOffEvent(index);
            }
        }

        public void RegisterOnToggleOnEvent(UnityAction<int> action) {
            // Does nothing when the event field is null, as do the other register, unregister and
            // raise helpers.
            if (OnToggleOnEvent != null) {
                OnToggleOnEvent.AddListener(action);
            }
        }

        public void UnregisterOnToggleOnEvent(UnityAction<int> action) {
            if (OnToggleOnEvent != null) {
                OnToggleOnEvent.RemoveListener(action);
            }
        }

        private void CallOnToggleOnEvent(int index) {
            if (OnToggleOnEvent != null) {
                OnToggleOnEvent.Invoke(index);
            }
        }

        public void RegisterOnToggleOffEvent(UnityAction<int> action) {
            if (OnToggleOffEvent != null) {
                OnToggleOffEvent.AddListener(action);
            }
        }

        public void UnregisterOnToggleOffEvent(UnityAction<int> action) {
            if (OnToggleOffEvent != null) {
                OnToggleOffEvent.RemoveListener(action);
            }
        }

        private void CallOnToggleOffEvent(int index) {
            if (OnToggleOffEvent != null) {
                OnToggleOffEvent.Invoke(index);
            }
        }
    }
}
