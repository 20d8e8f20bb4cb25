/*
 * A quest item pickup that collects itself half a second after spawning, or when a player touches
 * it after its mover has finished. Both paths run TryOperate and then Operate. Operate hands the
 * item to the inventory, spawns a quest notice with the item's icon and removes the pickup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    public class DropQuest : DropObject
    {
        private ItemNames _itemName;
        private VItem _questItemInfo;
        /// <summary>
        /// Handle of the running auto-pickup coroutine. It is null when none runs, which lets
        /// StartAutoOptain keep at most one running.
        /// </summary>
        private Coroutine _autoOptainCoroutine;

        public override void OnSpawn()
        {
            base.OnSpawn();

            StartAutoOptain();
        }

        public void Setup(VItem vItem)
        {
            _questItemInfo = vItem;
            _itemName = vItem.Name;

            SetAudioClip();
            SetSprite();
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            Vital owner = Singleton<VitalManager>.Instance.Find(collision);
            // Ignores colliders without a Vital, a Vital without an owner, and owners that are not
            // the player.
            if (owner == null || owner.Owner == null || owner.Owner.IsPlayer == false)
            {
                return;
            }

            if (Mover.IsCompleted == true)
            {
                if (TryOperate() == true)
                {
                    Operate();
                }

                // Stopped even when TryOperate refused, so once touched after landing the item no
                // longer tries to pick itself up.
                StopAutoOptain();
            }
        }

        private void SetAudioClip()
        {
        }

        private void SetSprite()
        {
            if (Renderer != null)
            {
                Renderer.TrySetSprite(_itemName.GetSpriteName());
            }
        }

        private void StartAutoOptain()
        {
            if (_autoOptainCoroutine == null)
            {
                _autoOptainCoroutine = StartXCoroutine(ProcessAutoOptain());
            }
        }

        private void StopAutoOptain()
        {
            StopXCoroutine(ref _autoOptainCoroutine);
        }

        private IEnumerator ProcessAutoOptain()
        {
            yield return new WaitForSeconds(0.5f);

            if (TryOperate() == true)
            {
                Operate();
            }

            // Cleared at the end so StartAutoOptain can start a new run on a later spawn.
            _autoOptainCoroutine = null;
        }

        public override void Operate()
        {
            base.Operate();
            UIInventoryHandler.TakeItem(_questItemInfo);

            // 습득 아이템 정보 알림
            string iconName = _itemName.GetSpriteName();
            string noticeText;
            // Items with a grade get the notice text variant that includes the grade.
            if (_questItemInfo.Grade != GradeNames.None)
            {
                noticeText = StringGetter.GetObtainNoticeString(_itemName, _questItemInfo.Grade);
            }
            else
            {
                noticeText = StringGetter.GetObtainNoticeString(_itemName);
            }

            ResourcesManager.SpawnQuestNotice(noticeText, iconName);

            Deselect();
            Despawn();
        }

        public override string GetDropObjectNameString()
        {
            return _questItemInfo.Grade.ToColorGradeString(_itemName.GetString());
        }
    }
}
