/*
 * Animates the lines of the skill tree. UISkillTreeCategoryLine fills toward the awarded points'
 * share of the span between the previous category's requirement and this category's.
 * UISkillTreeSubCategoryLine fills to full once its skill is learned. Each keeps at most one fill
 * coroutine: further Setup calls while it runs only change what it reads, and disabling stops it.
 */
using System.Collections;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeCategoryLine : XBehaviour
    {
        public SkillCategories Category;
        public Image LineFillImage;

        /// <summary>
        /// Requirement of the category one step earlier in the enum; it is the line's starting
        /// point.
        /// </summary>
        private int _prevRequiredPoint;
        private int _currentRequiredPoint;
        private int _awardedPoint;
        private float _targetFillAmount;
        private Coroutine _fillCoroutine;

        public override void AutoGetComponents()
        {
            LineFillImage = this.FindComponent<Image>("Line Fill Image");
        }

        public override void AutoNaming()
        {
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            _targetFillAmount = 0f;
            StopXCoroutine(ref _fillCoroutine);
        }

        public void Setup(int awardedPoint)
        {
            _awardedPoint = awardedPoint;
            SetupRequiredPoint();
            SetLineFillAmount();
        }

        private void SetupRequiredPoint()
        {
            CharacterSkillCategoryData categoryData = JsonDataManager.FindSkillCategoryDataClone(Category);
            if (DataValidator.IsValid(categoryData))
            {
                _currentRequiredPoint = categoryData.RequiredPoint;

                // Category - 1 relies on the enum order, taking the category whose value is one
                // less. Missing data for it starts the line from 0.
                CharacterSkillCategoryData prevCategoryData = JsonDataManager.FindSkillCategoryDataClone(Category - 1);
                if (DataValidator.IsValid(prevCategoryData))
                {
                    _prevRequiredPoint = prevCategoryData.RequiredPoint;
                }
                else
                {
                    _prevRequiredPoint = 0;
                }
            }
            else
            {
                _currentRequiredPoint = 0;
                _prevRequiredPoint = 0;
            }

            Log.Info(LogTags.UI_Skill, "기술 범주의 요구 포인트를 설정합니다. 범주:{0}, 이전:{1}, 현재:{2}", Category, _prevRequiredPoint, _currentRequiredPoint);
        }

        /// <summary>
        /// Equal requirements give a full line, which also covers both being 0 and avoids dividing
        /// by zero. Otherwise, for example, previous 5, current 15 and awarded 10 divide 5 by 10,
        /// the part of the span already earned.
        /// </summary>
        public void SetLineFillAmount()
        {
            if (_prevRequiredPoint == _currentRequiredPoint)
            {
                _targetFillAmount = 1.0f;
            }
            else
            {
                _targetFillAmount = TSValueEx.SafeDivide(_awardedPoint - _prevRequiredPoint, _currentRequiredPoint - _prevRequiredPoint);
            }

            if (_fillCoroutine == null)
            {
                _fillCoroutine = StartXCoroutine(ProcessLineFill());
            }
        }

        private IEnumerator ProcessLineFill()
        {
            float fillAmountPerFrame = 0.05f;   // 프레임당 채우기 양

            // Waits a frame first, so a target already reached still stores the handle before it
            // is cleared.
            yield return null;

            // Adds 0.05 per frame, so going from 0 to 1 takes about 20 frames. The target is
            // re-read on each pass, so a raised target keeps the loop running. A target below the
            // current fill skips the loop and is assigned directly below.
            while (_targetFillAmount > LineFillImage.fillAmount)
            {
                LineFillImage.fillAmount += fillAmountPerFrame;
                yield return new WaitForEndOfFrame();
            }

            LineFillImage.fillAmount = _targetFillAmount;
            _fillCoroutine = null;
        }
    }

    public class UISkillTreeSubCategoryLine : XBehaviour
    {
        public SkillCategories Category;
        public SkillUseTypes Use;
        public Image LineFillImage;

        private Coroutine _fillCoroutine;

        public override void AutoGetComponents()
        {
            LineFillImage = this.FindComponent<Image>("Line Fill Image");
        }

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// Starting from empty on each enable makes the line animate again after every enable.
        /// </summary>
        protected override void OnEnabled()
        {
            base.OnEnabled();
            LineFillImage.fillAmount = 0f;
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            StopXCoroutine(ref _fillCoroutine);
        }

        /// <summary>
        /// An unlearned skill hides the fill image; a learned one shows it and animates only if it
        /// is not already full.
        /// </summary>
        public void Setup(bool isLearned)
        {
            if (!isLearned)
            {
                LineFillImage.gameObject.SetActive(false);
                return;
            }

            LineFillImage.gameObject.SetActive(true);

            if (LineFillImage.fillAmount != 1f)
            {
                SetLineFillAmount();
            }
        }

        public void SetLineFillAmount()
        {
            if (_fillCoroutine == null)
            {
                _fillCoroutine = StartXCoroutine(ProcessLineFill());
            }
        }

        private IEnumerator ProcessLineFill()
        {
            float fillAmountPerFrame = 0.05f;   // 프레임당 채우기 양

            while (1f > LineFillImage.fillAmount)
            {
                LineFillImage.fillAmount += fillAmountPerFrame;
                yield return new WaitForEndOfFrame();
            }

            LineFillImage.fillAmount = 1f;
            _fillCoroutine = null;
        }
    }
}
