// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity UI package): hits the graphics of its canvas
// whose rect contains the pointer position: active, raycastTarget on, and accepted by the
// CanvasGroup / Mask filters above them. Results come front-most first (later in the hierarchy
// draws on top).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        [SerializeField]
        private bool m_IgnoreReversedGraphics = true;

        private Canvas m_Canvas;

        private Canvas canvas
        {
            get
            {
                if (m_Canvas == null)
                {
                    m_Canvas = GetComponent<Canvas>();
                }

                return m_Canvas;
            }
        }

        /// <summary>
        /// None for an overlay canvas (screen pixels are world x/y), else the canvas camera.
        /// </summary>
        public Camera eventCamera
        {
            get
            {
                Canvas c = canvas;
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ||
                    (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null))
                {
                    return null;
                }

                return c.worldCamera != null ? c.worldCamera : Camera.main;
            }
        }

        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas c = canvas;
            if (c == null)
            {
                return;
            }

            Camera cam = eventCamera;
            Vector2 pointerPosition = eventData.position;

            // Depth is the drawing order inside the canvas: a depth-first walk of its hierarchy.
            var graphics = new List<Graphic>();
            CollectGraphics(c.transform, c, graphics);

            var hits = new List<KeyValuePair<Graphic, int>>();
            for (int depth = 0; depth < graphics.Count; depth++)
            {
                Graphic graphic = graphics[depth];
                if (!graphic.raycastTarget || !graphic.IsActive())
                {
                    continue;
                }

                if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, pointerPosition, cam))
                {
                    continue;
                }

                if (m_IgnoreReversedGraphics && IsReversed(graphic, cam))
                {
                    continue;
                }

                if (graphic.Raycast(pointerPosition, cam))
                {
                    hits.Add(new KeyValuePair<Graphic, int>(graphic, depth));
                }
            }

            hits.Sort((a, b) => b.Value.CompareTo(a.Value));
            for (int i = 0; i < hits.Count; i++)
            {
                Graphic graphic = hits[i].Key;
                // A graphic behind the camera is not hit.
                if (cam != null && Vector3.Dot(cam.transform.forward, graphic.transform.position - cam.transform.position) < 0f)
                {
                    continue;
                }

                resultAppendList.Add(new RaycastResult { gameObject = graphic.gameObject });
            }
        }

        /// <summary>
        /// The graphics drawn by this canvas: those under it whose nearest canvas is this one.
        /// </summary>
        private static void CollectGraphics(Transform t, Canvas owner, List<Graphic> graphics)
        {
            Graphic graphic = t.GetComponent<Graphic>();
            if (graphic != null && graphic.canvas == owner)
            {
                graphics.Add(graphic);
            }

            for (int i = 0; i < t.childCount; i++)
            {
                CollectGraphics(t.GetChild(i), owner, graphics);
            }
        }

        /// <summary>
        /// A graphic turned away from the viewer (its forward points back at the camera).
        /// </summary>
        private static bool IsReversed(Graphic graphic, Camera cam)
        {
            Vector3 viewForward = cam == null ? Vector3.forward : cam.transform.forward;
            return Vector3.Dot(viewForward, graphic.transform.rotation * Vector3.forward) <= 0f;
        }
    }
}
