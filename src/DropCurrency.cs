/*
 * Handles a dropped currency pickup. Setup chooses the animator variant and adds the amount to the
 * profile right away, so the later pickup only plays the visual. On spawn a coroutine waits 1.5
 * seconds and then operates the pickup automatically; selecting it earlier operates it at once and
 * stops that coroutine. Operate marks it as used and floats it up one unit over one second while
 * fading, and the end of the fade despawns it.
 */
using System.Collections;
using ObmeRix.Data;
using DG.Tweening;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class DropCurrency : DropObject
    {
        private CurrencyNames _currencyName;
        private int _amount;
        private Tweener _fadeTweener;
        private Coroutine _autoOptainCoroutine;

        public void Setup(CurrencyNames currencyName, int amount)
        {
            _currencyName = currencyName;
            _amount = amount;

            // The integer value of the currency enum picks the animation variant through the
            // Currency parameter.
            Animator.UpdateAnimatorFloatIfExists("Currency", _currencyName.ToInt(), true);

            // None or a non-positive amount leaves the profile untouched; for example, Gold with
            // 50 adds 50 immediately.
            if (_currencyName != CurrencyNames.None && _amount > 0)
            {
                ProfileInfo.Currency.Add(_currencyName, _amount);
            }
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            // Restores full opacity in case an earlier fade left the renderer transparent.
            Renderer?.SetAlpha(1f);
            StartAutoOptain();
        }

        public override void OnDespawn()
        {
            base.OnDespawn();
            // Passing false kills the tween without completing it, so its Despawn callback does
            // not fire.
            _fadeTweener?.Kill(false);
        }

        public override string GetDropObjectNameString()
        {
            return string.Empty;
        }

        /// <summary>
        /// Selection is only allowed once the mover has finished the drop motion.
        /// </summary>
        public override bool TrySelect()
        {
            return Mover.IsCompleted;
        }

        public override void Select()
        {
            if (TryOperate(null))
            {
                Operate();
            }
            // The coroutine is stopped even when operating fails, so the automatic pickup will not
            // fire later.
            StopAutoOptain();
        }

        public override void Operate()
        {
            base.Operate();

            // The lift, stop and fade all depend on CharacterInfo; if it is null the object stays
            // where it is.
            if (CharacterInfo != null)
            {
                IsOperated = true;
                transform.DOMoveY(position.y + 1f, 1f);
                Rigidbody.velocity = Vector3.zero;

                FadeOut();
            }
        }

        private void FadeOut()
        {
            _fadeTweener = Renderer?.FadeOut(0f, 1f, 0f);
            if (_fadeTweener != null)
            {
                // Despawn is driven by the end of the fade, so with no renderer there is no tween
                // and no despawn from here.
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

            if (TryOperate(null))
            {
                Operate();
            }
            // Cleared so that StartAutoOptain can start a fresh coroutine on the next spawn.
            _autoOptainCoroutine = null;
        }
    }
}
