/*
 * Player vital that mirrors life, barrier and resource changes onto the HUD and runs potion
 * healing over time. Each HUD step stops early when UIManager.Instance or its HUDPlayerCharacter
 * is missing, so the vital works without a UI. A potion passes from ComsumeLifePotion through
 * StartPotionRecovery into the ProcessPotionRecovery coroutine. The coroutine's handle in
 * _potionCoroutine is the shared state: CheckConsumingPotion reads it, OnRecovery uses it to
 * decide the life back-gauge, and OnDeath or a new potion stops it.
 */
using System.Collections;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class PlayerVital : Vital
    {
        /// <summary>
        /// 포션 체력 회복 코루틴
        /// </summary>
        private Coroutine _potionCoroutine = null;

        public override void AutoSetting()
        {
            // Puts the player on the Player collision layer, converted to an int with
            // BitConvert.Enum32ToInt.
            Layer = BitConvert.Enum32ToInt(CollisionLayer.Player);
        }

        /// <summary>
        /// Potions are ignored entirely when no HUD exists, so no healing starts without a UI.
        /// </summary>
        public override void ComsumeLifePotion(float addPoint, float duration)
        {
            if (UIManager.Instance == null)
            {
                return;
            }

            if (UIManager.Instance.HUDPlayerCharacter != null)
            {
                StartHealringPotion(addPoint, duration);
            }
        }

        public override void RefreshLifeGauge()
        {
            if (UIManager.Instance == null)
            {
                return;
            }

            if (UIManager.Instance.HUDPlayerCharacter != null)
            {
                UIManager.Instance.HUDPlayerCharacter.SetLifeGaugeValue(this);
                UIManager.Instance.HUDPlayerCharacter.SetLifeGaugeBack(this);
            }
        }

        public override void RefreshBarrierGauge()
        {
            if (UIManager.Instance == null)
            {
                return;
            }

            if (UIManager.Instance.HUDPlayerCharacter != null)
            {
                if (this.Barrier != null)
                {
                    UIManager.Instance.HUDPlayerCharacter.SetBarrierGaugeValue(this);
                }
            }
        }

        public override void RefreshResourceGauge()
        {
            if (UIManager.Instance == null)
            {
                return;
            }

            if (UIManager.Instance.HUDPlayerCharacter != null)
            {
                UIManager.Instance.HUDPlayerCharacter.SetResourceGaugeValue(this);
                UIManager.Instance.HUDPlayerCharacter.SetResourceGaugeBack(this);
            }
        }

        protected override void OnRecovery()
        {
            base.OnRecovery();

            if (UIManager.Instance == null || UIManager.Instance.HUDPlayerCharacter == null)
            {
                return;
            }

            // The life back-gauge is extended only while a potion heal is running. The resource
            // back-gauge below is updated on every recovery whenever Mana exists.
            if (CheckConsumingPotion())
            {
                if (Life != null)
                {
                    // The UI manager and HUDPlayerCharacter are both checked above.
                    UIManager.Instance.HUDPlayerCharacter.SetAddLifeBackGauge(LifeRecoveryPoint, this.Life.Max);
                }
            }

            if (Mana != null)
            {
                UIManager.Instance.HUDPlayerCharacter.SetAddResourceBackGauge(ResourceRecoveryPoint, this.Mana.Max);
            }
        }

        protected override void OnDeath()
        {
            base.OnDeath();
            // Stopping the potion coroutine here keeps it from healing after death.
            StopPotionRecovery();
        }

        public override bool CheckConsumingPotion()
        {
            if (_potionCoroutine != null)
            {
                return true;
            }

            return false;
        }

        public void StartHealringPotion(float addPoint, float duration)
        {
            StartPotionRecovery(addPoint, duration);
        }

        /// <summary>
        /// 체력 회복 처리 시작
        /// </summary>
        public void StartPotionRecovery(float addPoint, float duration)
        {
            // Stopping first means a new potion replaces the running one instead of stacking.
            // Ticks already healed stay applied, and the rest of the earlier potion is dropped.
            StopPotionRecovery();

            _potionCoroutine = StartXCoroutine(ProcessPotionRecovery(addPoint, duration));
        }

        /// <summary>
        /// 체력 회복 처리 종료
        /// </summary>
        private void StopPotionRecovery()
        {
            StopXCoroutine(ref _potionCoroutine);
        }

        /// <summary>
        /// Heals addpoint over durationTime seconds. Each frame adds addpoint / durationTime *
        /// deltaTime to healingValue, and every 0.5 seconds the rounded sum is healed and the
        /// accumulator reset. For example, 100 over 2 seconds heals about 25 per half second, and
        /// whatever accrued after the last flush is applied once the loop ends.
        /// </summary>
        private IEnumerator ProcessPotionRecovery(float addpoint, float durationTime)
        {
            float timer = 0f;
            float delayTiemr = 0f;
            float healingValue = 0f;

            // The HUD receives the whole potion amount as a back point up front, and each healing
            // tick is then added to it as it lands.
            UIManager.Instance?.HUDPlayerCharacter?.LifeGauge.AddBackPoint(addpoint);
            UIManager.Instance?.HUDPlayerCharacter?.LifeGauge.ResetBackHealingPoint();

            int restoreAmount = 0;
            if (durationTime != 0)
            {
                while (timer < durationTime)
                {
                    float unitAmout = TSValueEx.SafeDivide(addpoint, durationTime);
                    healingValue += unitAmout * Time.deltaTime;
                    timer += Time.deltaTime;
                    delayTiemr += Time.deltaTime;

                    if (delayTiemr >= 0.5f)
                    {
                        restoreAmount = Mathf.RoundToInt(healingValue);
                        Life?.Heal(restoreAmount);

                        UIManager.Instance?.HUDPlayerCharacter?.LifeGauge.AddBackHealingPoint(healingValue);

                        delayTiemr = 0f;
                        healingValue = 0f;
                    }

                    yield return null;
                }

                restoreAmount = Mathf.RoundToInt(healingValue);
            }
            else
            {
                // A zero duration skips the loop and applies the whole rounded amount in one step.
                restoreAmount = Mathf.RoundToInt(addpoint);
            }

            // The remainder is applied through AddCurrentValue rather than Heal, and the handle is
            // then cleared.
            Life?.AddCurrentValue(restoreAmount);

            // The handle is cleared once the heal ends, so CheckConsumingPotion reports false.
            _potionCoroutine = null;
            RefreshLifeGauge();
        }
    }
}
