/*
 * A pooled selection frame whose image shows a sprite chosen by frame type. It is hidden by making
 * the image transparent rather than deactivating it. Turning the object off returns it to the
 * pool, and its pool callbacks do nothing.
 */
using BeldeRen;
using ObmeRix.Resource;
using UnityEngine;
namespace ObmeRix.UserInterface
{
    /// <summary>
    /// UI 선택 프레임
    /// </summary>
    public class UISelectFrame : XBehaviour, Lean.Pool.IPoolable
    {
        #region XBehaviour

        public override void AutoGetComponents()
        {
            // Takes the first XImage on this object or its children.
            FrameIcon = GetComponentInChildren<XImage>();
        }

        #endregion XBehaviour

        #region 참조

        /// <summary>
        /// UI 선택 프레임
        /// </summary>
        public XImage FrameIcon;

        #endregion 참조

        public void Despawn() { ResourcesManager.Despawn(this.gameObject); }

        #region Lean.Pool.IPoolable

        public void OnDespawn() { }
        public void OnSpawn() { }

        #endregion Lean.Pool.IPoolable

        protected override void OnDisabled()
        {
            base.OnDisabled();
            // Despawning here means that any deactivation of the frame sends it back to the pool.
            Despawn();
        }

        public void Show(UISelectFrameTypes type)
        {
            FrameIcon.SetSprite(type.GetSpriteName());
            FrameIcon.SetAlpha(1.0f);
        }
        /// <summary>
        /// Hide keeps the current sprite and only sets the alpha to zero.
        /// </summary>
        public void Hide() { FrameIcon.SetAlpha(0.0f); }
    }
}
