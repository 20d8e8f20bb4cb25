/*
 * Boss Vital that lazily creates one boss HUD gauge shared through the UIManager singleton. Each
 * life refresh then also drives that gauge.
 */
using Cinemachine;
using Sirenix.OdinInspector;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using UnityEngine;

using BeldeRen;

namespace ObmeRix {
    public class BossVital : Vital {

        #region Vital Registration

        public override void SetHUD() {
            // The gauge is spawned only if none exists yet, and before base.SetHUD runs.
            if (BeldeRen.XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge == null) {
                BeldeRen.XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge = ResourcesManager.SpawnHUDBossGauge(Owner);
            }

            base.SetHUD();
        }

        #endregion // Vital Registration

        // 생명력 상태 표기 갱신
        public override void RefreshLifeGauge() {
            base.RefreshLifeGauge();

            // 보스 체력 게이지 갱신
            if (BeldeRen.XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge != null) {
                // The front gauge takes the Life resource's current, max and rate values. The back
                // gauge takes CurrentLife and MaxLife with a fixed rate of 0.
                BeldeRen.XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge.SetFrontGaugeValue(Life.Current, Life.Max, Life.Rate);
                BeldeRen.XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge.SetBackGaugeValue(CurrentLife, MaxLife, 0f);
            }
        }

        protected override void OnDeath() {
            base.OnDeath();
        }
    }
}
