using ObmeRix;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIPlayerVitalGauge : UIGauge
    {
#if UNITY_EDITOR
        [Readonly]
#endif
        public VitalResourceTypes ResourceType;

#if UNITY_EDITOR
        [Required]
#endif
        public UIPlayerVitalGaugeAnimation FrontLineAnimation;

#if UNITY_EDITOR
        [Required]
#endif
        public UIPlayerVitalGaugeAnimation FrontFillValueAnimation;

#if UNITY_EDITOR
        [Required]
#endif
        public UIPlayerVitalGaugeAnimation BackLineAnimation;

#if UNITY_EDITOR
        [Required]
#endif
        public UIPlayerVitalGaugeAnimation BackFillValueAnimation;


        private float _backAddPoint = 0.0f;
        private float _backHealingPoint = 0.0f;


        public override void AutoGetComponents()
        {
            Transform rectTransform = this.FindTransform("#Rect");
            if (rectTransform == null)
            {
                rectTransform = transform;
            }

            FrontLineAnimation = rectTransform.FindComponent<UIPlayerVitalGaugeAnimation>("Value Group/Line Image");
            FrontFillValueAnimation = rectTransform.FindComponent<UIPlayerVitalGaugeAnimation>("Value Group/Fillamount Value Image");
            BackLineAnimation = rectTransform.FindComponent<UIPlayerVitalGaugeAnimation>("Value Group/Back Line Image");
            BackFillValueAnimation = rectTransform.FindComponent<UIPlayerVitalGaugeAnimation>("Value Group/Back Fillamount Value Image");
        }


        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
        }


        private void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            RefreshAnimationSprites();
        }


        private void RefreshAnimationSprites()
        {
            // 이 게이지는 생명력을 제외한 나머지 이미지 에니메이션 변경에만 해당됩니다.
            switch(ResourceType)
            {
                case VitalResourceTypes.Barrier:
                case VitalResourceTypes.Mana:
                case VitalResourceTypes.SkillPoint:
                case VitalResourceTypes.Berserk:
                    PlayLineAnimationLoop(FrontLineAnimation.GetSprites(ResourceType));
                    PlayFillAnimationLoop(FrontFillValueAnimation.GetSprites(ResourceType));
                    return;
            }

            if(Singleton<CharacterManager>.Instance.Player == null)
            {
                return;
            }

            VitalResourceTypes resourceType
                = Singleton<CharacterManager>.Instance.Player.MyVital.ResourceType;
            switch(resourceType)
            {
                case VitalResourceTypes.Barrier:
                case VitalResourceTypes.Mana:
                    ResourceType = Singleton<CharacterManager>.Instance.Player.MyVital.ResourceType;
                    PlayLineAnimationLoop(FrontLineAnimation.GetSprites(ResourceType));
                    PlayFillAnimationLoop(FrontFillValueAnimation.GetSprites(ResourceType));
                    return;
            }
        }


        private void PlayLineAnimationLoop(Sprite[] sprites)
        {
            if(FrontLineAnimation != null && DataValidator.IsValid(sprites))
            {
                FrontLineAnimation.PlayAnimationLoop(sprites);
            }
        }

        private void PlayFillAnimationLoop(Sprite[] sprites)
        {
            if(FrontFillValueAnimation != null && DataValidator.IsValid(sprites))
            {
                FrontFillValueAnimation.PlayAnimationLoop(sprites);
            }
        }


        public void RefreshPlayerVital()
        {
            PlayerCharacter playerCharacter = Singleton<CharacterManager>.Instance.Player;
            if (playerCharacter == null)
            {
                return;
            }

            float fillAmount = playerCharacter.MyVital.GetRate(VitalResourceTypes.Life);
            if(BackLineAnimation != null)
            {
                float yCoord = Mathf.Lerp(-86.0f, 83.0f, fillAmount);
                BackLineAnimation.rectTransform.anchoredPosition3D
                    = new Vector3(BackLineAnimation.rectTransform.anchoredPosition3D.x, yCoord);
                BackFillValueAnimation.AnimationImage.SetFillAmount(fillAmount);
            }
        }


        protected override void SetFrontLineAnimation(float fillAmount)
        {
            if(FrontLineAnimation != null)
            {
                float yCoord = Mathf.Lerp(-86.0f, 83.0f, fillAmount);
                FrontLineAnimation.rectTransform.anchoredPosition3D
                    = new Vector3(FrontLineAnimation.rectTransform.anchoredPosition3D.x, yCoord);
                FrontFillValueAnimation.AnimationImage.SetFillAmount(fillAmount);
            }
        }


        public override void ResetBackPoints()
        {
            base.ResetBackPoints();
            _backAddPoint = 0.0f;
            _backHealingPoint = 0.0f;
        }

        public override void AddBackPoint(float addPoint)
        {
            base.AddBackPoint(addPoint);
            _backAddPoint += addPoint;
        }

        public override void AddBackHealingPoint(float healingPoint)
        {
            base.AddBackHealingPoint(healingPoint);
            _backHealingPoint += healingPoint;
        }

        public override void ResetBackHealingPoint()
        {
            base.ResetBackHealingPoint();
            _backHealingPoint = 0.0f;
        }


        public override void RefreshBackLineAnimation()
        {
            base.RefreshBackLineAnimation();

            float fillAmount = GetBackFillAmount();
            if (BackLineAnimation != null)
            {
                float yCoord = Mathf.Lerp(-86.0f, 83.0f, fillAmount);
                BackLineAnimation.rectTransform.anchoredPosition3D
                    = new Vector3(BackLineAnimation.rectTransform.anchoredPosition3D.x, yCoord);
            }
            if(BackFillValueAnimation != null)
            {
                BackFillValueAnimation.AnimationImage.SetFillAmount(fillAmount);
            }
        }

        private float GetBackFillAmount()
        {
            PlayerCharacter playerCharacter = Singleton<CharacterManager>.Instance.Player;
            if (playerCharacter != null)
            {
                if (playerCharacter.CurrentLife + _backAddPoint > playerCharacter.MaxLife)
                {
                    return 1.0f;
                }
                else if (playerCharacter.CurrentLife + _backAddPoint < 0.0f)
                {
                    return 0.0f;
                }
                return (playerCharacter.CurrentLife - _backHealingPoint + _backAddPoint)
                    .SafeDivide01(playerCharacter.MaxLife);
            }
            return 0.0f;
        }
    }
}
