/*
 * A clickable filter entry that belongs to a filter group. Hovering spawns a select frame, and a
 * left or a right click both pass its filter type to the owning group's ClickEvent. Activate and
 * Deactivate toggle the check icon and broadcast a filter-refresh event carrying the type and the
 * new state. The type can be entered in the inspector as text, which is parsed into the enum
 * during validation.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIFilter : TSUIPointerEvent
    {
        #region Fields

        public UIFilterTypes Type;
        public string TypeString;
        public XImage CheckIcon;
        public XTextPro NameText;

        public int CurrentCount;
        public int MaxCount;

        #endregion Fields

        #region Property

        /// <summary>
        /// Must be assigned before any click, because both click handlers call it without a null
        /// check.
        /// </summary>
        public UIFilterGroup CategoryGroup { get; set; }
        public bool IsActivate { get; set; }

        #endregion Property

        public override void AutoGetComponents()
        {
            CheckIcon = this.FindComponent<XImage>("Check Icon");
            NameText = this.FindComponent<XTextPro>("Name Text");
        }

        private void OnValidate()
        {
            // Parses TypeString into Type whenever the component is validated in the editor.
            TSEnumEx.ConvertTo(ref Type, TypeString, false);
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithCraft, transform, null);
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            DespawnSelectSlotFrame();
        }

        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();

            CategoryGroup.ClickEvent(Type);
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();

            CategoryGroup.ClickEvent(Type);
        }

        public override void AutoNaming()
        {
            name = string.Format("UIFilter({0})", Type.ToString());
        }

        public virtual void Refresh()
        {
        }

        public virtual void Activate()
        {
            IsActivate = true;
            if (CheckIcon != null)
            {
                CheckIcon.SetActive(true);
            }

            // The event is sent on every call, even when the filter was already active, so
            // listeners can receive the same state twice.
            GlobalEvent<UIFilterTypes, bool>.Send(GlobalEventType.GAME_FILTER_REFRESH, Type, true);
        }

        public virtual void Deactivate()
        {
            IsActivate = false;
            if (CheckIcon != null)
            {
                CheckIcon.SetActive(false);
            }

            GlobalEvent<UIFilterTypes, bool>.Send(GlobalEventType.GAME_FILTER_REFRESH, Type, false);
        }

        public void RefreshSize()
        {
            // The new width is the icon width plus the name width, and the height is kept; for
            // example, a 20-wide icon and an 80-wide name give a width of 100. Both CheckIcon and
            // NameText must be set.
            rectTransform.sizeDelta = new Vector2(CheckIcon.rectTransform.sizeDelta.x + NameText.rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
        }
    }
}
