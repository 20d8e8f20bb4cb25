/*
 * Default-mode synergy element that adds a text listing the character's activating counts for the
 * synergy. When it is hovered while a joystick is active, it scrolls the list so that the newly
 * selected element stays in view. The vertical stick direction decides whether selection moved up
 * or down.
 */
using UnityEngine;

using Rewired;

using TMPro;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicSynergyElement : UICharacterRelicSynergy
    {
        public TextMeshProUGUI ActivatingCountsText;


        public override void AutoGetComponents()
        {
            ActivatingCountsText = this.FindComponent<TextMeshProUGUI>("Activating Counts Text");
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick)
            {
                RefreshScrollRectPositionToSelectElement();
            }
        }

        private void RefreshScrollRectPositionToSelectElement()
        {
            if (this.SynergyScroll == null)
            {
                return;
            }

            // The first element, SelectIndex 2200, sets the scroll bar to 1.
            if (SelectIndex == 2200)
            {
                SynergyScroll.Scroll.SetValue(1f);
            }

            //  Move up
            if (Singleton<TSInputManager>.Instance.PrimaryMovement.y > 0.8f)
            {
                float dis = 0f;
                int index = 0;

                index = GetChildIndex<TSUIPointerEvent>(transform.parent.gameObject, this);

                if (index > 0)
                {
                    // dis is the difference of absolute y positions; for example, this element at
                    // -300 and the previous one at -200 gives 100, and at index 0 dis stays 0.
                    dis = Mathf.Abs(anchoredPosition3D.y ) - Mathf.Abs(SynergyScroll.Elements[index - 1].anchoredPosition3D.y);
                }

                SynergyScroll.Scroll.MoveScrollbarUp(SynergyScroll.Scroll.ScrollMaxTopPoint, dis, anchoredPosition3D.y);
            }
            else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y < -0.8f)
            {
                float dis = 0f;
                int index = 0;

                index = GetChildIndex<TSUIPointerEvent>(transform.parent.gameObject, this);

                // The last element has no next sibling, so dis stays 0.
                if (index < SynergyScroll.Elements.Count - 1)
                {
                    dis = Mathf.Abs(SynergyScroll.Elements[index + 1].anchoredPosition3D.y) - Mathf.Abs(anchoredPosition3D.y);
                }

                SynergyScroll.Scroll.MoveScrollbarDown(Mathf.Abs(dis), anchoredPosition3D.y);
            }
        }

        public override void Setup(RelicSynergyNames synergyName)
        {
            base.Setup(synergyName);

            // Skipped when base.Setup found no valid synergy data.
            if (_data.IsValid())
            {
                SetActivatingCountText();
            }
        }

        //----------------------------------------------------------------------

        private void SetActivatingCountText()
        {
            var characterInfo = GameApp.GetSelectedCharacter();

            if (characterInfo != null)
            {
                string str = characterInfo.Relic.GetSynergyActivatingCountString(_data);
                ActivatingCountsText.SetText(str, true);
            }
        }
    }
}
