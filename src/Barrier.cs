/*
 * Tracks a character's barrier as a vital resource. Its maximum comes from stats, and its current
 * value is restored or reset when a character starts. RefreshMaxValue recomputes Max from the
 * owner's stats and Vital.MaxLife, then clamps Current into range. Spending barrier refreshes the
 * owning Vital's barrier gauge.
 */
using UnityEngine;

using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix {
    public class Barrier : VitalResource {
        public override VitalResourceTypes Type => VitalResourceTypes.Barrier;

        // 캐릭터를 처음 시작할 때 값을 불러옵니다.
        public override void LoadCurrentValue() {
            // With a selected character, a saved value of zero is treated as nothing saved, so the
            // barrier starts full.
            VCharacter character = GameApp.GetSelectedCharacter();
            if (character != null) {
                int restoredValue = character.Stat.CurrentResource;
                if (restoredValue != 0) {
                    // A restored value is capped at Max, so a save from a larger maximum cannot
                    // overfill the barrier.
                    Current = Mathf.Min(restoredValue, Max);
                    LogInfo("플레이어 캐릭터의 보호막을 불러옵니다. {0}/{1}", Current, Max);
                } else {
                    Current = Max;
                    LogInfo("플레이어 캐릭터의 보호막을 초기화합니다. {0}/{1}", Current, Max);
                }
                return;
            }
            Current = Max;
            LogInfo("캐릭터의 보호막을 초기화합니다. {0}/{1}", Current, Max);
        }

        // 최대 값을 갱신합니다.
        public override void RefreshMaxValue() {
            // Max and Current stay unchanged when there is no owner or stat block.
            if (Vital.Owner != null && Vital.Owner.Stat != null) {
                float fixedValue = Vital.Owner.Stat.FindValue(StatNames.Barrier);
                float preLifeOfFixedValue = Vital.MaxLife * Vital.Owner.Stat.FindValue(StatNames.BarrierRateBaseOnMaxLife);
                float rate = Vital.Owner.Stat.FindValue(StatNames.BarrierRate);
                // Example: fixed 100, MaxLife 1000 with life rate 0.1 gives 100, and barrier rate
                // 1.5 gives round(200 * 1.5) = 300.
                Max = Mathf.RoundToInt((fixedValue + preLifeOfFixedValue) * rate);
                LogInfo("캐릭터의 최대 보호막을 불러옵니다. {0}/{1} 계산식: [고정 보호막({2}) + 최대 생명력 비례 고정 보호막({3})] * 보호막 배율({4})", Current, Max, fixedValue, preLifeOfFixedValue, rate);
                Current = Mathf.Clamp(Current, 0, Max);
            }
        }

        // 현재 값을 갱신합니다.
        private void RefreshCurrentValue(int prevMaxValue) {
            // 최대 보호막이 증가한 경우:
            int incrementValue = Max - prevMaxValue;
            // Current moves by the change in Max and is clamped to [0, Max]. Example: previous Max
            // 200, new Max 300 and Current 150 give 250.
            if (incrementValue > 0) {
                Current = Mathf.Clamp(Current + incrementValue, 0, Max);
                LogInfo("현재 {0}을 갱신합니다. {1}({2})/{3}", Type, Current, incrementValue.ToSelectString(), Max);
            }
            // 최대 보호막이 감소한 경우:
            else if (incrementValue < 0) {
                Current = Mathf.Clamp(Current + incrementValue, 0, Max);
                LogInfo("현재 {0}을 갱신합니다. {1}({2})/{3}", Type, Current, incrementValue.ToErrorString(), Max);
            }
            // 최대 보호막이 변하지 않은 경우:
            else {
                LogInfo("현재 {0}을 갱신합니다. {1}/{2}", Type, Current, Max);
            }
        }

        public override bool UseCurrentValue(int value, DamageResult damageResult = null) {
            // The gauge is refreshed only when the base class reports that the spend succeeded.
            if (base.UseCurrentValue(value, null)) {
                Vital.RefreshBarrierGauge();
                return true;
            }
            return false;
        }
    }
}
