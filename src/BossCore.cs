/*
 * A reward container spawned for a boss that drops loot through its TSDropObjectSpawner. Setup
 * must be called before DropItem: it stores BossName, which SpawnQuestItem switches on, and it
 * sets the spawner's level, target gold chance and item list. Activate plays the spawn animation,
 * starts the particle effect and locks the core for one second. DropItem stops the particle and
 * starts ProcessDrop, which waits DropDelayTime, spawns any boss-specific quest item and then
 * starts the spawner's drop.
 */
using System.Collections;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 고대 마수 보스의 보상을 담는 저장소
    /// </summary>
    public class BossCore : MapObject
    {
        public CharacterNames BossName { get; set; }

        public Transform[] ItemPoints;
        public TSDropObjectSpawner DropObjectSpawner;

        public float DropDelayTime;

        [Tooltip("1회 드랍 간격 시간입니다.")]
        public float DropIntervalTime;

        [Tooltip("장비 드랍 오브젝트의 기본 이동 힘에 추가로 더 해줄 힘입니다. ")]
        public float AddForcePowerEquipment;

        [Tooltip("재화 드랍 오브젝트의 기본 이동 힘에 추가로 더 해줄 힘입니다. ")]
        public float AddForcePowerCurrency;

        [Tooltip("룬 드랍 오브젝트의 기본 이동 힘에 추가로 더 해줄 힘입니다. ")]
        public float AddForcePowerRune;

        [Tooltip("룬 드랍 오브젝트의 기본 이동 힘에 추가로 더 해줄 힘입니다. ")]
        public float AddForcePowerPotion;

        public ParticleEffect2D Particle;

        public override void AutoSetting()
        {
            Name = MapObjectNames.BossCore;
        }

        /// <summary>
        /// The override is empty, so no base naming runs for this object.
        /// </summary>
        public override void AutoNaming()
        {
        }

        public override void AutoGetComponents()
        {
            DropObjectSpawner = GetComponentInChildren<TSDropObjectSpawner>();
            // Item points are the children of the "Renderer" child, not "Renderer" itself.
            ItemPoints = this.FindComponent<Transform>("Renderer").GetComponentsInOnlyChildren<Transform>();
            Particle = GetComponentInChildren<ParticleEffect2D>();
        }

        public override string GetInteractionString()
        {
            return JsonDataManager.FindStringClone("Open");
        }

        public override void Activate()
        {
            base.Activate();
            PlaySpawnAnimation();

            // 파티클을 플레이합니다.
            Particle.SetActive(true);

            // Locked right after activation and unlocked by a timer one second later, so the core
            // cannot be opened while it spawns.
            Lock();
            CoroutineNextTimer(1.0f, Unlock);
        }

        public void Setup(CharacterNames bossName, int level, float targetGoldChance)
        {
            // Stored for SpawnQuestItem, which runs later inside ProcessDrop.
            BossName = bossName;

            // 드랍 아이템 리스트 갱신 (레벨 설정)
            if (DropObjectSpawner != null)
            {
                DropObjectSpawner.SetLevel();
                DropObjectSpawner.SetTargetGoldDropChance(targetGoldChance);
                DropObjectSpawner.RefreshItemList();
            }
        }

        public void DropItem()
        {
            // 프리팹을 드랍합니다
            StartXCoroutine(ProcessDrop());

            // 파티클을 종료합니다.
            Particle.SetActive(false);
        }

        private IEnumerator ProcessDrop()
        {
            yield return new WaitForSeconds(DropDelayTime);

            // The quest item spawns before the spawner's drop starts.
            SpawnQuestItem();
            DropObjectSpawner.StartDrop();
        }

        private void SpawnQuestItem()
        {
            switch (BossName)
            {
                // Only Longmore has a quest item: the horn is spawned at the core's position only
                // while its quest is incomplete and the inventory does not already hold it, so the
                // player never gets a second copy.
                case CharacterNames.Longmore:
                    if (!ProfileInfo.Quest.IsCompleted(QuestNames.PurifiedTreeSpiritHorn))
                    {
                        if (!ProfileInfo.Inventory.Contains(ItemNames.FallenLongmoresHorn))
                        {
                            ResourcesManager.SpawnDropQuestItem(ItemNames.FallenLongmoresHorn, position);
                        }
                    }
                    break;
            }
        }
    }
}
