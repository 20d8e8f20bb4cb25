/*
 * A rune pickup that always shows its legendary effect and picks itself up 1.5 seconds after
 * spawning if TryOperate allows. Operate gives the rune to the inventory, shows an unlock notice
 * and fades the sprite out, and the despawn runs when the fade tween completes. Despawn stops any
 * pending auto-pickup. OnSpawn restores full alpha so an object spawned again after a fade is
 * visible.
 */
using DG.Tweening;
using System;
using System.Collections;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Rendering;

namespace ObmeRix
{
    public class DropRune : DropObject
    {
        public ParticleEffect2D ParticleLegendary;

        private RuneNames _runeName;
        private RuneData _runeData;

        /// <summary>
        /// Tween returned by FadeOut. It is killed without completing on despawn, so its onComplete
        /// does not call Despawn again.
        /// </summary>
        private Tweener _fadeTweener;

        private Coroutine _autoOptainCoroutine;

        public override void AutoGetComponents()
        {
            ParticleLegendary = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_rune_tinkle_Legendary");
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            Renderer?.SetAlpha(1f);

            StartAutoOptain();
        }

        public override void OnDespawn()
        {
            base.OnDespawn();
            _fadeTweener?.Kill(false);
        }

        /// <summary>
        /// Stops the auto-pickup coroutine first, so it cannot operate the rune after it has been
        /// removed.
        /// </summary>
        public override void Despawn()
        {
            StopAutoOptain();
            base.Despawn();
        }

        public void Setup(RuneNames runeName)
        {
            _runeName = runeName;
            _runeData = JsonDataManager.FindRuneDataClone(runeName);

            ShowParticle();
            SetSprite();
        }

        private void ShowParticle()
        {
            ParticleLegendary?.SetActive(true);
        }

        private void SetSprite()
        {
            if (Renderer != null)
            {
                Renderer.TrySetSprite(_runeName.GetSpriteName());
            }
        }

        public override void Operate()
        {
            base.Operate();

            UIInventoryHandler.TakeRune(_runeName);

            string noticeText = StringGetter.GetUnlockRuneNoticeString(_runeName);
            var iconName = _runeName.GetSpriteName();
            ResourcesManager.SpawnQuestNotice(noticeText, iconName);

            Deselect();
            FadeOut();
        }

        public override string GetDropObjectNameString()
        {
            var runeData = JsonDataManager.FindRuneDataClone(_runeName);

            string nickname = _runeName.GetString();
            if (runeData.IsValid())
            {
                nickname = string.Format("({0}) {1}", runeData.Index, _runeName.GetString());
            }

            // The name is always coloured as legendary. With valid data, a rune with index 3 reads
            // as (3) followed by its name.
            return GradeNames.Legendary.ToColorGradeString(GradeNames.Legendary.ToColorGradeString(nickname));
        }

        private void FadeOut()
        {
            // Despawn is attached as the completion callback only when a tweener comes back.
            _fadeTweener = Renderer?.FadeOut(0f, 1f, 0f);
            if (_fadeTweener != null)
            {
                _fadeTweener.onComplete = Despawn;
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
            yield return new WaitForSeconds(1.5f);

            if (TryOperate() == true)
            {
                Operate();
            }

            // Cleared so a later spawn can start a new run.
            _autoOptainCoroutine = null;
        }
    }
}
