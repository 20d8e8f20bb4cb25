using UnityEngine;

namespace ObmeRix {
    /// <summary>
    /// No member has an explicit value. Inserting one in the middle renumbers everything after it,
    /// including values already stored in assets.
    /// </summary>
    public enum MapObjectNames {
        None = 0,
        BookOfRunes,

        // 0 마을
        LongmoreForestEntrance, // 0 숲 입구         
        GallatinCaveEntrance,   // 0 동굴 입구         
        GallatinCave7Door,      // 동굴 7층

        // 1~4 사원
        Shrine,                 // 신상 

        // 1 롱모어 영지
        LongmoreHome,           // 롱모어 집
        LongmoreArea,           // 롱모어 영지

        // 2 
        CampNearbyDeepForestCemetery,   // 묘지 근처 야영지

        // 5 초원      
        CageInGraveyard,        // 묘지 철장           

        // 유틸
        ItemArchive,            // 아이템 보관함
        TreasureBox,            // 보물 상자
        RubyBox,                // 루비 상자
        TrialsBox,              // 재도전 상자
        RewardBox,              // 보상 상자
        SealedRuneBox,          // 봉인된 룬석 상자
        CursedBox,              // 저주 상자

        // 포탈
        Waypoint,               // 웨이포인트

        // 미션 맵 오브젝트
        MissionSurvival,        // 버티기 맵오브젝트
        MissionKill,            // 처치 맵오브젝트
        FIeldMissionRescue,     // 구조 맵오브젝트
        BossCore,               // 보스 코어

        // Arena 맵오브젝트
        FontOfLife,             // 생명의 제단
        RelicOfSpirit,          // 힘의 유물 
        FoodOfSpirit,           // 축복의 17종 요리
        MemoryOfSkill,          // 스킬의 기억

        /// <summary>
        /// StorageBox is last. Appending after it keeps the existing numbers.
        /// </summary>
        StorageBox,             // 저장함
    }
}
