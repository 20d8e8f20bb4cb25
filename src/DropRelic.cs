/*
 * A relic pickup that resolves in one of two ways: taking it into the relic collection, or
 * destroying it for gold. Setup looks up the relic's data, computes the gold price, shows sprite,
 * outline, particle and sound, and registers the relic as dropped with the collection manager.
 * Operate takes it directly when the collection accepts it, or opens a swap popup whose callback
 * finishes the take. OrderOperate instead pays the price, unregisters the drop and announces the
 * destruction by a global event.
 */
using DG.Tweening;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Rendering;

namespace ObmeRix
{
    public class DropRelic : DropObject
    {
        public ParticleEffect2D ParticleNormal;
        public ParticleEffect2D ParticleMagic;
        public ParticleEffect2D ParticleRare;
        public ParticleEffect2D ParticleLegendary;

        private RelicNames _relicName;
        private RelicData _relicData;

        public override void AutoGetComponents()
        {
            ParticleNormal = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Normal");
            ParticleMagic = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Magic");
            ParticleRare = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Rare");
            ParticleLegendary = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Legendary");
        }

        public void Setup(RelicNames relicName)
        {
            _relicName = relicName;
            _relicData = JsonDataManager.FindRelicDataClone(relicName);

            SetPrice();
            SetSprite();
            ShowParticle();
            PlaySFX();

            // Registered after the other setup steps. Each path in this class that despawns the
            // relic first unregisters it as dropped.
            Singleton<RelicCollectionManager>.Instance.RegisterDropRelic(_relicName);
        }

        /// <summary>
        /// Only when the data is valid and a player exists, sets gold as the currency and the price
        /// to DestroyPrice scaled by the IncreaseGoldRateByDestroy stat. Otherwise both are left as
        /// they were. A rate of 0 means no scaling rather than a free relic: DestroyPrice 150 gives
        /// 150 at rate 0 and 225 at rate 1.5.
        /// </summary>
        private void SetPrice()
        {
            RelicData relicData = JsonDataManager.FindRelicDataClone(_relicName);
            if (relicData.IsValid() == true)
            {
                PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
                if (player != null)
                {
                    CurrencyName = CurrencyNames.Gold;
                    float rate = player.Stat.FindValue(StatNames.IncreaseGoldRateByDestroy);
                    if (rate.IsZero() == false)
                    {
                        Price = Mathf.RoundToInt(relicData.DestroyPrice * rate);
                    }
                    else
                    {
                        Price = relicData.DestroyPrice;
                    }
                }
            }
        }

        private void SetSprite()
        {
            if (Renderer != null)
            {
                Renderer.TrySetSprite(_relicName.GetSpriteName());
                ShowOutline();
                SetOutlineColor(_relicData.Grade);
            }
        }

        private void ShowParticle()
        {
            ParticleNormal?.SetActive(_relicData.Grade == GradeNames.Normal);
            ParticleMagic?.SetActive(_relicData.Grade == GradeNames.Magic);
            ParticleRare?.SetActive(_relicData.Grade == GradeNames.Rare);
            ParticleLegendary?.SetActive(_relicData.Grade == GradeNames.Legendary);
        }

        private void PlaySFX()
        {
            if (_relicData.Grade == GradeNames.Legendary)
            {
                AudioManager.Instance.PlaySFXOneShot(SoundNames.Legendary_Drop, position);
            }
            else
            {
                AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Miscellaneous_Drop, position);
            }
        }

        public override void Operate()
        {
            base.Operate();

            // When the collection refuses the relic, it stays on the ground until the popup
            // reports a swap.
            if (Singleton<RelicCollectionManager>.Instance.TryTakeRelic(_relicName) == true)
            {
                Singleton<RelicCollectionManager>.Instance.UnregisterDropRelic(_relicName);
                // The relic is owned now, so it does not go back to the pool of relics that drop.
                Singleton<RelicCollectionManager>.Instance.UnregisterCandidate(_relicName);
                Despawn();
            }
            else
            {
                SpawnRelicChangePopup();
            }
        }

        /// <summary>
        /// Unlike a take, destroying removes only the drop registration and leaves the relic
        /// registered as a candidate.
        /// </summary>
        public override void OrderOperate()
        {
            base.OrderOperate();

            ProfileInfo.Currency.Add(CurrencyName, Price);
            SpawnFloatyText();

            AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Gold_Drop);
            Singleton<RelicCollectionManager>.Instance.UnregisterDropRelic(_relicName);
            Despawn();

            GlobalEvent<RelicNames>.Send(GlobalEventType.ITEM_RELIC_DESTROY, _relicName);
        }

        private void SpawnRelicChangePopup()
        {
            Singleton<RelicCollectionManager>.Instance.SpawnRelicChangePopup(_relicName,
                OnDespawnRelicChangePopup);
        }

        /// <summary>
        /// Called when the swap popup closes. Without a swap, the relic stays on the ground and
        /// stays registered as dropped.
        /// </summary>
        private void OnDespawnRelicChangePopup(bool isSwappedRelic)
        {
            if (isSwappedRelic == true)
            {
                Singleton<RelicCollectionManager>.Instance.UnregisterDropRelic(_relicName);
                // The relic is owned now, so it does not go back to the pool of relics that drop.
                Singleton<RelicCollectionManager>.Instance.UnregisterCandidate(_relicName);
                Despawn();
            }
        }

        private void SpawnFloatyText()
        {
            // The floaty point is reset to the pickup's local origin before each spawn.
            UIFloatyPoint.localPosition = Vector3.zero;

            string costFormat = JsonDataManager.FindStringClone("GoldFormat");
            // Example: a price of 225 shows a plus sign followed by the GoldFormat text with 225
            // filled in.
            UIFloatyText floatyText = ResourcesManager.SpawnFloatyText("+" + string.Format(costFormat, Price),
                UIFloatyMoveNames.Gold, UIFloatyPoint);
            if (floatyText != null)
            {
                floatyText.StartMove();
            }
        }

        public override string GetDropObjectNameString()
        {
            return _relicData.Grade.ToColorGradeString(_relicName.GetString());
        }

        /// <summary>
        /// The secondary interaction is labelled with the base destroy string, matching what
        /// OrderOperate does.
        /// </summary>
        public override string GetOrderInteractionString()
        {
            return GetDestroyString();
        }
    }
}
