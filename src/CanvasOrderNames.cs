/*
 * Lists canvas sort-order slots; None is zero and the rest count up from one.
 */
namespace ObmeRix
{
    /// <summary>
    /// 캔버스 정렬 순서
    /// </summary>
    public enum CanvasOrderNames
    {
        None = 0,

        Ingame,
        IngameWorldSpace,
        HUD,
        Popup,
        Details,
        Notice,
        Cursor,
        Cinematic,
        Effect,
    }
}
