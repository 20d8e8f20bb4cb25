/*
 * Drives a cooldown overlay made of a mask image, a frame and a countdown text. The mask image
 * slides between EndPoint and a zero start point to show progress. Callers show or hide the three
 * parts together with Activate or Deactivate, pass progress to Fillamount and pass remaining
 * seconds to RefreshCooldownText. RefreshCooldownText fires the callback registered through
 * ActiavteAbleEvent once the time reaches zero.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class HUDCommandCooldown : XBehaviour
    {
        public RectTransform CooldownRect;

        public Image CooldownFrame;
        public TextMeshProUGUI CooldownText;
        /// <summary>
        /// Set only by ActiavteAbleEvent and invoked by every RefreshCooldownText call whose
        /// remaining time is zero or below.
        /// </summary>
        private UnityAction actiavteAble;

        public override void AutoGetComponents()
        {
            this.CooldownRect = this.FindComponent<RectTransform>("Mask/Images");
            this.CooldownText = this.FindComponent<TextMeshProUGUI>("Cooldown Text");
            this.CooldownFrame = this.FindComponent<Image>("Cooldown Frame");
        }

        public Vector3 EndPoint = new Vector3(0, 60, 0);
        private Vector3 _startPoint = new Vector3(0, 0, 0);

        public void Deactivate()
        {
            CooldownRect.gameObject.SetActive(false);
            CooldownText.SetActive(false);
            CooldownFrame.SetActive(false);
        }

        public void Activate(bool _isCooldowning)
        {
            CooldownRect.gameObject.SetActive(_isCooldowning);
            CooldownText.SetActive(_isCooldowning);
            CooldownFrame.SetActive(_isCooldowning);
        } 

        public void Fillamount(float amount)
        {
            //적용할 fillamount -> lerf값
            var fillAmountLift = Mathf.Lerp(0, 1, amount);

            //lerp 값에 따라 end와 start중 한 곳에 가까운 포지션으로 이동시켜줌
            var nextPoint = Vector3.Lerp(EndPoint, _startPoint, fillAmountLift);

            // Mathf.Lerp and Vector3.Lerp clamp their factor to 0..1. An amount of 0.25 gives
            // (0,45,0), and an amount of 1 reaches the start point. Coordinates are rounded to
            // whole pixels and z is set to 0.
            CooldownRect.anchoredPosition3D = new Vector3(Mathf.RoundToInt(nextPoint.x), Mathf.RoundToInt(nextPoint.y));
        }

        public void RefreshCooldownText(float lastTime)
        {
            if (this.CooldownText != null)
            {
                string valueText;
                // Above one second the text shows whole seconds rounded up, so 3.2 reads 4. At
                // exactly 1.0 and below, the text comes from CeilingWithDigits with one digit
                // instead.
                if (lastTime > 1.0f)
                {
                    valueText = Mathf.CeilToInt(lastTime).ToString();
                    this.CooldownText.SetText(valueText);
                }
                else
                {
                    valueText = lastTime.CeilingWithDigits(1).ToString();
                    this.CooldownText.SetText(valueText);
                }

                if (lastTime <= 0.0f)
                {
                    actiavteAble();
                }
            }
        }

        public void ActiavteAbleEvent(UnityAction unityAction)
        {
            actiavteAble = unityAction;
        }

    }
}
