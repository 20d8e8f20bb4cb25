/*
 * Shows a remaining-monster count as "x" followed by the number. The frame object is hidden at
 * Awake and again whenever the count is zero.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIRemainingMonster : XBehaviour
    {
        public GameObject Rect;
        public UILocalizedText CountText;

        #region Initilaization

        public override void AutoGetComponents()
        {
            Rect = this.FindGameObject("Rect");
            CountText = GetComponentInChildren<UILocalizedText>();
        }

        protected void Awake()
        {
            if (CountText == null)
            {
                CountText = GetComponent<UILocalizedText>();
            }

            Rect.SetActive(false);
        }

        #endregion Initilaization

        public void SetText(int remainingMonsterCount)
        {
            // Zero hides the frame but leaves the old text in place; any other value, negatives
            // included, is shown, so 3 displays "x3".
            if (remainingMonsterCount == 0)
            {
                Rect.SetActive(false);
            }
            else
            {
                CountText.SetText("x" + remainingMonsterCount.ToString());
                Rect.SetActive(true);
            }
        }
    }
}
