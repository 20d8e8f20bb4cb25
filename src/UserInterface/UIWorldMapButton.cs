/*
 * Button for one area on the world map popup. Setup stores the popup contents. It must run before
 * hover or click, because Select and right click use that reference. Setup marks the current area,
 * chooses the locked or unlocked icon from the visited state, and colors the name, with green for
 * the next area. Hovering swaps in the hover sprites, and under joystick control hovering also
 * selects. Selection shows the frame with a pulsing scale tween and fills the popup's area card. A
 * click sends the area event only when the area's enum value does not exceed the next area's
 * value.
 */
using DG.Tweening;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {
    public class UIWorldMapButton : TSUIPointerEvent {
        public AreaNames AreaName;
        /// <summary>
        /// Chooses the sprite names used for the icon, the hover icon and the frame.
        /// </summary>
        public MapIconTypes MapType;

        public RectTransform TrackIconPoint;
        public UILocalizedText AreaNameText;
        public Image AreaIcon;
        public Image AreaFrameIcon;
        public XImage BossIcon;

        /// <summary>
        /// 현재 구역인가.
        /// </summary>
        public bool IsCurrent { get; set; }

        public int Index { get; set; }
        public bool IsSelect { get; set; }

        /// <summary>
        /// Set by Setup. Select and right click dereference it.
        /// </summary>
        private UIWorldContents _popup;

        /// <summary>
        /// Fetched again on each access, rather than cached.
        /// </summary>
        private VProfile ProfileInfo => GameApp.GetSelectedProfile();
        /// <summary>
        /// String form of AreaName; OnValidate converts it into the enum.
        /// </summary>
        public string NameString;

        public override void AutoGetComponents() {
            Clickable = GetComponent<UIClickable>();
            AreaIcon = this.FindComponent<Image>("#Rect/Area Icon");
            AreaFrameIcon = this.FindComponent<Image>("#Rect/Area Frame Icon");
            AreaNameText = this.FindComponent<UILocalizedText>("#Rect/LayoutGroup/Area Name");
            TrackIconPoint = this.FindComponent<RectTransform>("#Rect/TrackIconPoint");
            BossIcon = this.FindComponent<XImage>("#Rect/Boss Icon");
        }

        private Tween _frameTween;

        protected override void Awake() {
            base.Awake();
            // Built once in Awake: it scales the frame to 1.2 over 0.5 seconds, linearly, looping
            // forever back and forth. StartAnimationFrame only calls Play on this tween.
            _frameTween = AreaFrameIcon.transform.DOScale(1.2f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }

        public override void AutoNaming() {
            this.name = this.AreaName.ToString();

            AreaNameText.SetText(AreaName.ToString());
        }

        private void OnValidate() {
            TSEnumEx.ConvertTo(ref AreaName, NameString);
        }

        public override void OnPointerEnter() {
            base.OnPointerEnter();

            MouseOverAreaIcon();

            // With a joystick, hovering acts as selecting. With a mouse, selection needs a click.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                Select();
            }
        }

        public override void OnPointerExit() {
            base.OnPointerExit();

            RefreshAreaIcon();

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                Deselect();
            }
        }

        public override void OnPointerClickLeft() {
            base.OnPointerClickLeft();
            ClickEvent();
        }

        public override void OnPointerClickRight() {
            // Right clicks are ignored while the player marker is moving on the map.
            if (_popup.WorldMapPopup.IsMovingPlayer) {
                return;
            }

            base.OnPointerClickRight();

            // A right click acts only under joystick control.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                ClickEvent();
            }
        }

        private void ClickEvent() {
            if (ProfileInfo != null) {
                var value2 = ProfileInfo.Stage.GetNextAreaName().ToInt();
                var value1 = AreaName.ToInt();

                // Compares the enum integer values. If the next area is 3, clicking area 5 shows
                // the soliloquy, while clicking area 2 or 3 sends the event.
                if (value2 < value1) {
                    XStaticBehaiour<UIManager>.Instance.SpawnSoliloquy(SoliloquyTypes.NotAreaInformation);
                } else {
                    GlobalEvent<AreaNames>.Send(GlobalEventType.GAME_POPUP_WORLDMAP_BUTTON_CLICK, AreaName);
                }
            }
        }

        public void Select() {
            IsSelect = true;
            AreaFrameIcon.SetActive(true);
            AreaFrameIcon.SetSprite(MapType.GetSpriteFrameName());
            
            _popup.WorldMapPopup.AreaCard.Setup(AreaName);
            
            StartAnimationFrame();
        }

        public void Deselect() {
            IsSelect = false;
            // Restores the non-hover icon before the frame is hidden.
            RefreshAreaIcon();

            AreaFrameIcon.SetActive(false);
        }

        void StartAnimationFrame() {
            _frameTween.Play();
        }

        /// <summary>
        /// Does nothing, and Deselect hides the frame without stopping the tween.
        /// </summary>
        public void StopAnimationFrame() {
        }

        public void Setup(UIWorldContents contents, int index) {
            _popup = contents;

            // When contents or the profile are null, only _popup is assigned and nothing is drawn.
            if (_popup != null && ProfileInfo != null) {
                Index = index;

                SetCurrentArea();
                SetAreaIcon();
                RefreshActivate();
                SetAreaFrameIcon();
                SetAreaNameText();

                RefreshAreaIcon();
            }
        }

        private void SetAreaFrameIcon() {
        }

        private void RefreshActivate() {
        }

        private void SetCurrentArea() {
            // IsCurrent is only ever set to true here; Clear resets it.
            if (ProfileInfo.Stage.CurrentAreaName == AreaName) {
                IsCurrent = true;
            }
        }

        private void SetAreaNameText() {
            if (AreaNameText != null) {
                string text = StringGetter.GetString(AreaName);
                // Names of areas other than the current one get the style conversion.
                if (!IsCurrent) {
                    text = text.ConvertStyleToColorString();
                }

                AreaNameText.SetText(text);

                // The next area is shown in green.
                if (AreaName == ProfileInfo.Stage.GetNextAreaName()) {
                    AreaNameText.SetTextColor(TSColors.Green);
                } else {
                    AreaNameText.ResetTextColor();
                }
            }
        }

        private void SetAreaIcon() {
            if (ProfileInfo.Stage.CheckVisitedArea(AreaName)) {
                AreaIcon.SetSprite(MapType.GetUnlockSpriteName());
            } else {
                AreaIcon.SetSprite(MapType.GetLockSpriteName());
            }
        }

        private void RefreshAreaIcon() {
            SetAreaIcon();
        }

        private void MouseOverAreaIcon() {
            if (ProfileInfo.Stage.CheckVisitedArea(AreaName)) {
                AreaIcon.SetSprite(MapType.GetOverUnlockSpriteName(), false);
            } else {
                AreaIcon.SetSprite(MapType.GetOverLockSpriteName(), false);
            }
        }

        public void Clear() {
            IsCurrent = false;

            if (AreaNameText != null) {
                // Resets the current flag and grays the name text; icons and selection are left as
                // they are.
                AreaNameText.TextPro.color = Color.gray;
            }
        }
    }
}
