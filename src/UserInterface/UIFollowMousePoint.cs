/*
 * Keeps a UI element on the mouse cursor every LateUpdate. Awake puts both anchors at the
 * bottom-left corner, so anchoredPosition3D is measured from that corner. The mouse position is
 * scaled by the video ResolutionRate and shifted by ScreenOffset.
 */
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIFollowMousePoint : XBehaviour
    {
        public Vector3 ScreenOffset;
        private Vector3 _targetPosition;

        protected void Awake()
        {
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.zero;
        }

        private void LateUpdate()
        {
            Follow();
        }

        public void Follow()
        {
            // The Vector2 cast means the target z starts at 0, so only ScreenOffset.z can set
            // depth.
            _targetPosition = (Vector2)Input.mousePosition * Singleton<GameSetting>.Instance.Video.ResolutionRate;
            _targetPosition += ScreenOffset;
            anchoredPosition3D = _targetPosition;
        }
    }
}
