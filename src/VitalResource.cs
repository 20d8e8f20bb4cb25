using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// A resource of a vital beside life: mana, energy, rage or barrier. The owner's Resource
    /// stat times its ResourceRate sets the maximum (Barrier computes its own). A change of the
    /// player's resource is announced with PLAYER_CHARACTER_CHANGE_VITAL_RESOURCE (current, max).
    /// </summary>
    public abstract class VitalResource : XBehaviour
    {
        private int _current;

        public abstract VitalResourceTypes Type { get; }

        public Vital Vital { get; private set; }

        public int Current
        {
            get { return _current; }
            set
            {
                _current = value;
                SendChangedGlobalEvent();
            }
        }

        public int Max { get; set; }

        public float Rate
        {
            get { return Current.SafeDivide(Max); }
        }

        protected void Awake()
        {
            if (Vital == null)
            {
                Vital = GetComponentInParent<Vital>();
            }
        }

        public void SetVital(Vital vital)
        {
            Vital = vital;
        }

        #region Setup

        /// <summary>
        /// Sets the starting value. The base starts full; the player's resources read the saved
        /// value instead.
        /// </summary>
        public virtual void LoadCurrentValue()
        {
            Current = Max;
            LogInfo("{0}을 초기화합니다. {1}/{2}", Type, Current, Max);
        }

        public virtual void RefreshMaxValue()
        {
            if (Vital == null || Vital.Owner == null || Vital.Owner.Stat == null)
            {
                return;
            }

            float fixedValue = Vital.Owner.Stat.FindValue(StatNames.Resource);
            float rate = Vital.Owner.Stat.FindValue(StatNames.ResourceRate);
            Max = Mathf.RoundToInt(fixedValue * rate);
            Current = Mathf.Clamp(Current, 0, Max);

            LogInfo("최대 {0}을 갱신합니다. {1}/{2} 계산식: 자원({3}) * 자원 배율({4})", Type, Current, Max, fixedValue, rate);
        }

        #endregion

        #region Change

        /// <summary>
        /// Adds value up to Max. False when nothing could be added.
        /// </summary>
        public virtual bool AddCurrentValue(int value)
        {
            if (value <= 0 || Current >= Max)
            {
                return false;
            }

            Current = Mathf.Min(Current + value, Max);
            LogInfo("{0}을 추가합니다. +{1}, {2}/{3}", Type, value, Current, Max);
            return true;
        }

        /// <summary>
        /// Spends value. False, with nothing spent, when less than value is left.
        /// </summary>
        public virtual bool UseCurrentValue(int value, DamageResult damageResult = null)
        {
            if (value <= 0 || Current < value)
            {
                return false;
            }

            Current -= value;
            LogInfo("{0}을 사용합니다. -{1}, {2}/{3}", Type, value, Current, Max);
            return true;
        }

        /// <summary>
        /// Restores value up to Max through OnRecovery. Returns the amount restored.
        /// </summary>
        public int Recover(int value)
        {
            if (value <= 0 || Current >= Max)
            {
                return 0;
            }

            int recovered = Mathf.Min(value, Max - Current);
            OnRecovery(recovered);
            return recovered;
        }

        protected virtual void OnRecovery(int value)
        {
            Current = Mathf.Min(Current + value, Max);
            LogInfo("{0}을 회복합니다. +{1}, {2}/{3}", Type, value, Current, Max);
        }

        private void SendChangedGlobalEvent()
        {
            if (Vital != null && Vital.Owner != null && Vital.Owner.IsPlayer && Type != VitalResourceTypes.Barrier)
            {
                GlobalEvent<int, int>.Send(GlobalEventType.PLAYER_CHARACTER_CHANGE_VITAL_RESOURCE, Current, Max);
            }
        }

        #endregion

        #region Floaty text

        public UIFloatyText SpawnFloatyText(string content, Transform follow, UIFloatyMoveNames moveName)
        {
            return ResourcesManager.SpawnFloatyText(content, moveName, follow);
        }

        public void OnSpawnFloatyText(UIFloatyText floatyText, Vector2 offset)
        {
            if (floatyText == null)
            {
                return;
            }

            floatyText.rectTransform.anchoredPosition += offset;
            floatyText.StartMove();
        }

        #endregion

        #region Log

        public void LogInfo(string format, params object[] args)
        {
            string owner = Vital != null ? Vital.GetHierarchyName() : GetHierarchyName();
            Log.Info(LogTags.Vital, StringGetter.ConcatStringWithComma(owner, format), args);
        }

        #endregion
    }
}
