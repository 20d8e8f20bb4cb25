/*
 * Base for the selectable items a reward chest spawns. Operating an item broadcasts the select
 * event with its Index, which every chest receives, plays a select sound and despawns the item
 * after a 1.2 timer. The chest then calls TakeItem on the picked item and DespawnByDeselect on the
 * rest.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;

using ObmeRix.Audio;
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix
{
    public class RewardBoxItem : MapObject
    {
        public Transform UIDetailPoint;

        /// <summary>
        /// Slot index set by each subclass's Setup; it is sent with the select event and matched
        /// against list positions by the chest.
        /// </summary>
        public int Index { get; set; }
        private Coroutine _fadeCoroutine = null;

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
        }

        public override void AutoGetComponents()
        {
            UIDetailPoint = this.FindComponent<Transform>("#Point/UIDetailPoint");
        }

        public override void Activate()
        {
            base.Activate();
            // Sets the material's _FadeAmount to -0.1 each time the item appears.
            Renderer.material.SetFloat("_FadeAmount", -0.1f);
        }

        public override string GetInteractionString()
        {
            return JsonDataManager.FindStringClone("Acquire");
        }

        public override void Operate()
        {
            base.Operate();
        }

        protected override void OnOperate()
        {
            GlobalEvent<int>.Send(GlobalEventType.ITEM_REWARD_BOX_SELECT_ITEM, Index);
            AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Select);
            CoroutineNextRealTimer(1.2f, Despawn);
            base.OnOperate();
        }

        public void DespawnByDeselect()
        {
            // Locks the item so it cannot be operated while its despawn animation plays.
            Lock();
            PlayDespawnTriggerAnimation();
            Despawn();
        }

        public override void Despawn()
        {
            // Stops any running fade before despawning.
            StopXCoroutine(ref _fadeCoroutine);
            base.Despawn();
        }

        public virtual void TakeItem()
        {
            HideOutline();
        }
    }
}
