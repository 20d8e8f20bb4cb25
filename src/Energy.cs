/*
 * Energy resource that refreshes the owning Vital's resource gauge after each successful add or
 * spend, and also after recovery. None of these paths spawns floating text.
 */
using System;
using UnityEngine;

using ObmeRix.UserInterface;

namespace ObmeRix {
    public class Energy : VitalResource {
        public override VitalResourceTypes Type => VitalResourceTypes.Energy;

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
            Vital?.RefreshResourceGauge();
        }
    }
}
