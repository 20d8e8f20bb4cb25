// Stand-in for UnityEngine.ICanvasRaycastFilter (Unity engine, UI module): a component on a graphic
// or its parents that can veto a UI raycast hit (CanvasGroup, Mask).
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
