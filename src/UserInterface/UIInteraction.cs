/*
 * A pooled interaction prompt that follows a world object. It shows localized text plus shortcut
 * icons for up to two input actions. Awake records the text's default color, and OnSpawn and the
 * end of the error animation restore it. SetShortcutAction picks the icons in RefreshSpriteText
 * and the sprite asset in RefreshSpriteAsset, both based on the current controller type, so it
 * should be called again if that type changes. PlayErrorAnimation shakes the Rect and tints the
 * text red, and it allows only one shake at a time.
 */
using DG.Tweening;
using Lean.Pool;
using Rewired;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIInteraction : XBehaviour, IPoolable
    {
        public RectTransform Rect;
        public UICanvasGroupFader CanvasGroupFader;
        public UILocalizedText InteractionText;
        public TSUIAnimationImage JoystickDown;
        public UIFollowObject FollowObject;
        public Vector3 ErrorPunch;

        private Color _defaultTextColor;
        private Tweener _errorTweener;

        public override void AutoGetComponents()
        {
            Rect = this.FindComponent<RectTransform>(nameof(Rect));
            CanvasGroupFader = GetComponentInChildren<UICanvasGroupFader>();
            InteractionText = GetComponentInChildren<UILocalizedText>();
            JoystickDown = GetComponentInChildren<TSUIAnimationImage>();
            FollowObject = GetComponent<UIFollowObject>();
        }

        protected virtual void Awake()
        {
            // Reads InteractionText directly, unlike the setters, so InteractionText must be
            // assigned before Awake runs.
            _defaultTextColor = InteractionText.TextPro.color;
        }

        public void OnSpawn()
        {
            // Pooled instances are reused, so the default color is restored each time one spawns.
            ResetTextColor();
        }

        public void OnDespawn()
        {

        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        public void SetParent(Transform parent)
        {
            if (FollowObject != null)
            {
                FollowObject.Setup(parent);
            }
        }

        public void PlayErrorAnimation()
        {
            // 중복 재생 금지. 재생 중인 에러 효과가 추가 재생될 수 없습니다.
            if (_errorTweener == null)
            {
                SetTextColor(Color.red);
                // Punches the Rect by ErrorPunch for 1 second with 10 vibrations, then settles
                // back to its start position.
                _errorTweener = Rect.DOPunchPosition(ErrorPunch, 1f, vibrato: 10);
                // The color is reset before the tweener is cleared, so once a new error animation
                // can start, the text already has its default color.
                _errorTweener.onComplete += ResetTextColor;
                _errorTweener.onComplete += ResetTweener;
            }
        }

        public void SetWorldOffset(Vector3 worldOffset)
        {
            if (FollowObject != null)
            {
                FollowObject.WorldOffset = worldOffset;
            }
        }

        public void SetText(string text)
        {
            if (InteractionText != null)
            {
                InteractionText.SetText(text);
            }
        }

        public void SetTextAlignment(TextAlignmentOptions alignmentOption)
        {
            if (InteractionText != null)
            {
                InteractionText.TextPro.alignment = alignmentOption;
            }
        }

        public void SetTextColor(Color textColor)
        {
            if (InteractionText != null)
            {
                InteractionText.SetTextColor(textColor);
            }
        }

        public void ResetTextColor()
        {
            if (InteractionText != null)
            {
                InteractionText.SetTextColor(_defaultTextColor);
            }
        }

        public void SetShortcutAction(ActionNames actionName1, ActionNames actionName2 = ActionNames.None)
        {
            // On a joystick, a UIMoveDown action is shown by the JoystickDown animated image
            // instead of a text sprite, and the second action moves into the first slot. For
            // example, (UIMoveDown, Interact) with a joystick shows JoystickDown and only the
            // Interact sprite.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick &&
                actionName1 == ActionNames.UIMoveDown)
            {
                JoystickDown?.SetActive(true);
                actionName1 = actionName2;
                actionName2 = ActionNames.None;
            }
            else
            {
                JoystickDown?.SetActive(false);
            }

            RefreshSpriteText(actionName1, actionName2);
            // The sprite asset is loaded for the current controller type, so the sprite strings
            // set above are looked up in that controller's asset.
            RefreshSpriteAsset();
        }

        private void RefreshSpriteText(ActionNames actionName1, ActionNames actionName2)
        {
            if (InteractionText != null)
            {
                string sprite1 = actionName1.ConvertSpriteString();
                string sprite2 = actionName2.ConvertSpriteString();

                // Empty sprite strings are dropped. Both empty clears the sprite text, one empty
                // shows the other, and both present are joined as "a , b".
                if (string.IsNullOrEmpty(sprite1) && string.IsNullOrEmpty(sprite2))
                {
                    InteractionText.SetSpriteText(string.Empty);
                }
                else if (string.IsNullOrEmpty(sprite1))
                {
                    InteractionText.SetSpriteText(sprite2);
                }
                else if (string.IsNullOrEmpty(sprite2))
                {
                    InteractionText.SetSpriteText(sprite1);
                }
                else
                {
                    InteractionText.SetSpriteText(sprite1 + " , " + sprite2);
                }
            }
        }

        private void RefreshSpriteAsset()
        {
            if (InteractionText != null)
            {
                TMP_SpriteAsset spriteAsset = ResourcesManager.LoadSpriteAsset(Singleton<TSInputManager>.Instance.CurrentControllerType);
                InteractionText.SetSpriteAsset(spriteAsset);
            }
        }

        private void ResetTweener()
        {
            _errorTweener = null;
        }
    }
}
