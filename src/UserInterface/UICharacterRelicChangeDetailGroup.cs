/*
 * Shows a side-by-side relic comparison in the relic change popup. A select event calls Compare,
 * which re-activates Rect and spawns two detail panels: one for the selected relic and one for the
 * selected character's PreviewRelicName. The panels are spawned without a parent and moved under
 * the arrow's parent one frame later. The selected relic's panel is placed as the first sibling. A
 * deselect event only hides Rect, which hides the panels with it; they are closed at the start of
 * the next Compare. LogicUpdate scrolls the details from the right stick, and the pad scroll icon
 * is shown for joystick input when the content is taller than the viewport.
 */
using Rewired;
using System.Collections.Generic;
using TMPro;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Resource;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 아이템 상세를 표시할 상위 그룹
    /// </summary>
    public class UICharacterRelicChangeDetailGroup : XBehaviour
    {
        // Public - Field
        public UICharacterRelicChangePopup Popup;
        public XCanvasGroup XCanvasGroup;
        public Transform Rect;
        public ScrollRect ScrollRect;
        public Scrollbar DetailsScrollbar;
        public Image ArrowImage;
        public Image ScrollPadShortcut;

        // Private - Field
        private List<UIRelicItemDetails> _compareRelicDetails = new List<UIRelicItemDetails>();

        // Core - XBehaviour
        public override void AutoGetComponents()
        {
            Popup = GetComponentInParent<UICharacterRelicChangePopup>();

            XCanvasGroup        = GetComponentInChildren<XCanvasGroup>();
            Rect                = this.FindComponent<Transform>("Rect");
            DetailsScrollbar    = GetComponentInChildren<Scrollbar>();

            ScrollRect = GetComponentInChildren<ScrollRect>();
            // The arrow lives inside Rect's content, so its parent is the layout container the
            // compare panels are moved into.
            ArrowImage = this.FindComponent<Image>("Rect/Relic Scroll View/Viewport/Content/Arrow");

            ScrollPadShortcut = this.FindComponent<Image>("Scroll Pad Shortcut");
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            // The select event passes the chosen relic name to Compare. The deselect event hides
            // the whole group.
            GlobalEvent<RelicNames>.Register(GlobalEventType.ITEM_RELIC_CHANGE_SELECT, Compare);
            GlobalEvent.Register(GlobalEventType.ITEM_RELIC_CHANGE_DESELECT, Clear);

            // A controller change re-checks whether the pad scroll icon should be visible.
            GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, RefreshPadScrollShortcut);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            // Each subscription is removed with the same event type and handler it was registered
            // with.
            GlobalEvent<RelicNames>.Unregister(GlobalEventType.ITEM_RELIC_CHANGE_SELECT, Compare);
            GlobalEvent.Unregister(GlobalEventType.ITEM_RELIC_CHANGE_DESELECT, Clear);

            GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, RefreshPadScrollShortcut);
        }

        /// <summary>
        /// A stick y beyond ±0.5 moves the scrollbar by deltaTime each frame, so holding it sweeps
        /// 0 to 1 in about one second. Input inside the dead zone leaves the scrollbar alone.
        /// </summary>
        public void LogicUpdate()
        {
            if (TSInputManager.Instance.RightPadMovement.y > 0.5f)
            {
                // A step can pass the end, e.g. 0.99 + 0.016 asks for 1.006; the else branch pins
                // the value to exactly 1 on the following frame.
                if (DetailsScrollbar.value < 1)
                    DetailsScrollbar.value += Time.deltaTime;
                else
                    DetailsScrollbar.value = 1;
            }
            else if (TSInputManager.Instance.RightPadMovement.y < -0.5f)
            {
                if (DetailsScrollbar.value > 0)
                    DetailsScrollbar.value -= Time.deltaTime;
                else
                    DetailsScrollbar.value = 0;
            }
        }

        /// <summary>
        /// 상세 정보를 모두 비활성화합니다.
        /// </summary>
        public void Clear()
        {
            Rect.gameObject.SetActive(false);
        }

        /// <summary>
        /// 선택한 아이템과 장비 장착중인 아이템의 일부 필드값을 비교한다.
        /// </summary>
        public void Compare(RelicNames currentItemName)
        {
            // Re-shows the group hidden by Clear before new panels are built.
            Rect.gameObject.SetActive(true);

            VCharacter selectCharacter = GameApp.GetSelectedCharacter();
            // The order matters: the selected relic is index 0 and ends up first in the layout,
            // followed by the character's preview relic.
            RelicNames[] compareRelics = new RelicNames[] { currentItemName, selectCharacter.Relic.PreviewRelicName };

            SpawnRelicDetails(compareRelics);
            RefreshPadScrollShortcut(TSInputManager.Instance.CurrentControllerType);
        }

        public void SpawnRelicDetails(RelicNames[] relicNames)
        {
            // Closes panels from a previous selection so that repeated selections don't stack
            // panels.
            DespawnRelicDetails();

            for (int i = 0; i < relicNames.Length; i++)
            {
                // Spawned with no parent. A null result or a non-relic details object is skipped,
                // so the list can end up with fewer entries than relicNames.
                var details = ResourcesManager.SpawnDetails(UIDetailsNames.RelicItem, null) as UIRelicItemDetails;

                if (details != null)
                {
                    details.Setup(relicNames[i], true);
                    _compareRelicDetails.Add(details);
                }
            }

            // Moving the panels into the layout is deferred to the next frame. SetLayoutParent
            // works on whatever the list holds at that point.
            CoroutineNextFrame(SetLayoutParent);
        }

        private void SetLayoutParent()
        {
            if (_compareRelicDetails.IsValid())
            {
                for (int i = 0; i < _compareRelicDetails.Count; i++)
                {
                    // SetParent keeps world scale by default, which can change localScale, so it
                    // is reset to one after each move.
                    _compareRelicDetails[i].transform.SetParent(ArrowImage.transform.parent);
                    _compareRelicDetails[i].transform.localScale = Vector3.one;
                }
                // SetParent appends each panel as the last child, so the selected relic's panel is
                // pulled to the front ahead of the arrow, while the second panel stays after it.
                _compareRelicDetails[0].transform.SetAsFirstSibling();
            }
        }

        public void DespawnRelicDetails()
        {
            if (_compareRelicDetails.IsValid())
            {
                for (int i = 0; i < _compareRelicDetails.Count; i++)
                {
                    // Each panel is closed before the list is emptied. Clearing the list only
                    // drops the references.
                    _compareRelicDetails[i].CloseWithFailure();
                }
                _compareRelicDetails.Clear();
            }
        }

        /// <summary>
        /// The parameter is not used; TryShowPadScrollShortcut reads the controller type from the
        /// input manager itself.
        /// </summary>
        private void RefreshPadScrollShortcut(ControllerType controllerType)
        {
            if (TryShowPadScrollShortcut())
            {
                ScrollPadShortcut.SetActive(true);
            }
            else
            {
                ScrollPadShortcut.SetActive(false);
            }
        }

        public bool TryShowPadScrollShortcut()
        {
            if (TSInputManager.Instance.CurrentControllerType != ControllerType.Joystick)
            {
                return false;
            }

            // Visible only when the content needs scrolling, e.g. content 900 high in a 600
            // viewport gives true, while equal heights give false.
            return ScrollRect.content.sizeDelta.y > ScrollRect.viewport.rect.height;
        }
    }
}
