using System;
using System.Collections.Generic;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// The life of a vital. The owner's Life stat sets the maximum; a vital without an owner (a
    /// projectile, a breakable object) uses BaseMax. Damage lowers the current value; reaching zero
    /// kills the vital once: OnKilled gets the attacker (null for a suicide), then OnDeath fires.
    /// A dead life stays dead until the vital is initialized again.
    /// </summary>
    public class Life : XBehaviour
    {
        [Tooltip("능력치를 가진 소유 캐릭터가 없을 때 사용하는 최대 생명력입니다.")]
        public int BaseMax = 1;

        /// <summary>
        /// Set by animation events and AI actions while a move must not be interrupted.
        /// </summary>
        public bool Invulnerable;

        public Action<DamageResult> OnDamage;
        public Action<TSCharacter> OnKilled;
        public Action OnDeath;

        private readonly List<Component> _temporarilyInvulnerableSources = new List<Component>();
        private bool _isDead;

        public Vital Vital { get; private set; }

        public float Current { get; private set; }

        public float Max { get; private set; }

        public float Rate
        {
            get { return Current.SafeDivide(Max); }
        }

        public bool IsAlive
        {
            get { return !_isDead && Current > 0f; }
        }

        /// <summary>
        /// True from the moment the life is killed until it is initialized again. A life that was
        /// never initialized is not alive but not dead either.
        /// </summary>
        public bool IsDead
        {
            get { return _isDead; }
        }

        public bool IsDamaged
        {
            get { return Current < Max; }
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

        private TSCharacter Owner
        {
            get { return Vital != null ? Vital.Owner : null; }
        }

        #region Setup

        /// <summary>
        /// Brings the life back to its maximum and clears every invulnerability source.
        /// </summary>
        public void Initialize()
        {
            _temporarilyInvulnerableSources.Clear();
            _isDead = false;

            RefreshMaxValue();
            Current = Max;

            LogInfo("생명력을 초기화합니다. {0}/{1}", Current, Max);
        }

        /// <summary>
        /// Recomputes the maximum. A raised maximum raises the current value by the same amount, so
        /// stats added one by one while a character is set up leave it at full life; a lowered
        /// maximum only caps the current value. A dead life is not brought back.
        /// </summary>
        public void RefreshMaxValue()
        {
            float prevMax = Max;

            if (Owner != null && Owner.Stat != null)
            {
                // Vitality's life (LifeByMainAttribute) is fixed life like Life, so the rate and
                // the amplification scale both, as armor's rate scales its strength part.
                float fixedLife = Owner.Stat.FindValue(StatNames.Life) + Owner.Stat.FindValue(StatNames.LifeByMainAttribute);
                Max = Mathf.Round(fixedLife * Owner.Stat.FindValue(StatNames.LifeRate) * Owner.Stat.FindValue(StatNames.LifeAmplification));
            }
            else
            {
                Max = BaseMax;
            }

            float increment = Max - prevMax;
            if (!_isDead && increment > 0f)
            {
                Current += increment;
            }

            Current = Mathf.Clamp(Current, 0f, Max);

            LogInfo("최대 생명력을 갱신합니다. {0}/{1}", Current, Max);
        }

        public void SetCurrentValueByPercentage(float rate)
        {
            if (_isDead)
            {
                return;
            }

            Current = Mathf.Clamp(Mathf.Round(Max * rate), 0f, Max);
            LogInfo("현재 생명력을 비율({0})로 설정합니다. {1}/{2}", rate, Current, Max);
        }

        #endregion

        #region Invulnerable

        /// <summary>
        /// True while an animation or AI action holds the invulnerable flag, or while any ability
        /// (a dash, a ledge hang) holds a temporary invulnerability.
        /// </summary>
        public bool CheckInvulnerable()
        {
            return Invulnerable || _temporarilyInvulnerableSources.Count > 0;
        }

        public void SetTemporarilyInvulnerable(Component source)
        {
            if (source != null && !_temporarilyInvulnerableSources.Contains(source))
            {
                _temporarilyInvulnerableSources.Add(source);
            }
        }

        public void ResetTemporarilyInvulnerable(Component source)
        {
            _temporarilyInvulnerableSources.Remove(source);
        }

        #endregion

        #region Change

        /// <summary>
        /// Lowers the life by damage and reports the hit. Returns false when the life is already
        /// dead. With the NotDead cheat the player keeps at least 1 life.
        /// </summary>
        public bool TakeDamage(DamageResult damageResult, float damage)
        {
            if (!IsAlive)
            {
                return false;
            }

            Current = Mathf.Max(0f, Current - damage);

            if (Current <= 0f && Owner != null && Owner.IsPlayer && Singleton<GameSetting>.Instance.Cheat.NotDead)
            {
                Current = 1f;
            }

            LogInfo("피해를 받습니다. {0}, {1}/{2}", damage, Current, Max);

            OnDamage?.Invoke(damageResult);

            if (Current <= 0f)
            {
                Die(damageResult != null ? damageResult.Attacker : null);
            }

            return true;
        }

        /// <summary>
        /// Restores life, never above the maximum. Returns the amount actually restored.
        /// </summary>
        public int Heal(int value)
        {
            if (!IsAlive || value <= 0)
            {
                return 0;
            }

            float prev = Current;
            Current = Mathf.Min(Max, Current + value);

            int healed = Mathf.RoundToInt(Current - prev);
            if (healed > 0)
            {
                LogInfo("생명력을 회복합니다. +{0}, {1}/{2}", healed, Current, Max);
            }
            return healed;
        }

        /// <summary>
        /// Adds (or with a negative value removes) life without any hit being reported. It can
        /// lower the life to zero but does not kill; only damage and Suicide kill.
        /// </summary>
        public void AddCurrentValue(int value)
        {
            if (_isDead)
            {
                return;
            }

            Current = Mathf.Clamp(Current + value, 0f, Max);
            LogInfo("현재 생명력을 변경합니다. {0}, {1}/{2}", value, Current, Max);
        }

        /// <summary>
        /// Kills the vital whatever its invulnerability, with no attacker.
        /// </summary>
        public void Suicide()
        {
            if (_isDead)
            {
                return;
            }

            Current = 0f;
            LogInfo("생명력을 소멸시킵니다.");
            Die(null);
        }

        private void Die(TSCharacter attacker)
        {
            if (_isDead)
            {
                return;
            }

            _isDead = true;
            _temporarilyInvulnerableSources.Clear();

            LogInfo("사망합니다.");

            OnKilled?.Invoke(attacker);
            OnDeath?.Invoke();
        }

        #endregion

        #region Log

        private void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Vital, StringGetter.ConcatStringWithComma(GetHierarchyName(), format), args);
        }

        #endregion
    }
}
