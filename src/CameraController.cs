/*
 * Wraps the main camera, the Cinemachine brain and two virtual cameras. Setup copies values from a
 * CameraAsset into the player camera and the brain's default blend. Set methods then override the
 * player camera's framing-transposer damping, lookahead and soft-zone width, and Reset methods
 * restore them from that asset. The culling mask captured in Awake can be restored later or
 * widened.
 */
using Cinemachine;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CameraController : XBehaviour
    {
        public Camera MainCamera;
        public CinemachineBrain BrainCamera;

        public TSVirtualCamera VirtualPlayerCharacterCamera;
        public TSVirtualCamera VirtualEventCamera;

        public CinemachineConfiner ConfinerPlayerCamera;
        public CinemachineConfiner ConfinerEventCamera;

        public CineCameraFollow CameraFollow;

        public CameraShake CameraShake;

        /// <summary>
        /// Assigned only by Setup with a non-null asset; every Reset method reads it, so Setup must
        /// have run with an asset first.
        /// </summary>
        private CameraAsset _asset;
        /// <summary>
        /// Read from the player virtual camera on each access, so VirtualPlayerCharacterCamera must
        /// be assigned; the null checks below cover only a missing transposer.
        /// </summary>
        public CinemachineFramingTransposer FramingTransposer => VirtualPlayerCharacterCamera.Transposer;
        /// <summary>
        /// Captured once in Awake; if MainCamera was unassigned then, it stays 0 and restoring it
        /// would cull every layer.
        /// </summary>
        public int _defaultCullingMask;

        public override void AutoGetComponents()
        {
            // The camera and the brain are both taken from the same "MainCamera" object, as each
            // virtual camera and its confiner share one path below.
            MainCamera = this.FindComponent<Camera>("MainCamera");
            BrainCamera = this.FindComponent<CinemachineBrain>("MainCamera");

            VirtualPlayerCharacterCamera = this.FindComponent<TSVirtualCamera>("#Cinemachine/Cinemachine Virtual PlayerCharacter Camera");
            VirtualEventCamera = this.FindComponent<TSVirtualCamera>("#Cinemachine/Cinemachine Virtual Event Camera");

            ConfinerPlayerCamera = this.FindComponent<CinemachineConfiner>("#Cinemachine/Cinemachine Virtual PlayerCharacter Camera");
            ConfinerEventCamera = this.FindComponent<CinemachineConfiner>("#Cinemachine/Cinemachine Virtual Event Camera");

            CameraFollow = GetComponentInChildren<CineCameraFollow>();
            CameraShake = GetComponentInChildren<CameraShake>();
        }

        protected void Awake()
        {
            // Runs in Awake, so MainCamera must already be assigned when the object wakes for the
            // default mask to be captured.
            RegiseterDefaultCullingMask();
        }

        public void Setup(CameraAsset cameraAsset)
        {
            // A null asset changes nothing and keeps any asset from an earlier Setup.
            if (cameraAsset != null)
            {
                _asset = cameraAsset;

                VirtualPlayerCharacterCamera.Setup(_asset);

                BrainCamera.m_DefaultBlend.m_Time = _asset.DefaultBlendTime;
            }
        }

        public float GetDefaultBlendTime()
        {
            if (BrainCamera != null)
            {
                return BrainCamera.m_DefaultBlend.BlendTime;
            }
            // Without a brain there is no blend, so zero is reported.
            return 0f;
        }

        private void RegiseterDefaultCullingMask()
        {
            if (MainCamera != null)
            {
                _defaultCullingMask = MainCamera.cullingMask;
            }
        }

        public void SetCullimgMaskToDefault()
        {
            if (MainCamera != null)
            {
                MainCamera.cullingMask = _defaultCullingMask;
            }
        }

        public void SetCullimgMaskToEverything()
        {
            if (MainCamera != null)
            {
                // int.MaxValue sets bits 0 to 30, so layers 0 to 30 become visible; bit 31 is the
                // sign bit and stays clear.
                MainCamera.cullingMask = int.MaxValue;
            }
        }

        public void SetXDamping(float XDamping)
        {
            if (FramingTransposer != null)
            {
                FramingTransposer.m_XDamping = XDamping;
            }
        }

        public void ResetXDamping()
        {
            if (FramingTransposer != null)
            {
                FramingTransposer.m_XDamping = _asset.XDamping;
            }
        }

        public void SetLookheadTime(float lookaheadTime)
        {
            if (FramingTransposer != null)
            {
                FramingTransposer.m_LookaheadTime = lookaheadTime;
            }
        }

        public void ResetLookheadTime()
        {
            if (FramingTransposer != null)
            {
                FramingTransposer.m_LookaheadTime = _asset.LookaheadTime;
            }
        }

        public void SetSoftZoneWidth(float width)
        {
            if (FramingTransposer != null)
            {
                FramingTransposer.m_SoftZoneWidth = width;
            }
        }

        public void ResetSoftZoneWidth()
        {
            if (FramingTransposer != null)
            {
                FramingTransposer.m_SoftZoneWidth = _asset.SoftZoneWidth;
            }
        }
    }
}
