// Stand-in for UnityEngine.Camera (Unity engine): projection settings and the world <-> viewport <-> screen
// conversions around the camera's transform (orthographic or perspective, looking down its forward axis), with
// the pixel rect taken from Screen. main is the first enabled camera on an active object tagged "MainCamera".
// Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        private bool m_Orthographic;
        [SerializeField]
        private float m_OrthographicSize = 5f;
        [SerializeField]
        private float m_FieldOfView = 60f;
        [SerializeField]
        private float m_NearClipPlane = 0.3f;
        [SerializeField]
        private float m_FarClipPlane = 1000f;
        [SerializeField]
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField]
        private int m_CullingMask = -1;
        [SerializeField]
        private float m_Depth;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera != null && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var cameras = new List<Camera>();
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera != null && camera.isActiveAndEnabled)
                    {
                        cameras.Add(camera);
                    }
                }
                cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
                return cameras.ToArray();
            }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float nearClipPlane
        {
            get { return m_NearClipPlane; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
        }

        // Width over height of the pixel rect.
        public float aspect
        {
            get
            {
                Rect pixels = pixelRect;
                return pixels.height > 0f ? pixels.width / pixels.height : 1f;
            }
        }

        public Rect pixelRect
        {
            get
            {
                float width = Screen.width;
                float height = Screen.height;
                return new Rect(m_Rect.x * width, m_Rect.y * height, m_Rect.width * width, m_Rect.height * height);
            }
        }

        public int cullingMask
        {
            get { return m_CullingMask; }
            set { m_CullingMask = value; }
        }

        public float depth
        {
            get { return m_Depth; }
        }

        #region conversions

        // World point into the camera's own axes (x right, y up, z forward), ignoring the camera's scale.
        private Vector3 ToCameraSpace(Vector3 world)
        {
            return Quaternion.Inverse(transform.rotation) * (world - transform.position);
        }

        private Vector3 FromCameraSpace(Vector3 local)
        {
            return transform.position + transform.rotation * local;
        }

        private float HalfHeightAt(float distance)
        {
            if (m_Orthographic)
            {
                return m_OrthographicSize;
            }
            return distance * (float)Math.Tan(m_FieldOfView * 0.5f * Math.PI / 180.0);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = ToCameraSpace(position);
            float halfHeight = HalfHeightAt(local.z);
            float halfWidth = halfHeight * aspect;
            if (halfHeight == 0f || halfWidth == 0f)
            {
                return new Vector3(0.5f, 0.5f, local.z);
            }
            return new Vector3(local.x / halfWidth * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * aspect;
            var local = new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return FromCameraSpace(local);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return new Vector3(pixels.x + position.x * pixels.width, pixels.y + position.y * pixels.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            float x = pixels.width != 0f ? (position.x - pixels.x) / pixels.width : 0f;
            float y = pixels.height != 0f ? (position.y - pixels.y) / pixels.height : 0f;
            return new Vector3(x, y, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        #endregion
    }
}
