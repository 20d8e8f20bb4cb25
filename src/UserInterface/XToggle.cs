/*
 * Connects a Unity Toggle to an index-based XToggleGroup. Awake subscribes to the Toggle's
 * onValueChanged. Each change is then passed as ToggleIndex to the owning group first, and after
 * that to any callbacks registered here. Setup assigns the group and index and puts the Toggle
 * into the group's Unity ToggleGroup, which handles the mutual exclusion. Despawn returns the
 * object through ResourcesManager.
 */
using Lean.Pool;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {

    public class XToggle : XBehaviour, IPoolable {

        public Toggle Toggle;
        public XTextPro ToggleText;
        public XToggleGroup ToggleGroup;
        /// <summary>
        /// Stays -1 until Setup assigns a position in the group.
        /// </summary>
        public int ToggleIndex = -1;

        /// <summary>
        /// Multicast delegates: each Register call adds a handler, and each Unregister call drops
        /// every handler at once.
        /// </summary>
        private UnityAction<int> _toggleOnCallback;
        private UnityAction<int> _toggleOffCallback;

        public bool IsOn {
            // Write-only. Setting isOn raises onValueChanged when the value changes, so the group
            // and callbacks are notified. SetIsOnWithoutNotify is the silent path.
            set {
                if (Toggle != null) {
                    Toggle.isOn = value;
                }
            }
        }

        public override void AutoGetComponents() {
            Toggle = GetComponent<Toggle>();
            ToggleText = GetComponentInChildren<XTextPro>();
            ToggleGroup = this.FindFirstParentComponent<XToggleGroup>();
        }

        protected void Awake() {
            if (Toggle != null) {
                // Awake runs once per instance, so despawning and respawning does not add a second
                // listener.
                Toggle.onValueChanged.AddListener(OnToggleValueChanged);
            }
        }

        public void Setup(XToggleGroup group, int index) {
            ToggleGroup = group;
            ToggleIndex = index;

            if (Toggle != null && ToggleGroup != null) {
                // Joining the Unity ToggleGroup means that turning this toggle on switches the
                // group's other toggles off, and those raise their own off notifications.
                Toggle.group = ToggleGroup.Group;
            }
        }

        public void OnSpawn() {

        }

        public void OnDespawn() {

        }

        public void Despawn() {
            ResourcesManager.Despawn(gameObject);
        }

        public void SetText(string content) {
            if (ToggleText != null) {
                ToggleText.SetText(content);
            }
        }

        public void SetIsOnWithoutNotify(bool value) {
            if (Toggle != null) {
                // No listener runs, so the group's SelectedIndex and the callbacks are not updated
                // by this call.
                Toggle.SetIsOnWithoutNotify(value);
            }
        }

        private void OnToggleValueChanged(bool toggleValue) {
            if (toggleValue) {
                OnToggleOn();
            } else {
                OnToggleOff();
            }
        }

        protected virtual void OnToggleOn() {
            // The group is updated before the callbacks run, so callbacks already see the new
            // SelectedIndex.
            if (ToggleGroup != null) {
                ToggleGroup.OnToggleOn(ToggleIndex);
            }
            CallToggleOnCallback(ToggleIndex);
        }

        protected virtual void OnToggleOff() {
            if (ToggleGroup != null) {
                ToggleGroup.OnToggleOff(ToggleIndex);
            }
            CallToggleOffCallback(ToggleIndex);
        }

        public void RegisterToggleOnCallback(UnityAction<int> callback) {
            _toggleOnCallback += callback;
        }

        public void UnregisterToggleOnCallback() {
            // Removes every registered on-callback, not only one.
            _toggleOnCallback = null;
        }

        public void RegisterToggleOffCallback(UnityAction<int> callback) {
            _toggleOffCallback += callback;
        }

        public void UnregisterToggleOffCallback() {
            _toggleOffCallback = null;
        }

        private void CallToggleOnCallback(int value) {
            if (_toggleOnCallback != null) {
                _toggleOnCallback.Invoke(value);
            }
        }

        private void CallToggleOffCallback(int value) {
            if (_toggleOffCallback != null) {
                _toggleOffCallback.Invoke(value);
            }
        }
    }
}
