/*
 * Turns string keys into integer IDs for UIMinimapIconController and places icons by projecting
 * each target's world position through the minimap camera. It starts hidden by zeroing its
 * CanvasGroup alpha and shows again whenever a player character spawns. The controller calls back
 * into SetIconPosition or SetIconFixedPosition on each of its LogicUpdate passes, so positioning
 * happens here while icon bookkeeping stays in the controller.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIMinimap : XBehaviour
    {
        public UIMinimapIconController Controller;
        /// <summary>
        /// Viewport-space shift subtracted from every projected position; separate from the
        /// per-icon offset parameter of Add, which shadows it inside that method.
        /// </summary>
        public Vector2 offset;

        private Camera _minimapCamera;
        /// <summary>
        /// Fetched from CameraManager on first use and cached; while the manager returns null,
        /// every access asks again.
        /// </summary>
        private Camera MinimapCamera
        {
            get
            {
                if (_minimapCamera == null)
                {
                    _minimapCamera = CameraManager.Instance.MinimapCamera;
                }
                return _minimapCamera;
            }
        }
        /// <summary>
        /// Written by SetIconFixedPosition for whichever icon it placed last, so with several Arrow
        /// icons it reflects only the most recent one.
        /// </summary>
        public bool IsIconPositionFixed { get; private set; }

        public CanvasGroup CanvasGroup;

        //====================================================

        public override void AutoGetComponents()
        {
            Controller = GetComponent<UIMinimapIconController>();
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Stays invisible until a player spawn event calls Show.
            Hide();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnSpawnedPlayerCharacter);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnSpawnedPlayerCharacter);
        }

        private void OnSpawnedPlayerCharacter(bool isCreated)
        {
            Show();
        }

        //====================================================

        public void Show()
        {
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 1f;
            }
        }

        public void Hide()
        {
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 0f;
            }
        }

        //====================================================

        public void LogicUpdate()
        {
            if (Controller != null)
            {
                Controller.LogicUpdate();
            }
        }

        public UIMinimapIcon Add(MinimapObjectNames name, string key, Transform targetPoint, Vector2 offset = default)
        {
            if (Controller != null)
            {
                // A null or empty key maps to TID 0, so all such icons of one name type share an
                // ID and only the first one is created.
                if (string.IsNullOrEmpty(key))
                {
                    return Controller.Add(name, 0, targetPoint, offset);
                }
                else
                {
                    int minimapTID = BitConvert.GetStringConvertKey(key);
                    return Controller.Add(name, minimapTID, targetPoint, offset);
                }
            }
            // Null also comes back when the controller already holds this name and key.
            return null;
        }

        public void AddRange(string key, Transform targetPoint, Vector2 offset, Vector2 sizeDelta)
        {
            if (Controller != null)
            {
                int minimapTID = BitConvert.GetStringConvertKey(key);
                Controller.AddRange(minimapTID, targetPoint, offset, sizeDelta);
            }
        }

        /// <summary>
        /// Removes every icon of this name type, whatever its key.
        /// </summary>
        public void Remove(MinimapObjectNames name)
        {
            if (Controller != null)
            {
                Controller.Remove(name);
            }
        }

        public void Remove(MinimapObjectNames name, string value)
        {
            if (Controller != null)
            {
                // The string must be converted exactly as it was in Add, or the TID will not match
                // and nothing is removed.
                int minimapTID = BitConvert.GetStringConvertKey(value);
                Controller.Remove(name, minimapTID);
            }
        }

        public void Remove(UIMinimapIcon minimapIcon)
        {
            if (Controller != null)
            {
                Controller.Remove(minimapIcon);
            }
        }

        public void SetIconPosition(UIMinimapIcon minimapIcon, Transform targetPoint)
        {
            // A null target leaves the icon's anchors unchanged.
            if (targetPoint != null)
            {
                Vector3 worldPosition = targetPoint.position;
                Vector3 viewportPoint = MinimapCamera.WorldToViewportPoint(worldPosition);

                // anchorMin is the target's viewport position minus the shared offset, and
                // anchorMax adds the icon's size as a fraction of the camera's pixel rect.
                // Example: viewport (0.5, 0.5), zero offset, sizeDelta (20, 20) and a 200 by 200
                // camera give anchors from (0.5, 0.5) to (0.6, 0.6).
                Vector2 anchorMin = (Vector2)viewportPoint - offset;
                Vector2 anchorMax = anchorMin + minimapIcon.rectTransform.sizeDelta / MinimapCamera.pixelRect.size;

                minimapIcon.rectTransform.anchorMin = anchorMin;
                minimapIcon.rectTransform.anchorMax = anchorMax;
            }
        }

        public void SetIconFixedPosition(UIMinimapIcon minimapIcon, Transform targetPoint)
        {
            if (targetPoint != null)
            {
                Vector3 worldPosition = targetPoint.position;
                Vector3 viewportPoint = MinimapCamera.WorldToViewportPoint(worldPosition);

                Vector2 anchorMin = (Vector2)viewportPoint - offset;
                Vector2 anchorMax = anchorMin + minimapIcon.rectTransform.sizeDelta / MinimapCamera.pixelRect.size;

                // The clamps keep the whole icon inside the viewport: min lies between 0 and 1
                // minus the icon fraction, and max is shifted by that fraction. With the numbers
                // above and a target at viewport x 1.2, anchorMin.x 1.2 clamps to 0.9 and
                // anchorMax.x 1.3 clamps to 1.0, pinning the icon to the right edge.
                var FixedAnchorMinX = 0f;
                var FixedAnchorMinY = 0f;
                var FixedAnchorMaxX = 1 - minimapIcon.rectTransform.sizeDelta.x / MinimapCamera.pixelRect.size.x;
                var FixedAnchorMaxY = 1 - minimapIcon.rectTransform.sizeDelta.y / MinimapCamera.pixelRect.size.y;

                // Clamp the anchor min and max values to the viewport bounds
                anchorMin.x = Mathf.Clamp(anchorMin.x, FixedAnchorMinX, FixedAnchorMaxX);
                anchorMin.y = Mathf.Clamp(anchorMin.y, FixedAnchorMinY, FixedAnchorMaxY);
                anchorMax.x = Mathf.Clamp(anchorMax.x, FixedAnchorMinX + minimapIcon.rectTransform.sizeDelta.x / MinimapCamera.pixelRect.size.x, FixedAnchorMaxX + minimapIcon.rectTransform.sizeDelta.x / MinimapCamera.pixelRect.size.x);
                anchorMax.y = Mathf.Clamp(anchorMax.y, FixedAnchorMinY + minimapIcon.rectTransform.sizeDelta.y / MinimapCamera.pixelRect.size.y, FixedAnchorMaxY + minimapIcon.rectTransform.sizeDelta.y / MinimapCamera.pixelRect.size.y);

                minimapIcon.rectTransform.anchorMin = anchorMin;
                minimapIcon.rectTransform.anchorMax = anchorMax;

                // Determine if the icon's position is fixed based on its clamped position
                IsIconPositionFixed = (anchorMin.x == FixedAnchorMinX) || (anchorMin.x == FixedAnchorMaxX) || (anchorMin.y == FixedAnchorMinY) || (anchorMin.y == FixedAnchorMaxY);

                // A pinned icon is made unmaskable so the minimap Mask does not clip it at the
                // edge. Exact float comparison works here because Clamp returns the bound value
                // itself.
                if (IsIconPositionFixed)
                {
                    minimapIcon.IconImage.Image.maskable = false;
                    minimapIcon.TrackingFrame.maskable = false;
                }
                else
                {
                    minimapIcon.IconImage.Image.maskable = true;
                    minimapIcon.TrackingFrame.maskable = true;
                }

                // For every name except MainQuest this overrides the choice above, so those icons
                // always end up unmaskable.
                if (minimapIcon.Name != MinimapObjectNames.MainQuest)
                {
                    minimapIcon.IconImage.Image.maskable = false;
                    minimapIcon.TrackingFrame.maskable = false;
                }
            }
        }
    }
}
