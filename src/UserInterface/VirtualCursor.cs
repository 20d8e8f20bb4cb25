/*
 * Draws a software cursor as a UI RawImage that follows the mouse while the image is enabled. Its
 * texture is swapped for the normal, grab, relic-unlock and dismantle states.
 */
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class VirtualCursor : XBehaviour
    {
        public RawImage CursorImage;

        /// <summary>
        /// Takes the RawImage from this same object. The other methods use CursorImage without a
        /// null check, so this must have found one first.
        /// </summary>
        public override void AutoGetComponents()
        {
            this.CursorImage = GetComponent<RawImage>();
        }

        /// <summary>
        /// Follows the mouse only while shown, so a hidden cursor keeps its last position.
        /// </summary>
        private void Update()
        {
            if (this.CursorImage.enabled)
            {
                this.position = Input.mousePosition;
            }
        }

        public void Visible()
        {
            this.CursorImage.enabled = true;
        }

        public void Invisible()
        {
            this.CursorImage.enabled = false;
        }

        /// <summary>
        /// Texture swaps happen only while the image is enabled, so a Refresh call on a hidden
        /// cursor does nothing. Calling Visible then shows whatever texture was set before hiding.
        /// </summary>
        public void RefreshNormalCursor()
        {
            if (this.CursorImage.enabled)
            {
                Texture2D texture = ResourcesManager.LoadResource<Texture2D>(PathManager.FindImagePath("ui_cursor_normal"));
                // If the texture fails to load, the current texture stays in place.
                if (texture != null)
                {
                    this.CursorImage.texture = texture;
                }
            }
        }

        public void RefreshGrabCursor()
        {
            if (this.CursorImage.enabled)
            {
                Texture2D texture = ResourcesManager.LoadResource<Texture2D>(PathManager.FindImagePath("ui_cursor_hand_grab"));
                if (texture != null)
                {
                    this.CursorImage.texture = texture;
                }
            }
        }

        public void RefreshUnlockRelicCursor()
        {
            if (this.CursorImage.enabled)
            {
                Texture2D texture = ResourcesManager.LoadResource<Texture2D>(PathManager.FindImagePath("ui_cursor_unlock_relic"));
                if (texture != null)
                {
                    this.CursorImage.texture = texture;
                }
            }
        }

        public void RefreshDismantleCursor()
        {
            if (this.CursorImage.enabled)
            {
                Texture2D texture = ResourcesManager.LoadResource<Texture2D>(PathManager.FindImagePath("ui_cursor_unlock_relic"));
                if (texture != null)
                {
                    this.CursorImage.texture = texture;
                }
            }
        }
    }
}
