using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 투사체 함수를 제어하는 클래스입니다.
    /// </summary>
    public class ProjectileRenderer : XBehaviour
    {
        public UnityEngine.SpriteRenderer Renderer;

        /// <summary>
        /// 해당 값이 True라면 OnEnabled시에 Hit Effect를 자동으로 비활성화 합니다.
        /// 고려 될 부분은 Hit Effect셰이더의 경우 컴포넌트(Light2D) 애니메이션 작동 중 활성화, 비활성화를 반복하였을때 발생하는 오류의 가능성이 있기 때문에
        /// 해당 문제가 있을 경(애니메이션 출력 문제)시 해당 값을 True로 설정해 정상작동 하도록 변경해주세요.
        /// </summary>
        public bool IsDisableHitmarkOnEnabled = false;

        public override void AutoGetComponents()
        {
            Renderer = GetComponent<UnityEngine.SpriteRenderer>();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // Clears the hit effect every time the object is enabled, not only the first time.
            if (IsDisableHitmarkOnEnabled)
            {
                DeactiveHitEffect();
            }
        }

        /// <summary>
        /// 물체의 각도에 따라 {FlipX, FlipY} 값을 정의합니다.
        /// </summary>
        public void RefreshFlip(float angle)
        {
            // Expects degrees in 0 to 360. FlipX is false in every branch. Angles from 90 up to
            // 270 flip vertically, while negative values and 360 or more reach the last branch and
            // are left unflipped.
            if (angle >= 0 && angle < 90)
            {
                Renderer.SetFlipX(false);
                Renderer.SetFlipY(false);
            }
            else if (angle >= 90 && angle < 180)
            {
                Renderer.SetFlipX(false);
                Renderer.SetFlipY(true);
            }
            else if (angle >= 180 && angle < 270)
            {
                Renderer.SetFlipX(false);
                Renderer.SetFlipY(true);
            }
            else
            {
                Renderer.SetFlipX(false);
                Renderer.SetFlipY(false);
            }
        }

        public void DeactiveHitEffect()
        {
            Renderer.SetHitEffect(false);
        }
    }
}
