/*
 * Runs a timed cooldown on a gauge. StartCooldown records an end time and starts a per-frame
 * coroutine that fills the front bar toward full and writes remaining and total time as text.
 * StopCooldown forces the bar full, turns it red and stops the coroutine. A separate punch-scale
 * tween gives a short shake, and it is held in one field so only one plays at a time.
 */
using DG.Tweening;
using BeldeRen;
using UnityEngine;
namespace ObmeRix.UserInterface
{
    public class UICooldownGauge : UIGauge
    {
        float _cooldownTime;
        float _endTime;
        Coroutine _coroutine;
        DG.Tweening.Tweener _tweener;

        public void StartCooldown(float cooldownTime)
        {
            // A call while a cooldown is already running is ignored, so the end time is not pushed
            // back.
            if (_coroutine == null)
            {
                _endTime = Time.time + cooldownTime; // 종료 시간 설정
                _cooldownTime = cooldownTime;

                _coroutine = StartXCoroutine(ProcessCooldown());
            }
        }

        System.Collections.IEnumerator ProcessCooldown()
        {
            SetFrontColor(Color.gray);

            float lastTime = _cooldownTime;
            do
            {
                // 최대 쿨타임 시간에 도달하기 전까지 쿨타임 시전 처리
                lastTime = _endTime - Time.time;
                // The bar shows the elapsed share of the cooldown, for example 2 of 3 seconds left
                // gives about 0.33.
                float normalized = 1.0f - lastTime.SafeDivide01(_cooldownTime);
                SetFrontValue(normalized);

                // Above one second the text is rounded with zero digits, and in the last second
                // with two, for example 0.47/3.
                if (lastTime > 1.0f)
                {
                    SetValueText($"{lastTime.CeilingWithDigits(0)}/{_cooldownTime}");
                }
                else
                {
                    SetValueText($"{lastTime.CeilingWithDigits(2)}/{_cooldownTime}");
                }

                yield return new WaitForEndOfFrame(); // 프레임 대기
            } while (lastTime > 0.0f);

            // Clearing the handle lets a later StartCooldown begin a new cooldown.
            _coroutine = null;
        }

        public void StopCooldown()
        {
            SetFrontValue(1.0f);
            SetValueText($"0/{_cooldownTime}");
            SetFrontColor(Color.red);

            StopXCoroutine(ref _coroutine);
        }

        public void StartPunchScale()
        {
            if (_tweener == null)
            {
                _tweener = transform.DOPunchScale(Vector2.one * 0.005f, 0.2f, 10, 1);
                // The completion callback clears the field so StartPunchScale can play again.
                _tweener.onComplete = OnCompletePunchScale;
            }
        }

        void OnCompletePunchScale() { _tweener = null; }

        public void StopPunchScale()
        {
            if (_tweener != null)
            {
                // By default Kill does not run onComplete, so the field is cleared here.
                _tweener.Kill();
                _tweener = null;
            }
        }
    }
}
