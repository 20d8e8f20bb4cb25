namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Popups are grouped by flow: profile and character first, then HUD screens, world map, NPC
    /// shops, crafting and system popups.
    /// </summary>
    public enum UIPopupNames
    {
        None,

        /// <summary>
        /// SelectProfile, CreateCharacter and SelectCharacter are 1 to 3.
        /// </summary>
        SelectProfile,      // 프로필 선택
        CreateCharacter,    // 캐릭터 생성
        SelectCharacter,    // 캐릭터 선택

        CharacterToggle,    // 캐릭터 정보 토글
        Inventory,          // 인벤토리

        /// <summary>
        /// Skill and equipment popups follow the inventory group.
        /// </summary>
        CharacterSkill,     // 캐릭터 스킬
        SkillTreeKeyBinding,    // HUD 스킬 컨트롤키 등록
        SkillRegister,          // 스킬 등록
        CharacterItem,          // 장비 장착

        /// <summary>
        /// The world map popups run WorldMap through WorldmapDifficulty.
        /// </summary>
        CharacterRelicChange,   // 유물 변경
        WorldMap,               // 월드맵
        WorldMapQuest,          // 월드맵: 퀘스트
        WorldMapQuestCard,      // 월드맵: 퀘스트 (퀘스트 전초기지)
        WorldMapHuntingCard,    // 월드맵: 토벌 퀘스트 (퀘스트 전초기지)
        WorldmapDifficulty,    // 월드맵: 난이도

        /// <summary>
        /// Conversation and Dialogue are separate members that carry the same note.
        /// </summary>
        NPC,                // NPC
        Conversation,       // 대화
        Dialogue,           // 대화
        Consumables,        // 소모품 판매
        EquipmentShop,      // 장비 판매
        AccessoryShop,      // 장신구 판매
        GeneralShop,        // 잡화 판매
        Gamble,             // 도박

        /// <summary>
        /// Crafting and storage popups follow the shops.
        /// </summary>
        ItemEngraving,          // 아이템 각인
        ItemEngravingConfirm,   // 아이템 각인 확인
        PotionCrafting,         // 포션 제작
        Blacksmith,             // 대장간
        BookOfRunes,            // 룬북
        CraftCategoryScrollbar, // Scrollbar
        Storage,                // 보관함
        StorageExtensionsConfirm, // 보관함 확장 확인

        /// <summary>
        /// Death stands in its own group between the crafting and system popups.
        /// </summary>
        Death,              // 전투

        /// <summary>
        /// Tutorial, Confirmation and Pause are the general system popups.
        /// </summary>
        Tutorial,           // 튜토리얼
        Confirmation,       // 확인
        Pause,              // 일시정지

        PauseExit,          // 탈출 창
        DemoExit,           // 체험판 종료

        GameOption,         // 게임 설정

        /// <summary>
        /// Early access popups come just before Credits, which is the last member.
        /// </summary>
        EarlyAccessTitle,   // 플레이어 소환: 얼리 엑세스
        EarlyAccessResult,  // 얼리 엑세스 결과

        Credits,            // 크레딧

        ConsumablesShop,
        ExchangeShop,

        Undefined = None,   // WindowFirstName when no window popup is open
    }
}
