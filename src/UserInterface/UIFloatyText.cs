using System.Collections;
using BeldeRen;
using Lean.Pool;
using ObmeRix.Resource;
using TMPro;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// A short text (damage, heal, gold, warning ...) that appears at a point and floats away.
    /// Setup gives the text and the kind of move (UIFloatyMoveNames); StartMove lets the text go
    /// from where it stands: it stops following its object, moves by MoveDistance over
    /// MoveDuration, fades out over the last FadeDuration seconds and returns to the pool.
    /// Damage kinds jump sideways (to the right unless SetFacingRight(false)); the other kinds rise.
    /// </summary>
    public class UIFloatyText : XBehaviour, IPoolable
    {
        public TextMeshProUGUI Text;

        public Vector2 MoveDistance = new Vector2(40f, 80f);
        public float JumpPower = 60f;
        public float MoveDuration = 0.8f;
        public float FadeDuration = 0.3f;

        public UIFloatyMoveTypes MoveType { get; private set; }

        private bool _isFacingRight = true;
        private Color _defaultColor = Color.white;
        private bool _isDefaultColorSaved;
        private Coroutine _moveCoroutine;

        public override void AutoGetComponents()
        {
            Text = GetComponentInChildren<TextMeshProUGUI>();
        }

        #region Pool

        public void OnSpawn()
        {
            _isFacingRight = true;

            // Following is switched off by StartMove, so a reused text follows again until its
            // own move starts.
            UIFollowObject followObject = GetComponent<UIFollowObject>();
            if (followObject != null)
            {
                followObject.enabled = true;
            }
        }

        public void OnDespawn()
        {
            StopXCoroutine(ref _moveCoroutine);
        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        #endregion

        #region Setup

        public void Setup(string content, UIFloatyMoveNames moveName)
        {
            MoveType = GetMoveType(moveName);

            if (Text != null)
            {
                if (!_isDefaultColorSaved)
                {
                    _defaultColor = Text.color;
                    _isDefaultColorSaved = true;
                }

                Text.text = content;
                Text.color = GetColor(moveName, _defaultColor);
            }
        }

        public void SetFacingRight(bool isFacingRight)
        {
            _isFacingRight = isFacingRight;
        }

        #endregion

        #region Move

        public void StartMove()
        {
            UIFollowObject followObject = GetComponent<UIFollowObject>();
            if (followObject != null)
            {
                followObject.enabled = false;
            }

            StopXCoroutine(ref _moveCoroutine);
            _moveCoroutine = StartXCoroutine(ProcessMove());
        }

        private IEnumerator ProcessMove()
        {
            RectTransform rect = rectTransform;
            Vector2 startPosition = rect != null ? rect.anchoredPosition : Vector2.zero;
            float direction = _isFacingRight ? 1f : -1f;
            float startAlpha = Text != null ? Text.color.a : 1f;

            float elapsedTime = 0f;
            while (elapsedTime < MoveDuration)
            {
                elapsedTime += Time.deltaTime;
                float t = Mathf.Clamp01(elapsedTime / MoveDuration);

                if (rect != null)
                {
                    rect.anchoredPosition = startPosition + GetOffset(t, direction);
                }

                float fadeStartTime = MoveDuration - FadeDuration;
                if (Text != null && elapsedTime > fadeStartTime && FadeDuration > 0f)
                {
                    float fade = Mathf.Clamp01((elapsedTime - fadeStartTime) / FadeDuration);
                    Color color = Text.color;
                    color.a = Mathf.Lerp(startAlpha, 0f, fade);
                    Text.color = color;
                }

                yield return null;
            }

            _moveCoroutine = null;
            Despawn();
        }

        /// <summary>
        /// Offset from the start point at t (0 to 1) of the move. A jump goes sideways on an arc
        /// that peaks JumpPower above the straight line; a rise slows down as it goes up.
        /// </summary>
        private Vector2 GetOffset(float t, float direction)
        {
            if (MoveType == UIFloatyMoveTypes.Jump)
            {
                float arc = 4f * JumpPower * t * (1f - t);
                return new Vector2(MoveDistance.x * direction * t, MoveDistance.y * t + arc);
            }

            float easeOut = 1f - (1f - t) * (1f - t);
            return new Vector2(0f, MoveDistance.y * easeOut);
        }

        private static UIFloatyMoveTypes GetMoveType(UIFloatyMoveNames moveName)
        {
            switch (moveName)
            {
                case UIFloatyMoveNames.Physical:
                case UIFloatyMoveNames.PhysicalCritical:
                case UIFloatyMoveNames.Magical:
                case UIFloatyMoveNames.MagicalCritical:
                case UIFloatyMoveNames.Bleeding:
                case UIFloatyMoveNames.Burning:
                case UIFloatyMoveNames.Poisoning:
                case UIFloatyMoveNames.PlayerDamaged:
                case UIFloatyMoveNames.Execution:
                    return UIFloatyMoveTypes.Jump;
            }

            return UIFloatyMoveTypes.Velocity;
        }

        private static Color GetColor(UIFloatyMoveNames moveName, Color defaultColor)
        {
            switch (moveName)
            {
                case UIFloatyMoveNames.Physical:
                case UIFloatyMoveNames.PhysicalCritical:
                    return TSColors.Physical;

                case UIFloatyMoveNames.Magical:
                case UIFloatyMoveNames.MagicalCritical:
                    return TSColors.Magical;

                case UIFloatyMoveNames.PlayerDamaged:
                case UIFloatyMoveNames.Warning:
                    return TSColors.Red;

                case UIFloatyMoveNames.HealLife:
                    return TSColors.Green;

                case UIFloatyMoveNames.RestoreMana:
                    return TSColors.Value;

                case UIFloatyMoveNames.Gold:
                    return TSColors.Yellow;
            }

            return defaultColor;
        }

        #endregion
    }
}
