/*
 * Produces parallax by moving this object by a scaled share of the camera point's movement each
 * time a camera begins rendering. Awake picks the camera point and records its position. Enabling
 * subscribes UpdateParallax to the render pipeline's beginCameraRendering, and disabling removes
 * it. Each update turns the camera point's change since the last update into an offset, snaps it
 * to the pixel grid when a PixelPerfectCamera was found, and adds it to the position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;
using System.Collections;
using DG.Tweening;

using BeldeRen;
using ObmeRix.UserInterface;
using ObmeRix.Data;
using Rewired;

namespace ObmeRix
{
    //! Effect
    public class ParallaxEffect : XBehaviour
    {
        /// <summary>
        /// Per-axis multiplier of camera movement: 1 moves the object with the camera, and 0 leaves
        /// it in place.
        /// </summary>
        public Vector2 ParallaxFactor;

        private PixelPerfectCamera _pixelPerfectCamera;
        private Transform _cameraPoint;
        private Vector3 _lastCameraPosiiton;
        private Vector3 _pixelRemainder;

        /// <summary>
        /// Initialize reads _cameraPoint.position right away, so CameraManager or Camera.main must
        /// already exist when Awake runs.
        /// </summary>
        private void Awake()
        {
            Initialize();

            _pixelPerfectCamera = FindObjectOfType<PixelPerfectCamera>();
        }

        IEnumerator FindPixelPerfectCamera()
        {
            while (_pixelPerfectCamera == null)
            {
                _pixelPerfectCamera = FindObjectOfType<PixelPerfectCamera>();
                yield return null;
            }
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            RenderPipelineManager.beginCameraRendering += UpdateParallax;
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            RenderPipelineManager.beginCameraRendering -= UpdateParallax;
        }


        private void Initialize()
        {
            if (XStaticBehaiour<CameraManager>.Instance != null)
            {
                _cameraPoint = XStaticBehaiour<CameraManager>.Instance.GetMainCameraPoint();
            }
            else
            {
                _cameraPoint = Camera.main.transform;
            }

            _lastCameraPosiiton = _cameraPoint.position;
        }

        /// <summary>
        /// Runs once per rendering camera, so with several cameras it can run several times a
        /// frame; later calls see a zero delta because _lastCameraPosiiton was just updated.
        /// </summary>
        private void UpdateParallax(ScriptableRenderContext scriptableRenderContext, Camera camera)
        {
            if (_cameraPoint != null)
            {
                var targetPosition = GetTargetPosition() + _pixelRemainder;
                if (_pixelPerfectCamera != null)
                {
                    // The part cut off by the snap is carried to the next move, so snapping never
                    // adds up to drift.
                    var snappedPosition = PixelPerfectClamp(targetPosition, _pixelPerfectCamera.assetsPPU);
                    // Example with assetsPPU 16: a 0.1 move becomes 1.6 pixels, rounds up to 2,
                    // snaps to 0.125, and -0.025 is carried.
                    _pixelRemainder = targetPosition - snappedPosition;
                    targetPosition = snappedPosition;
                }
                transform.position += targetPosition;
                _lastCameraPosiiton = _cameraPoint.position;
            }
        }

        private Vector3 GetTargetPosition()
        {
            var deltaMove = _cameraPoint.position - _lastCameraPosiiton;
            var moveX = deltaMove.x * ParallaxFactor.x;
            var moveY = deltaMove.y * ParallaxFactor.y;
            return new Vector3(moveX, moveY);
        }

        /// <summary>
        /// Ceiling rounds each axis toward positive infinity, so the carried remainder is never
        /// positive and stays under one pixel.
        /// </summary>
        Vector3 PixelPerfectClamp(Vector3 locationVector, float pixelsPerUnit)
        {
            var vectorInPixels = new Vector3
            {
                x = Mathf.CeilToInt(locationVector.x * pixelsPerUnit),
                y = Mathf.CeilToInt(locationVector.y * pixelsPerUnit),
                z = Mathf.CeilToInt(locationVector.z * pixelsPerUnit)
            };
            return vectorInPixels / pixelsPerUnit;
        }
    }
}
