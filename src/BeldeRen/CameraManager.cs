using Cinemachine;
using ObmeRix;
using ObmeRix.Data;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Entry point of the camera rig (main camera, Cinemachine brain, player and event virtual
    /// cameras, minimap camera). It applies camera assets, keeps the cameras inside the stage's
    /// bounding shape (or a custom one for a battle or a cutscene), and zooms by moving the
    /// event camera onto a target and making it live; the brain blends between the two.
    /// </summary>
    public class CameraManager : XStaticBehaiour<CameraManager>
    {
        public CameraController Controller;
        public CameraZoom CameraZoom;
        public Camera MinimapCamera;

        /// <summary>
        /// Applied at start and by Setup() without an asset.
        /// </summary>
        public CameraAsset DefaultCameraAsset;

        private Collider2D _stageBoundingShape2D;
        private int _eventCameraPriority;

        public override void AutoGetComponents()
        {
            Controller = GetComponentInChildren<CameraController>();
            CameraZoom = GetComponentInChildren<CameraZoom>();
            MinimapCamera = this.FindComponent<Camera>("MinimapCamera");
        }

        /// <summary>
        /// The event camera's own priority and the player camera's lens size are kept here, so a
        /// zoom back returns to them.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            if (Controller != null)
            {
                if (Controller.VirtualEventCamera != null)
                {
                    _eventCameraPriority = Controller.VirtualEventCamera.Priority;
                }

                if (CameraZoom != null && Controller.VirtualPlayerCharacterCamera != null)
                {
                    CameraZoom.ZoomDefaultOrthographicSize = Controller.VirtualPlayerCharacterCamera.m_Lens.OrthographicSize;
                }
            }

            Setup();
        }

        #region Setup

        public void Setup()
        {
            Setup(DefaultCameraAsset);
        }

        /// <summary>
        /// A null asset changes nothing.
        /// </summary>
        public void Setup(CameraAsset cameraAsset)
        {
            if (Controller != null)
            {
                Controller.Setup(cameraAsset);
            }
        }

        #endregion

        #region Zoom

        /// <summary>
        /// Centres the event camera on target with the given orthographic size and makes it live
        /// over the player camera.
        /// </summary>
        public void Zoom(Transform target, float zoomSize)
        {
            TSVirtualCamera eventCamera = GetEventCamera();
            if (eventCamera == null || target == null)
            {
                return;
            }

            CameraZoom.Zoom(eventCamera, target, zoomSize);
            eventCamera.Priority = Controller.VirtualPlayerCharacterCamera.Priority + 1;

            Log.Info(LogTags.Camera, "[CameraManager] 카메라를 확대합니다. Target:{0}, Size:{1}", target.name, zoomSize);
        }

        /// <summary>
        /// Moves the event camera onto target at the default size and gives the view back to the
        /// player camera, so the brain blends out of the zoom.
        /// </summary>
        public void ZoomDefault(Transform target)
        {
            TSVirtualCamera eventCamera = GetEventCamera();
            if (eventCamera == null)
            {
                return;
            }

            CameraZoom.ZoomDefault(eventCamera, target);
            eventCamera.Priority = _eventCameraPriority;

            Log.Info(LogTags.Camera, "[CameraManager] 카메라를 기본 크기로 되돌립니다.");
        }

        private TSVirtualCamera GetEventCamera()
        {
            if (Controller == null || Controller.VirtualEventCamera == null || Controller.VirtualPlayerCharacterCamera == null)
            {
                Log.Warning(LogTags.Camera, "[CameraManager] 이벤트 카메라가 설정되지 않았습니다.");
                return null;
            }

            if (CameraZoom == null)
            {
                Log.Warning(LogTags.Camera, "[CameraManager] 카메라 줌이 설정되지 않았습니다.");
                return null;
            }

            return Controller.VirtualEventCamera;
        }

        #endregion

        #region Bounding shape

        /// <summary>
        /// The stage's shape, which ResetBoundingShape2D returns to.
        /// </summary>
        public void SetStageBoundingShape2D(Collider2D boundingShape)
        {
            _stageBoundingShape2D = boundingShape;
            ApplyBoundingShape2D(boundingShape);
        }

        /// <summary>
        /// A shape for a while (a battle area, a cutscene) in place of the stage's.
        /// </summary>
        public void SetCustomBoundingShape2D(Collider2D boundingShape)
        {
            ApplyBoundingShape2D(boundingShape);
        }

        public void ResetBoundingShape2D()
        {
            ApplyBoundingShape2D(_stageBoundingShape2D);
        }

        private void ApplyBoundingShape2D(Collider2D boundingShape)
        {
            if (Controller == null)
            {
                return;
            }

            ApplyBoundingShape2D(Controller.ConfinerPlayerCamera, boundingShape);
            ApplyBoundingShape2D(Controller.ConfinerEventCamera, boundingShape);

            Log.Info(LogTags.Camera, "[CameraManager] 카메라 경계를 설정합니다. {0}", boundingShape != null ? boundingShape.name : "None");
        }

        private static void ApplyBoundingShape2D(CinemachineConfiner confiner, Collider2D boundingShape)
        {
            if (confiner != null)
            {
                confiner.m_BoundingShape2D = boundingShape;
                confiner.InvalidatePathCache();
            }
        }

        #endregion

        #region Getter

        public Transform GetMainCameraPoint()
        {
            if (Controller != null && Controller.MainCamera != null)
            {
                return Controller.MainCamera.transform;
            }

            // A rig without its camera set falls back to the scene's main camera.
            Camera main = Camera.main;
            return main != null ? main.transform : null;
        }

        public CinemachineBrain GetCinemachineBrain()
        {
            return Controller != null ? Controller.BrainCamera : null;
        }

        public float GetDefaultBlendTime()
        {
            return Controller != null ? Controller.GetDefaultBlendTime() : 0f;
        }

        #endregion
    }
}
