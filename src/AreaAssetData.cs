using System;
using ObmeRix.Stage;

namespace ObmeRix
{
    /// <summary>
    /// An area of a run: the treasure class of its drops, how many elite stages it places, and
    /// whether it is closed.
    /// </summary>
    [Serializable]
    public class AreaAssetData
    {
        public AreaNames Name;
        public int TreasureClass;                   // 드랍 아이템 등급
        public int EliteCount;                      // 정예 스테이지 수
        public bool IgnoreEliteInFirstStage;        // 첫 번째 스테이지는 정예 스테이지에서 제외
        public bool IsBlock;                        // 진입할 수 없는 지역
    }
}
