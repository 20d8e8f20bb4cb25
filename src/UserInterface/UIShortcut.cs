using BeldeRen;
using ObmeRix.Resource;
using Rewired;
using TMPro;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Shows the key or pad button bound to ActionName as a TextMeshPro sprite glyph of the current
    /// controller. The glyph is redrawn when the object is enabled and when the controller type
    /// changes. ActionNameString is the action typed in the inspector; it names the action while
    /// ActionName is still None.
    /// </summary>
    public class UIShortcut : XBehaviour
    {
        public ActionNames ActionName;
        public string ActionNameString;
        public TextMeshProUGUI Text;

        public override void AutoGetComponents()
        {
            Text = GetComponentInChildren<TextMeshProUGUI>();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            Refresh();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, OnControllerTypeChanged);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, OnControllerTypeChanged);
        }

        private void OnControllerTypeChanged(ControllerType controllerType)
        {
            Refresh();
        }

        public void Refresh()
        {
            if (ActionName == ActionNames.None && !string.IsNullOrEmpty(ActionNameString))
            {
                TSEnumEx.ConvertTo(ref ActionName, ActionNameString, true);
            }

            if (Text == null)
            {
                return;
            }

            TSInputManager inputManager = Singleton<TSInputManager>.Instance;
            if (inputManager != null)
            {
                Text.spriteAsset = ResourcesManager.LoadSpriteAsset(inputManager.CurrentControllerType);
            }
            Text.text = ActionName.ConvertSpriteString();
        }
    }
}
