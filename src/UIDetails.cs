using BeldeRen;
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Base of the details (tooltip) panels. A panel is spawned from the pool by
    /// ResourcesManager.SpawnDetails or SpawnIngameDetails, filled by its owner, and closed with
    /// CloseWithFailure, which returns it to the pool. Rect is the "Rect" child that holds the
    /// content and gives the panel its size. A panel shows at once with Show, or fades in over
    /// WaitShowTime.
    /// </summary>
    public class UIDetails : XBehaviour, IPoolable
    {
        [SerializeField]
        private RectTransform _rect;

        public CanvasGroup CanvasGroup;

        /// <summary>
        /// Seconds a panel takes to appear after its owner asks for it.
        /// </summary>
        public float WaitShowTime = 0.2f;

        public RectTransform Rect
        {
            get
            {
                if (_rect == null)
                {
                    _rect = this.FindComponent<RectTransform>("Rect");
                }
                return _rect;
            }
        }

        #region Pool

        public virtual void OnSpawn()
        {
        }

        /// <summary>
        /// A panel that goes back to the pool leaves the details manager's list.
        /// </summary>
        public virtual void OnDespawn()
        {
            UIManager.Instance?.DetailsManager?.Remove(this);
        }

        #endregion

        #region Show / Close

        public void Show()
        {
            if (CanvasGroup == null)
            {
                CanvasGroup = GetComponent<CanvasGroup>();
            }

            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 1f;
            }

            SetActive(true);
        }

        /// <summary>
        /// Closes the panel and returns it to the pool. Panels that own other panels close them
        /// first in their override.
        /// </summary>
        public virtual void CloseWithFailure()
        {
            ResourcesManager.Despawn(gameObject);
        }

        /// <summary>
        /// Moves the panel onto the Details canvas, keeping its place on screen, so it draws above
        /// the popup it was placed from.
        /// </summary>
        public void SetCanvasParent()
        {
            CanvasOrder canvas = UIManager.Instance?.GetCanvas(CanvasOrderNames.Details);
            if (canvas != null)
            {
                transform.SetParent(canvas.transform, true);
            }
        }

        #endregion

        #region Shortcut

        /// <summary>
        /// Panels with item shortcuts (use, equip, sell ...) show the ones for the item and the
        /// place it is shown from. Other panels have none.
        /// </summary>
        public virtual void RefreshShortcut(VItem itemInfo)
        {
        }

        public virtual void RefreshShortcut(ItemDetailsShortcutTypes shortcutType)
        {
        }

        public virtual void RefreshShortcut(VItem itemInfo, ItemDetailsShortcutTypes shortcutType)
        {
        }

        #endregion
    }
}
