/*
 * A pooled health bar shown over a character. Setup binds it to a character, registers it as that
 * character's vital gauge, fills both the front and back bars from current life and links the
 * UIGauge to the life resource. OnSpawn and OnDespawn reset state as the pool reuses the object.
 * Despawn clears the UI manager's boss gauge reference when it points here, then hands the object
 * to ResourcesManager. The front and back bars share the same rule for deriving a rate when none
 * is given.
 */
using Lean.Pool;
using ObmeRix.Resource;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class HUDGauge : XBehaviour, IPoolable
    {
        public XCanvasGroup CanvasGroup;
        public UIGauge Gauge;
        public UILocalizedText NameText;

        public TSCharacter TargetCharacter { get; private set; }

        public override void AutoGetComponents()
        {
            Gauge = GetComponentInChildren<UIGauge>();

            NameText = this.FindComponent<UILocalizedText>("Name Text");
            // Falls back to the nested path when the lookup by the first path finds nothing.
            if (NameText == null)
            {
                NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
            }
        }

        public virtual void OnSpawn()
        {
            if (Gauge != null)
            {
                Gauge.IsSpawned = true;
                Gauge.IsDespawned = false;
            }
        }

        public virtual void OnDespawn()
        {
            TargetCharacter = null;
        }

        public void Despawn()
        {
            Log.Info(LogTags.UI_Gauge, "HUD 게이지를 디스폰합니다. {0}", this.GetHierarchyPath());
            if (XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge != null)
            {
                // Clearing the reference first keeps the manager from holding a gauge that has
                // gone back to the pool.
                if (XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge == this)
                {
                    XStaticBehaiour<UIManager>.Instance.GaugeManager.HUDBossGauge = null;
                }
            }

            ResourcesManager.Despawn(gameObject, Time.deltaTime);
        }

        public virtual void Setup(TSCharacter character)
        {
            if (character != null)
            {
                Log.Info(LogTags.UI_Gauge, "HUD 게이지를 설정합니다. Character:{0}, Path:{1}"
                    , character.Name.ToLogString(), this.GetHierarchyPath());

                TargetCharacter = character;
                SetNameText(character.Name);
                // Registering before the two calls below means those calls go through the vital's
                // reference, which is this gauge.
                character.MyVital.HUDGauge = this;
                character.MyVital.HUDGauge.SetFrontGaugeValue(
                    character.MyVital.CurrentLife, character.MyVital.MaxLife, character.MyVital.LifeRate);
                character.MyVital.HUDGauge.SetBackGaugeValue(
                    character.MyVital.CurrentLife, character.MyVital.MaxLife, character.MyVital.LifeRate);

                if (Gauge != null)
                {
                    Gauge.LinkVital(character.MyVital, VitalResourceTypes.Life);
                    if (character.Camp == CharacterCamps.Monster)
                    {
                        // Only monster gauges take the value-text setting from the play options.
                        // Gauges for other camps keep whatever UseFrontValueText already holds.
                        Gauge.UseFrontValueText = Setting.GameSetting.Instance.Play.ShowMonsterLifeText;
                    }
                }
            }
        }

        private void SetNameText(CharacterNames bossCharacterName)
        {
            if (NameText != null)
            {
                NameText.SetStringKey(bossCharacterName.GetStringKey());
            }
        }

        public void SetFrontGaugeValue(float current, float max, float rate = 0f)
        {
            if (Gauge != null)
            {
                // A rate of zero, the default, means the rate is derived: current 30 and max 120
                // give 0.25. Unlike the back bar, the front bar also updates the current/max text.
                if (rate.IsZero())
                {
                    rate = current.SafeDivide(max);
                }
                Gauge.SetFrontValue(rate);
                Gauge.SetValueText(current, max);
            }
        }

        public void SetBackGaugeValue(float current, float max, float rate = 0f)
        {
            if (Gauge != null)
            {
                if (rate.IsZero())
                {
                    rate = current.SafeDivide(max);
                }
                Gauge.SetBackValue(rate);
            }
        }

        public void FadeOut(float duration, float startDelayTime, UnityEngine.Events.UnityAction onComplete)
        {
            CanvasGroup?.FadeOut(duration, startDelayTime);

            CoroutineNextTimer(duration, onComplete);
        }
    }
}
