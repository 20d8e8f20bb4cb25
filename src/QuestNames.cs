namespace ObmeRix
{
    // 퀘스트 이름
    public enum QuestNames
    {
        /// <summary>
        /// Blank lines are grouping only, so PriestOfLu is 2. Values depend on position, not on the
        /// Korean titles. Add new quests at the end to keep earlier numbers fixed.
        /// </summary>
        None = 0,

        BlackFalconMercenariesMark, // 검은 매 용병단의 표식

        PriestOfLu, // 루의 사제
        TreeSpirit, //! 나무의 정령

        CorruptedTreeSpirit, // 오염된 나무의 정령
        ForestHerbalist, //! 숲지기 약초꾼
        PurifiedTreeSpiritHorn, // 정화된 나무의 정령 뿔
        GallatinCaveEntrance, // 갈라틴 동굴 입구
        CaptainRotan, //! 로탄 병장
        SpiderBeastTormentor, // 거미 괴물 - 고문자
        ShrinePurification, // 신전 정화
        ReturnedEvil, // 되돌아온 악
        FollowerOfEvil, // 악의 추종자
        LeftBehindRuneHammer, // 남겨진 룬이 새겨진 망치
        BaronsSon, // 바론의 아들

        DeepForestGraveyard, // 깊은 숲의 무덤

        MeetClaraForBaron, //! 바론을 위하여 - 클라라 만나기

        LightElemental, // 빛의 정령

        BaronVandevius, // 바론 바르바우스

        WitchSansa, // 마녀 산사

        SwordOfLu, // 루의 검

        ShrineOfTranscendence, // 초월의 신전
        FallenSeeker, // 추락한 탐구자
        WhoCallsHerAWitch, // 그녀를 마녀라 부르는 자들
        TheButcher,
        TheRiftandTheWitch, // 틈과 마녀
        SealingTheRift, // 틈을 봉인하기
        /// <summary>
        /// The Meet members are distinct values. MeetAndes, MeetAndesForBurningHeart and
        /// MeetAndesForTheButcher never compare equal.
        /// </summary>
        MeetAndes,
        MeetAndesForBurningHeart, //! 불타는 심장들을 위하여

        MeetAndesForTheButcher,

        MeetGranders, // 그랜더
        MeetLippa, // 릴리파
        MeetJoane, // 조안
        MeetAbell, // 아벨
        MeetSicco, // 씨코
        MeetBrukan, // 브루칸
        MeetMorgl, // 몰그
        MeetLofin, // 로핀
        MeetBertio, // 버티오
        MeetGahaz, // 가하

        MeetSansaForTheButcher, //! 도살자를 위하여

        FirstDeath, // 첫 번째 죽음
        SecondDeath, // 두 번째 죽음
        ThirdDeath, // 세 번째 죽음

        CollectMagicEquipment, // 마법장비 수집
        HowToHandleArtifacts, // 유물 다루는 법

        SanctuaryOfShadow, // 그림자의 성소

        TheWarriorOfBloodAndMadness, // 피와 광기의 전사
    }
}
