/*
 * A reward-box item that grants a soul gem. Setup maps the soul gem name to an item name and
 * reuses the player's existing inventory item if there is one; otherwise it generates a new item
 * for the first empty Quest slot. Setup also sets the icon, plays the spawn animation, and after
 * 1.2 s shows one particle and unlocks the item. OnOperate raises an owned gem's level by one, or
 * takes a new gem into the inventory if it fits, then registers the gem with the character and
 * lets the base class show the pickup notice. Select and Deselect open and close a details panel
 * that follows UIDetailPoint.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class RewardSoulGem : RewardBoxItem
    {
        public SoulGemNames SoulGemName { get; private set; }
        public ParticleSystem[] Particles;

        // 획득한 아이템 정보
        private VItem _itemInfo;
        /// <summary>
        /// The item name is resolved from the soul gem's enum name in Setup.
        /// </summary>
        private ItemNames _itemName;
        /// <summary>
        /// True when the gem already existed in the inventory; it decides which branch OnOperate
        /// takes.
        /// </summary>
        private bool _isItemLoaded;
        /// <summary>
        /// The details panel is created on the first Select, reused on later ones, and cleared on
        /// Deselect.
        /// </summary>
        private UISoulGemDetails _details;

        public override void AutoGetComponents()
        {
            Particles = base.GetComponentsInChildren<ParticleSystem>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            DeactivateAllParticles();
        }

        public override void Select()
        {
            base.Select();
            SpawnDetails();
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnDetails();
        }

        public void Setup(int index, SoulGemNames soulGemName)
        {
            SoulGemName = soulGemName;
            // Converts through the enum's name, so an ItemNames member with the same name must
            // exist.
            _itemName = soulGemName.ToString().ConvertTo<ItemNames>();

            // A missing inventory entry falls back to a newly generated item, so _itemInfo is set
            // by whichever path succeeds.
            if (!TryLoadItemInfo())
            {
                CreateItemInfo();
            }

            Index = index;
            SetIconSprite();

            PlaySpawnTriggerAnimation();

            // The particle and the unlock share the 1.2 s delay, so the item becomes usable when
            // its particle appears.
            CoroutineNextTimer(1.2f, ActivateParticle);
            CoroutineNextTimer(1.2f, Unlock);
        }

        private bool TryLoadItemInfo()
        {
            _itemInfo = ProfileInfo.Inventory.FindItem(_itemName);
            _isItemLoaded = _itemInfo != null;
            return _isItemLoaded;
        }

        private void CreateItemInfo()
        {
            // The new gem's slot index is the first empty Quest slot at Setup time.
            int index = ProfileInfo.Inventory.GetEmptySlotIndex(ToggleSlotTypes.Quest);
            _itemInfo = VItemGenerator.CreateSoulGem(_itemName, index);
        }

        private void SetIconSprite()
        {
            // 아이콘 스프라이트 설정
            Renderer.TrySetSprite(TSSpriteEx.GetSpriteName(SoulGemName));
        }

        private void ActivateParticle()
        {
            if (Particles == null)
            {
                return;
            }

            // The particle is chosen by the enum value minus one, and values at or below zero show
            // no particle. Example: with 5 particles, value 3 lights Particles[2], and value 7
            // gives index 6, which wraps to 6 % 5 = 1.
            int soulGemNameValue = SoulGemName.ToInt() - 1;
            if (soulGemNameValue < 0)
            {
                return;
            }

            if (Particles.Length > soulGemNameValue)
            {
                Particles[soulGemNameValue].gameObject.SetActive(true);
            }
            else
            {
                soulGemNameValue %= Particles.Length;
                Particles[soulGemNameValue].gameObject.SetActive(true);
            }
        }

        private void DeactivateAllParticles()
        {
            if (Particles != null)
            {
                for (int i = 0; i < Particles.Length; i++)
                {
                    Particles[i].gameObject.SetActive(false);
                }
            }
        }

        protected override void OnOperate()
        {
            // When no item info exists, the method returns before DeactivateAllParticles, so the
            // particle stays on.
            if (_itemInfo == null)
            {
                Log.Warning("보상으로 얻는 영혼 보석({0}, {1})의 아이템 정보를 불러오지도, 생성하지도 못했습니다.", _itemName.ToLogString(), SoulGemName);
                return;
            }
            else
            {
                // An owned gem only gains a level; a new gem must first pass TryTakeItem. If that
                // check fails, nothing is registered, no notice is shown, and only the particles
                // turn off.
                if (_isItemLoaded)
                {
                    // 레벨 1 증가(새로운 획득)
                    _itemInfo.AddLevel(1);

                    // 캐릭터 정보에 영혼 보석 등록
                    CharacterInfo.SoulGem.Register(SoulGemName);

                    // UI 스포너에서 획득 팝업 실행(알림)
                    base.OnOperate();
                }
                else if (UIInventoryHandler.TryTakeItem(_itemInfo.Name))
                {
                    UIInventoryHandler.TakeItem(_itemInfo);

                    // 캐릭터 정보에 영혼 보석 등록
                    CharacterInfo.SoulGem.Register(SoulGemName);

                    // UI 스포너에서 획득 팝업 실행(알림)
                    base.OnOperate();
                }
            }

            DeactivateAllParticles();
        }

        private void SpawnDetails()
        {
            // The spawned details panel must be a UISoulGemDetails; otherwise _details stays null
            // and no panel is set up.
            if (_details == null)
            {
                UIDetails details = ResourcesManager.SpawnIngameDetails(UIDetailsNames.IngameSoulGem, UIDetailPoint);
                if (details != null)
                {
                    _details = details as UISoulGemDetails;
                }
            }

            if (_details != null)
            {
                _details.Setup(SoulGemName, true);

                // UIFollowObject
                UIFollowObject followObject = _details.GetComponent<UIFollowObject>();
                if (followObject != null)
                {
                    // Makes the panel track UIDetailPoint on screen.
                    followObject.Setup(UIDetailPoint);
                }
            }
        }

        protected void DespawnDetails()
        {
            if (_details != null)
            {
                // Closes the panel and drops the reference, so the next Select spawns a fresh one.
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
