/*
 * Drives the player's HUD panel. It wires child widgets by path. When the PLAYER_CHARACTER_SPAWNED
 * global event arrives, it initialises the skill command items, refreshes the remaining-point icon
 * and links the player's Vital to the life, barrier and resource gauges. Other code then pushes
 * values in through the public setters, which forward to the gauges, the first potion slot and the
 * two buff groups. The value setters act only on gauges already linked by the spawn handler, while
 * the back-value setters act on any gauge that exists. Buffs go to the temporary or permanent
 * group according to their duration data.
 */
using BeldeRen;

using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class HUDPlayerCharacter : XBehaviour
    {
        /// <summary>
        /// Widget references filled by AutoGetComponents. Gauges and the potion item are
        /// null-checked wherever they are used, but SkillCommand and both buff groups must be
        /// assigned, as the methods using them do not check for null.
        /// </summary>
        public HUDSkillCommand SkillCommand;
        public UIGauge LifeGauge;
        public UIGauge BarrierGauge;
        public UIGauge ResourceGauge;
        public UCPotionItem Potion1Item;
        public HUDRemainingPoint RemainingPoint;
        public HUDBuffGroup TemporaryBuffGroup;
        public HUDBuffGroup PermanentBuffGroup;

        public bool Potion1Cooldowning => _potion1CooldownCoroutine != null;
        public bool Potion2Cooldowning => _potion2CooldownCoroutine != null;

        private readonly Coroutine _potion1CooldownCoroutine;
        private readonly Coroutine _potion2CooldownCoroutine;

        // 자동 참조 --------------
        public override void AutoGetComponents()
        {
            // Paths are relative to this object, so renaming or moving these children in the
            // hierarchy means changing these strings to match.
            SkillCommand = this.FindComponent<HUDSkillCommand>("Rect/#Skills");
            TemporaryBuffGroup = this.FindComponent<HUDBuffGroup>("Rect/#Buffs(Temporary)");
            PermanentBuffGroup = this.FindComponent<HUDBuffGroup>("Rect/#Buffs(Permanent)");

            LifeGauge = this.FindComponent<UIGauge>("Rect/#Gauge/Life Gauge");
            BarrierGauge = this.FindComponent<UIGauge>("Rect/#Gauge/Barrier Gauge");
            ResourceGauge = this.FindComponent<UIGauge>("Rect/#Gauge/Resource Gauge");
            Potion1Item = this.FindComponent<UCPotionItem>("Rect/#Potions/Potion1");
            // Found by type rather than by path, taking the first HUDRemainingPoint Unity finds
            // under this object; it may be null, which the spawn handler allows for with a
            // null-conditional call.
            RemainingPoint = GetComponentInChildren<HUDRemainingPoint>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Register and Unregister pass the same method group so the pair removes exactly this
            // subscription; the base calls keep inherited subscriptions paired as well.
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, this.OnPlayerCharacterSpawned);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, this.OnPlayerCharacterSpawned);
        }

        void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            // Skill setup and the icon refresh run again on every spawn event, while gauges are
            // only linked the first time, since each Link method skips a gauge whose LinkedVital
            // is already set.
            SetupSkills();

            RemainingPoint?.RefreshIcon();

            // 플레이어 캐릭터 정보 표시
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                // All three gauges share one Vital from CharacterManager; if Player is null
                // nothing is linked, and the later Set...GaugeValue calls then do nothing because
                // they require a linked gauge.
                LinkVitalOfLifeGauge(Singleton<CharacterManager>.Instance.Player.MyVital);
                LinkVitalOfBarrierGauge(Singleton<CharacterManager>.Instance.Player.MyVital);
                LinkVitalOfResourceGauge(Singleton<CharacterManager>.Instance.Player.MyVital);
            }
        }

        public void SetupSkills()
        {
            SkillCommand.SetupSkills();
        }

        public HUDCommandItem FindCommandItem(ActionNames commandName)
        {
            return SkillCommand.FindCommandItem(commandName);
        }

        /// <summary>
        /// Life logs the current rate whenever a vital is given, even if the gauge is missing or
        /// already linked; the barrier and resource versions below log only when they actually
        /// link.
        /// </summary>
        void LinkVitalOfLifeGauge(Vital vital)
        {
            if (vital != null)
            {
                Log.Info(LogTags.UI_Gauge, "플레이어 생명력 게이지를 설정합니다. {0}", vital.LifeRate.GetPercentString());

                if (LifeGauge != null && LifeGauge.LinkedVital == null)
                {
                    LifeGauge.LinkVital(vital, VitalResourceTypes.Life);
                }
            }
        }

        void LinkVitalOfBarrierGauge(Vital vital)
        {
            if (vital != null && BarrierGauge != null && BarrierGauge.LinkedVital == null)
            {
                Log.Info(LogTags.UI_Gauge, "플레이어 보호막 게이지를 설정합니다. {0}", vital.BarrierRate.GetPercentString());

                BarrierGauge.LinkVital(vital, VitalResourceTypes.Barrier);
            }
        }

        void LinkVitalOfResourceGauge(Vital vital)
        {
            if (vital != null && ResourceGauge != null && ResourceGauge.LinkedVital == null)
            {
                Log.Info(LogTags.UI_Gauge, "플레이어 자원 게이지를 설정합니다. {0}", vital.ResourceRate.GetPercentString());

                ResourceGauge.LinkVital(vital, VitalResourceTypes.Resource);
            }
        }

        /// <summary>
        /// Updates text and front fill from the vital; unlike barrier and resource, life also calls
        /// RefreshBackLineAnimation after setting the front value.
        /// </summary>
        public void SetLifeGaugeValue(Vital vital)
        {
            if (vital != null && LifeGauge != null && LifeGauge.LinkedVital != null)
            {
                Log.Info(LogTags.UI_Gauge, "플레이어 생명력 게이지를 설정합니다. {0}", vital.LifeRate.GetPercentString());

                LifeGauge.SetValueText(vital.CurrentLife, vital.MaxLife);
                LifeGauge.SetFrontValue(vital.LifeRate);
                LifeGauge.RefreshBackLineAnimation();
            }
        }

        public void SetBarrierGaugeValue(Vital vital)
        {
            if (vital != null && BarrierGauge != null && BarrierGauge.LinkedVital != null)
            {
                Log.Info(LogTags.UI_Gauge, "플레이어 보호막 게이지를 설정합니다. {0}", vital.BarrierRate.GetPercentString());

                BarrierGauge.SetValueText(vital.CurrentBarrier, vital.MaxBarrier);
                BarrierGauge.SetFrontValue(vital.BarrierRate);
            }
        }

        public void SetResourceGaugeValue(Vital vital)
        {
            if (vital != null && ResourceGauge != null && ResourceGauge.LinkedVital != null)
            {
                Log.Info(LogTags.UI_Gauge, "플레이어 자원 게이지를 설정합니다. {0}", vital.ResourceRate.GetPercentString());

                ResourceGauge.SetValueText(vital.CurrentResource, vital.MaxResource);
                ResourceGauge.SetFrontValue(vital.ResourceRate);
            }
        }

        /// <summary>
        /// Sets the back layer straight to the vital's life rate; only the gauge is null-checked,
        /// so vital must be non-null.
        /// </summary>
        public void SetLifeGaugeBack(Vital vital)
        {
            if (LifeGauge != null)
            {
                LifeGauge.SetBackValue(vital.LifeRate);
            }
        }

        /// <summary>
        /// Hands SubtractBackValue the rate that SafeDivide01 produces from current and max with a
        /// fallback argument of 0; DecreaseManaGaugeBack below does the same on the resource gauge.
        /// </summary>
        public void DecreaseLifeGaugeBack(float current, float max)
        {
            if (LifeGauge != null)
            {
                LifeGauge.SubtractBackValue(current.SafeDivide01(max, 0f));
            }
        }

        public void DecreaseManaGaugeBack(float current, float max)
        {
            if (ResourceGauge != null)
            {
                ResourceGauge.SubtractBackValue(current.SafeDivide01(max, 0f));
            }
        }

        /// <summary>
        /// A lifeRate that IsZero reports as zero, including the default, is treated as absent and
        /// replaced by the rate from current and max, so zero cannot be forced through this
        /// argument alone.
        /// </summary>
        public void SetLifeBackGauge(float current, float max, float lifeRate = 0f)
        {
            if (LifeGauge != null)
            {
                if (lifeRate.IsZero())
                {
                    lifeRate = current.SafeDivide01(max, 0f);
                }

                LifeGauge.SetBackValue(lifeRate);
            }
        }

        /// <summary>
        /// Adds to the existing back value rather than replacing it: with BackValue 0.4 and
        /// lifeRate 0.25 the gauge receives 0.65, and any limiting of the sum is left to
        /// SetBackValue.
        /// </summary>
        public void SetAddLifeBackGauge(float current, float max, float lifeRate = 0f)
        {
            if (LifeGauge != null)
            {
                if (lifeRate.IsZero())
                {
                    lifeRate = current.SafeDivide01(max, 0f);
                }

                LifeGauge.SetBackValue(LifeGauge.BackValue + lifeRate);
            }
        }

        /// <summary>
        /// Same direct assignment as SetLifeGaugeBack, on the resource gauge; vital must be
        /// non-null.
        /// </summary>
        public void SetResourceGaugeBack(Vital vital)
        {
            if (ResourceGauge != null)
            {
                ResourceGauge.SetBackValue(vital.ResourceRate);
            }
        }

        /// <summary>
        /// Same zero-means-derive and additive rule as SetAddLifeBackGauge, applied to the resource
        /// gauge.
        /// </summary>
        public void SetAddResourceBackGauge(float current, float max, float resourceRate = 0f)
        {
            if (ResourceGauge != null)
            {
                if (resourceRate.IsZero())
                {
                    resourceRate = current.SafeDivide01(max, 0f);
                }

                ResourceGauge.SetBackValue(ResourceGauge.BackValue + resourceRate);
            }
        }

        /// <summary>
        /// The potion methods forward only to the first potion slot and do nothing when it is
        /// missing.
        /// </summary>
        public void ActivatePotion1Cooldown()
        {
            if (Potion1Item != null)
            {
                Potion1Item.ActivatePotionCooldown();
            }
        }

        public void DeactivatePotion1Cooldown()
        {
            if (Potion1Item != null)
            {
                Potion1Item.DeactivatePotionCooldown();
            }
        }

        public void SetPotion1Cooldown(float cooldownRate, float lastTime)
        {
            if (Potion1Item != null)
            {
                Potion1Item.SetPotionCooldown(cooldownRate, lastTime);
            }
        }

        public void RefreshPotion1()
        {
            if (Potion1Item != null)
            {
                Potion1Item.Refresh();
            }
        }

        /// <summary>
        /// A buff is temporary if it has a positive Duration or MinDuration, or a conditional
        /// duration. For example, Duration 0, MinDuration 0 and ConditionalDuration false go to the
        /// permanent group. Returns whatever the chosen group's Add returns.
        /// </summary>
        public UCBuffItem AddBuffItem(Data.BuffAssetData assetData, int stack, int maxStack)
        {
            if (assetData.Duration > 0f || assetData.MinDuration > 0f || assetData.ConditionalDuration)
            {
                return TemporaryBuffGroup.Add(assetData.Name, stack, maxStack);
            }
            else
            {
                return PermanentBuffGroup.Add(assetData.Name, stack, maxStack);
            }
        }

        /// <summary>
        /// Uses the same test as AddBuffItem so removal searches the group the item was added to;
        /// if the asset's duration fields differ between add and remove, the other group is
        /// searched.
        /// </summary>
        public void RemoveBuffItem(Data.BuffAssetData assetData)
        {
            if (assetData.Duration > 0f || assetData.MinDuration > 0f || assetData.ConditionalDuration)
            {
                TemporaryBuffGroup.Remove(assetData.Name);
            }
            else
            {
                PermanentBuffGroup.Remove(assetData.Name);
            }
        }

    }
}
