/*
 * Berserk resource that refreshes the owning Vital's resource gauge after each successful add or
 * spend. On recovery it also shows the recovered amount as floating text at the Vital's position.
 */
using System;
using UnityEngine;

using ObmeRix.UserInterface;

namespace ObmeRix {
    [Serializable]
    public class Berserk : VitalResource {
        public override VitalResourceTypes Type => VitalResourceTypes.Berserk;

        public override bool AddCurrentValue(int value) {
            if (base.AddCurrentValue(value)) {
                Vital?.RefreshResourceGauge();
                return true;
            }
            return false;
        }

        public override bool UseCurrentValue(int value, DamageResult damageResult = null) {
            if (base.UseCurrentValue(value, null)) {
                Vital?.RefreshResourceGauge();
                return true;
            }
            return false;
        }

        protected override void OnRecovery(int value) {
            base.OnRecovery(value);

            // Unlike the add and spend paths, this line dereferences Vital without a null check.
            UIFloatyText floatyText = SpawnFloatyText(value.ToString(), Vital.transform, UIFloatyMoveNames.RestoreBerserk);
            OnSpawnFloatyText(floatyText, Vector2.zero);
        }
    }
}
