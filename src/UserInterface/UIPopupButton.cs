/*
 * A button that opens a named popup when clicked and can be hidden while a gamepad is in use. The
 * popup is stored twice, as the enum PopupName and as NameString, and the editor hooks copy
 * between the two. Awake registers the click callback only when PopupName is non-zero, and a click
 * asks the popup manager to open that popup. Visibility is set through the CanvasGroup alpha once
 * at start and again on each GAME_CONTROLLER_TYPE_CHANGED event.
 */
using UnityEngine;
using BeldeRen;
using Rewired;

namespace ObmeRix.UserInterface
{
    public class UIPopupButton : XBehaviour
    {
        //============================================================
        //  변수
        //============================================================
        //------------------------------------------------------------
        //  컴포넌트 
        //----------------------------------------------------------
        public CanvasGroup CanvasGroup;
        public UIPopupNames PopupName;
        /// <summary>
        /// NameString is the text form of PopupName, and OnValidate converts it back into the enum.
        /// </summary>
        public string NameString;
        public XButton Button;
        public bool HidePad;

        //============================================================
        //  컴포넌트 설정
        //============================================================
        //------------------------------------------------------------
        //  AutoGetComponents
        //----------------------------------------------------------
        public override void AutoGetComponents()
        {
            Button = GetComponent<XButton>();
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        //------------------------------------------------------------
        //  AutoSetting
        //----------------------------------------------------------
        public override void AutoSetting()
        {
            // A zero PopupName leaves NameString as it is, so an unset enum does not overwrite the
            // stored name.
            if (PopupName != 0)
            {
                NameString = PopupName.ToString();
            }
        }

        private void OnValidate()
        {
            // OnValidate runs in the editor whenever a serialized value changes, so PopupName is
            // rebuilt from NameString each time.
            TSEnumEx.ConvertTo(ref PopupName, NameString, false);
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

            GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, RefreshController);
        }

        //------------------------------------------------------------
        //  UnregisterGlobalEvent
        //----------------------------------------------------------
        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, RefreshController);
        }

        //------------------------------------------------------------
        //  OnStart
        //----------------------------------------------------------
        protected override void OnStart()
        {
            // The current controller type is applied once at start, because the event only reports
            // later changes.
            base.OnStart();

            // 초기화
            RefreshController(Singleton<TSInputManager>.Instance.CurrentControllerType);
        }

        //============================================================
        //  업데이트
        //============================================================
        //------------------------------------------------------------
        //  RefreshController
        //----------------------------------------------------------
        public void RefreshController(ControllerType controllerType)
        {
            // Alpha is reset to 1 first, so switching away from a joystick shows a hidden button
            // again. Only alpha changes here; the CanvasGroup's interactable and raycast settings
            // are not touched.
            CanvasGroup.alpha = 1.0f;

            if (controllerType == ControllerType.Joystick &&
                HidePad == true)
            {
                CanvasGroup.alpha = 0.0f;
            }
        }

        protected void Awake()
        {
            // With a zero PopupName no click callback is registered, so clicking the button has no
            // effect from this class. Button must already be set when Awake runs.
            if (PopupName != 0)
            {
                Button.RegisterOnClickUpCallback(OnClickButton);
            }
        }

        private void OnClickButton()
        {
            SetPopupPosition();
        }

        private void SetPopupPosition()
        {
            UIManager.Instance.PopupManager.OpenPopup(PopupName, null);
        }
    }
}
