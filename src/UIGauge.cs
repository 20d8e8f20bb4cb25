using BeldeRen;
using Lean.Pool;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix
{
    /// <summary>
    /// A gauge bar: the front image shows the current rate (0 to 1) as its fill amount, the back
    /// image a second rate behind it (the part just lost or about to be healed), and the value text
    /// the numbers. A gauge may be linked to a vital resource, which then pushes its values here,
    /// and may follow a world object (life bars over monsters).
    /// Pooled gauges (monster, elite, ally, cooldown) register with the UIGaugeManager while they
    /// are spawned, so a character can find the gauge of its vital. A spawned gauge that is marked
    /// for despawn, or whose followed object is gone, returns itself to the pool.
    /// </summary>
    public class UIGauge : XBehaviour, IPoolable
    {
        public Image FrontImage;
        public Image BackImage;
        public TextMeshProUGUI ValueText;

        /// <summary>
        /// World offset of the gauge from the object it follows.
        /// </summary>
        public Vector3 FollowingOffset;

        private bool _useFrontValueText = true;

        public float FrontValue { get; private set; }
        public float BackValue { get; private set; }

        public Vital LinkedVital { get; private set; }
        public Transform FollowingTarget { get; private set; }

        /// <summary>
        /// True from the pool's spawn until its despawn.
        /// </summary>
        public bool IsSpawned { get; set; }

        /// <summary>
        /// The despawn mark: a spawned gauge with this set returns to the pool at its next
        /// LateUpdate.
        /// </summary>
        public bool IsDespawned { get; set; }

        /// <summary>
        /// Whether the value text shows the numbers. Off hides the text.
        /// </summary>
        public bool UseFrontValueText
        {
            get { return _useFrontValueText; }
            set
            {
                _useFrontValueText = value;
                if (ValueText != null)
                {
                    ValueText.gameObject.SetActive(value);
                }
            }
        }

        public override void AutoGetComponents()
        {
            FrontImage = this.FindComponent<Image>("Front Image");
            BackImage = this.FindComponent<Image>("Back Image");
            ValueText = GetComponentInChildren<TextMeshProUGUI>();
        }

        #region Pool

        public virtual void OnSpawn()
        {
            IsSpawned = true;
            IsDespawned = false;

            UIManager.Instance?.GaugeManager?.Register(this);
        }

        /// <summary>
        /// A pooled gauge forgets its vital and target, so its next use starts unlinked.
        /// </summary>
        public virtual void OnDespawn()
        {
            IsSpawned = false;
            LinkedVital = null;
            FollowingTarget = null;

            UIManager.Instance?.GaugeManager?.Unregister(this);
        }

        public void Despawn()
        {
            IsDespawned = true;
            ResourcesManager.Despawn(gameObject);
        }

        public void SetDespawnMark()
        {
            IsDespawned = true;
        }

        #endregion

        #region Link

        /// <summary>
        /// Links the gauge to one resource of vital and shows its current rate on both bars.
        /// </summary>
        public void LinkVital(Vital vital, VitalResourceTypes resourceType)
        {
            LinkedVital = vital;

            if (vital != null)
            {
                float rate = vital.GetRate(resourceType);
                SetFrontValue(rate);
                SetBackValue(rate);
            }
        }

        /// <summary>
        /// Follows target from now on, starting at once.
        /// </summary>
        public void SetFollowingTarget(Transform target)
        {
            FollowingTarget = target;
            Follow();
        }

        protected void LateUpdate()
        {
            if (IsSpawned)
            {
                // A followed object that was destroyed or put back in its pool takes its gauge
                // with it.
                if (!ReferenceEquals(FollowingTarget, null))
                {
                    if (FollowingTarget == null || !FollowingTarget.gameObject.activeInHierarchy)
                    {
                        IsDespawned = true;
                    }
                }

                if (IsDespawned)
                {
                    Despawn();
                    return;
                }
            }

            Follow();
        }

        private void Follow()
        {
            if (FollowingTarget != null)
            {
                transform.position = FollowingTarget.position + FollowingOffset;
            }
        }

        #endregion

        #region Front

        public void SetFrontValue(float value)
        {
            FrontValue = Mathf.Clamp01(value);
            if (FrontImage != null)
            {
                FrontImage.fillAmount = FrontValue;
            }

            SetFrontLineAnimation(FrontValue);
        }

        public void ResetFrontValue()
        {
            SetFrontValue(0f);
        }

        public void SetFrontColor(Color color)
        {
            if (FrontImage != null)
            {
                FrontImage.color = color;
            }
        }

        /// <summary>
        /// Moves whatever marks the end of the front bar. Plain gauges have nothing to move.
        /// </summary>
        protected virtual void SetFrontLineAnimation(float fillAmount)
        {
        }

        #endregion

        #region Back

        public void SetBackValue(float value)
        {
            BackValue = Mathf.Clamp01(value);
            if (BackImage != null)
            {
                BackImage.fillAmount = BackValue;
            }
        }

        public void SubtractBackValue(float value)
        {
            SetBackValue(BackValue - value);
        }

        public void ResetBackValue()
        {
            SetBackValue(0f);
        }

        /// <summary>
        /// Points about to be added to the back bar (a heal over time). The player's gauge draws
        /// them; plain gauges keep only the back value.
        /// </summary>
        public virtual void AddBackPoint(float addPoint)
        {
        }

        /// <summary>
        /// Points of that heal already applied.
        /// </summary>
        public virtual void AddBackHealingPoint(float healingPoint)
        {
        }

        public virtual void ResetBackHealingPoint()
        {
        }

        public virtual void ResetBackPoints()
        {
        }

        /// <summary>
        /// Redraws the back bar from BackValue.
        /// </summary>
        public virtual void RefreshBackLineAnimation()
        {
            if (BackImage != null)
            {
                BackImage.fillAmount = BackValue;
            }
        }

        #endregion

        #region Text

        /// <summary>
        /// Shows "current/max" in whole numbers, for example 30/120.
        /// </summary>
        public void SetValueText(float current, float max)
        {
            SetValueText(Mathf.RoundToInt(current).ToString() + "/" + Mathf.RoundToInt(max).ToString());
        }

        public void SetValueText(string text)
        {
            if (ValueText != null && UseFrontValueText)
            {
                ValueText.text = text;
            }
        }

        #endregion

        #region Log

        protected void LogError(string format, params object[] args)
        {
            Log.Error(StringGetter.ConcatStringWithComma(GetHierarchyName(), format), args);
        }

        #endregion
    }
}
