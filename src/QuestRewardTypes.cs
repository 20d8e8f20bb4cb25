namespace ObmeRix
{
    // 퀘스트 보상 종류
    public enum QuestRewardTypes
    {
        /// <summary>
        /// None is 0, so a default-initialised reward reads as None, not Experience.
        /// </summary>
        None = 0,
        Experience,     // 경험치
        Gold,           // 골드
        Item,           // 아이템 지급
        GradeEquipment,   // 등급 장비
        StatPoint,      // 스탯 포인트
    }
}
