// Stand-in for UnityEngine.RectTransformUtility (Unity engine, UI module): screen point <-> rect
// conversions. Without a camera (overlay canvas) a screen pixel is the world point with the same
// x and y, as an overlay canvas places its graphics.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null)
            {
                return false;
            }

            Vector2 localPoint;
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out localPoint))
            {
                return false;
            }

            return rect.rect.Contains(localPoint);
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Vector3 origin;
            Vector3 direction;
            ScreenPointToRay(cam, screenPoint, out origin, out direction);

            // Intersect the ray with the rect's plane.
            Vector3 normal = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(direction, normal);
            if (Mathf.Abs(denom) < 1e-6f)
            {
                return false;
            }

            float distance = Vector3.Dot(rect.position - origin, normal) / denom;
            if (distance < 0f)
            {
                return false;
            }

            worldPoint = origin + direction * distance;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 worldPoint;
            if (ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint))
            {
                Vector3 local = rect.InverseTransformPoint(worldPoint);
                localPoint = new Vector2(local.x, local.y);
                return true;
            }

            return false;
        }

        private static void ScreenPointToRay(Camera cam, Vector2 screenPos, out Vector3 origin, out Vector3 direction)
        {
            if (cam != null)
            {
                // The line through the pixel from the near to the far clip plane.
                origin = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, cam.nearClipPlane));
                Vector3 far = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, cam.farClipPlane));
                direction = (far - origin).normalized;
                return;
            }

            // Overlay: a ray straight into the screen through the pixel.
            origin = new Vector3(screenPos.x, screenPos.y, -100f);
            direction = Vector3.forward;
        }
    }
}
