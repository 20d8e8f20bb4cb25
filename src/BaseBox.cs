/*
 * A map object box whose drop spawner is refreshed each time the box activates. The box level
 * comes from the profile's current difficulty. On deactivation, the box plays its operate
 * animation as the destroyed effect. When the box hits anything on the obstacle layers, its
 * rigidbody becomes static so it stays where it landed.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class BaseBox : MapObject
    {
        public int Index = 0;

        public TSDropObjectSpawner DropObjectSpawner;
        public float DropDelayTime;
        public float DropIntervalTime;
        public float AddForcePowerCurrency;
        public float AddForcePowerPotion;

        public int Level = 1;

        public override void AutoGetComponents()
        {
            // Takes the first TSDropObjectSpawner found on this object or its children.
            DropObjectSpawner = GetComponentInChildren<TSDropObjectSpawner>();
        }

        public override void Activate()
        {
            base.Activate();
            RefreshDropObjectSpawner();
        }

        public override void Deactivate()
        {
            base.Deactivate();

            // 파괴됐을 때 이펙트
            PlayOperateAnimation();
        }

        public override string GetInteractionString()
        {
            return JsonDataManager.FindStringClone("Open");
        }

        private void RefreshDropObjectSpawner()
        {
            // 상자의 레벨(드랍 아이템 리스트의 등급)
            Level = ProfileInfo.GetItemLevelByCurrentDifficulty();

            // 드랍 아이템 리스트 갱신 (레벨 설정)
            if (DropObjectSpawner != null)
            {
                DropObjectSpawner.SetLevel();
                DropObjectSpawner.RefreshItemList();
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // Only collisions with objects in the Obstacles layer mask count.
            if (collision.gameObject.IsInMask(TSLayers.Mask.Obstacles) == true)
            {
                OnCollision();
            }
        }

        /// <summary>
        /// Virtual so subclasses can add landing behavior; the base version only freezes the body.
        /// </summary>
        protected virtual void OnCollision()
        {
            if (Rigidbody != null)
            {
                Rigidbody.bodyType = RigidbodyType2D.Static;
            }
        }
    }
}
