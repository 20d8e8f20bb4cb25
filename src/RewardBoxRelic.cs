/*
 * A relic candidate shown inside a reward box, which the player can either take or destroy for
 * gold. Setup loads the relic's data, then sets the sprite, the gold price and the grade particles
 * from it, and unlocks the item half a second later. Selecting it opens a relic details panel,
 * locks casting and hides the minimap until it is deselected. Destroying it broadcasts
 * ITEM_RELIC_DESTROY with the relic name, pays Price gold and despawns the item. Taking it goes
 * through the relic collection, and a change popup opens when the collection does not accept the
 * relic directly.
 */
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class RewardBoxRelic : RewardBoxItem
    {
        public ParticleSystem[] GradeParticles;
        public ParticleEffect2D ParticleNormal;
        public ParticleEffect2D ParticleMagic;
        public ParticleEffect2D ParticleRare;
        public ParticleEffect2D ParticleLegendary;

        public RelicNames RelicName { get; set; }

        /// <summary>
        /// Clone of the relic's JSON entry, loaded in Setup; SetPrice and SetParticle read the
        /// price and grade from it, so it must be set before they run.
        /// </summary>
        private RelicData _relicData; // JSON 데이터
        /// <summary>
        /// Details panel spawned on selection; it is null while the item is not selected, and
        /// DespawnDetails resets it to null so a second call does nothing.
        /// </summary>
        private UIIngameRelicDetails _details;

        public override void AutoGetComponents()
        {
            // Every ParticleSystem found under children matched by "#Particle"; SetParticle loops
            // and recolors all of them by grade.
            GradeParticles = this.FindComponentsInChildren<ParticleSystem>("#Particle");
            ParticleNormal = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Normal");
            ParticleMagic = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Magic");
            ParticleRare = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Rare");
            ParticleLegendary = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Legendary");
        }

        public override void Select()
        {
            base.Select();
            SpawnDetails();

            // Casting stays locked and the minimap hidden while this item is selected; Deselect
            // restores both, so the two overrides must stay paired.
            XStaticBehaiour<UIManager>.Instance.LockCast = true;
            XStaticBehaiour<UIManager>.Instance.HUDMinimap.Hide();
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnDetails();

            XStaticBehaiour<UIManager>.Instance.LockCast = false;
            XStaticBehaiour<UIManager>.Instance.HUDMinimap.Show();
        }

        public void Setup(int index, RelicNames relicName)
        {
            Index = index;
            RelicName = relicName;
            // The data is loaded first because SetIcon, SetPrice and SetParticle below depend on
            // RelicName or _relicData.
            _relicData = JsonDataManager.FindRelicDataClone(RelicName);

            SetIcon();
            SetPrice();
            SetParticle();
            
            // The item only unlocks 0.5 after setup, through CoroutineNextRealTimer.
            CoroutineNextRealTimer(0.5f, Unlock);
        }

        private void SetIcon()
        {
            if (Renderer != null)
            {
                Renderer.TrySetSprite(TSSpriteEx.GetSpriteName(RelicName));
                // 기본적으로, 유물 이름에 따라 아이콘을 불러온다.
            }
        }

        private void SetPrice()
        {
            // With invalid data or no player, Price and CurrencyName keep whatever values they had
            // before.
            if (DataValidator.IsValid(_relicData))
            {
                var player = Singleton<CharacterManager>.Instance.Player;
                if (player != null)
                {
                    // 유물조각 가격
                    CurrencyName = CurrencyNames.Gold;

                    float listenerGoldRateByDestroy = player.Stat.FindValue(StatNames.IncreaseGoldRateByDestroy);
                    // A zero stat means no modifier, so the full DestroyPrice is paid rather than
                    // nothing; otherwise the stat scales the whole price, e.g. DestroyPrice 200
                    // with a rate of 1.5 gives Mathf.RoundToInt(300) = 300 gold.
                    if (!listenerGoldRateByDestroy.IsZero())
                    {
                        Price = Mathf.RoundToInt(_relicData.DestroyPrice * listenerGoldRateByDestroy);
                    }
                    else
                    {
                        Price = _relicData.DestroyPrice;
                    }
                }
            }
        }

        private void SetParticle()
        {
            // A null array only skips the recoloring; the four grade effects below are still
            // switched.
            if (GradeParticles != null)
            {
                for (int n = 0; n < GradeParticles.Length; n++)
                {
                    // main returns a module struct, but Unity routes its property setters to the
                    // particle system, so writing through this local copy changes the system
                    // itself.
                    var mainParticle = GradeParticles[n].main;
                    mainParticle.loop = true;
                    mainParticle.startColor = TSColors.GetColor(_relicData.Grade, 0.13f);

                    GradeParticles[n].SetActive(true);
                }
            }

            // At most one of the four grade effects is switched on, the one matching the grade; a
            // grade outside these four leaves all of them off.
            ParticleNormal?.SetActive(_relicData.Grade == GradeNames.Normal);
            ParticleMagic?.SetActive(_relicData.Grade == GradeNames.Magic);
            ParticleRare?.SetActive(_relicData.Grade == GradeNames.Rare);
            ParticleLegendary?.SetActive(_relicData.Grade == GradeNames.Legendary);
        }

        public override void OrderOperate()
        {
            base.OrderOperate();

            // TrialsBox listens for this event to despawn the other candidates of the same box.
            GlobalEvent<RelicNames>.Send(GlobalEventType.ITEM_RELIC_DESTROY, RelicName);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Gold_Drop);

            // Price and CurrencyName come from SetPrice during Setup; the floaty text spawned next
            // shows the same Price.
            ProfileInfo.Currency.Add(CurrencyName, Price);
            SpawnFloatyText();

            // Despawn is deferred by 1.2, while Deselect runs immediately to close the details
            // panel and restore casting and the minimap.
            CoroutineNextRealTimer(1.2f, Despawn);
            Deselect();
        }

        public override string GetOrderInteractionString()
        {
            // The order interaction on a relic is labeled with the destroy string, matching what
            // OrderOperate does.
            return GetDestroyString();
        }

        public override void TakeItem()
        {
            Log.Info(LogTags.Relic, "보상 상자에서 유물(" + RelicName.ToLogString() + ")을 획득합니다.");
            // When the collection does not accept the relic, a relic change popup opens instead.
            if (!Singleton<RelicCollectionManager>.Instance.TryTakeRelic(RelicName))
            {
                // 유물 변경 선택 팝업을 스타팅.
                SpawnRelicChangePopup();
            }
        }

        private void SpawnDetails()
        {
            // The cast yields null if the spawned panel is not a UIIngameRelicDetails, which the
            // null check below covers.
            _details = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnIngameDetails(
                UIDetailsNames.IngameRelic, UIDetailPoint)
                as UIIngameRelicDetails;
            if (_details != null)
            {
                _details.Setup(RelicName, false);
                _details.SetPreview();
            }
        }

        protected void DespawnDetails()
        {
            if (_details != null)
            {
                _details.CloseWithFailure();
                _details = null;
            }
        }

        private void SpawnRelicChangePopup()
        {
            //유물 변경 선택 팝업을 스타팅.
            Singleton<RelicCollectionManager>.Instance.SpawnRelicChangePopup(RelicName, OnDespawnRelicChangePopup);
        }

        private void OnDespawnRelicChangePopup(bool isSwappedRelic)
        {
            // When the popup closes without a swap, the relic is passed to ThrowGroundRelic.
            if (!isSwappedRelic)
            {
                //새로운 유물 후보 등록
                Singleton<RelicCollectionManager>.Instance.ThrowGroundRelic(RelicName);
            }
        }

        private void SpawnFloatyText()
        {
            // The floaty point is reset to its parent's origin so each text starts from the same
            // place.
            UIFloatyPoint.localPosition = Vector3.zero;

            // The price is inserted into the "GoldFormat" string and prefixed with a plus sign,
            // e.g. Price 300 becomes "+" followed by that format applied to 300.
            string goldMark = JsonDataManager.FindStringClone("GoldFormat");
            var floatyText = ResourcesManager.SpawnFloatyText("+" + string.Format(goldMark, Price), 
                UIFloatyMoveNames.Gold, UIFloatyPoint);
            if (floatyText != null)
            {
                floatyText.StartMove();
            }
        }
    }
}
