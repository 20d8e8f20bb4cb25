/*
 * Abstract base for a group of buttons that sits next to a UIShortcutGroup, with subclasses
 * supplying Setup and RegisterButton. AutoGetComponents fills ShortcutGroup and Buttons from the
 * children. Awake then calls RegisterButton, so a subclass's button wiring runs when Unity wakes
 * the object.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public abstract class UIChangeInputGroup : XBehaviour
    {
        //============================================================
        //  변수
        //============================================================
        //------------------------------------------------------------
        //  컴포넌트 
        //----------------------------------------------------------
        public UIShortcutGroup ShortcutGroup;
        public XButton[] Buttons;

        //------------------------------------------------------------
        //  Setup
        //----------------------------------------------------------
        public abstract void Setup();

        //------------------------------------------------------------
        //  RegisterButton
        //----------------------------------------------------------
        public abstract void RegisterButton();

        //============================================================
        //  컴포넌트 설정
        //============================================================
        //------------------------------------------------------------
        //  AutoGetComponents
        //----------------------------------------------------------
        public override void AutoGetComponents()
        {
            ShortcutGroup = GetComponentInChildren<UIShortcutGroup>();
            // This overload skips inactive children, so buttons that are disabled when this runs
            // are not collected.
            Buttons = GetComponentsInChildren<XButton>();
        }

        protected void Awake()
        {
            // RegisterButton runs from Awake, so anything it reads, such as Buttons, has to be set
            // already when the object wakes.
            RegisterButton();
        }
    }
}
