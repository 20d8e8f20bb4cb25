using System;
using ObmeRix.Stage;

namespace ObmeRix
{
    /// <summary>
    /// A stage of an area: which area it belongs to, what kind of map it is, and where a run may
    /// place it (Order; ContainsFirst and ContainsSecond mark the stages that can be a run's
    /// first or second stage of the area).
    /// </summary>
    [Serializable]
    public class StageAssetData
    {
        public StageNames Name;
        public AreaNames Area;
        public MapTypes Type;
        public int Index;                   // 지역 안에서 보여주는 번호
        public int Order;                   // 지역 안에서의 진행 순서
        public bool ContainsFirst;          // 지역의 첫 번째 스테이지 후보
        public bool ContainsSecond;         // 지역의 두 번째 스테이지 후보
        public bool IsOneTime;              // 한 번 클리어하면 다시 들어오지 않는 스테이지
        public bool IsBlock;                // 진입할 수 없는 스테이지
    }
}
