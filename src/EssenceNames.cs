namespace ObmeRix
{
    /// <summary>
    /// 정수 종류.
    /// Artifact 대신 Essence. 유산 대신 정수
    /// </summary>
    public enum EssenceNames
    {
        None,

        UpliftingFlower,    // 격려의 꽃
        LeafOfLife,         // 생명의 잎사귀
        RechargeSeed,       // 재충전 씨앗
        CloakOfLife,        // 생명의 망토

        LionScapular,       // 사자 가죽 견갑

        /// <summary>
        /// GuardiansPatience is 6 here but 170 in BuffNames. The names shared with BuffNames match
        /// by name only.
        /// </summary>
        GuardiansPatience,  // 수호자의 인내
        DragonPauldron,     // 드래곤 어깨보호대

        KeyOfLife,          // 생명의 열쇠

        LightScreen,        // 빛의 가호
        GuardiansCrown,     // 수호자의 왕관
        FistOfJustice,      // 정의의 주먹

        GauntletsOfLight,    // 샤먼의 건틀릿

        BlueHeart,          // 푸른색 심장

        StoneOfLight,       // 빛의 광석

        SealOfTheGuardian,  // 수호자의 각인
        FloatingBrooch,     // 부유하는 브로치
        ChargeVambraces,    // 충전 건틀릿
        BoneSpear,          // 뼈 창


        /// <summary>
        /// 19 equals the implicit value after BoneSpear (18). Adding an entry above makes two names
        /// 19, and removing one leaves 18 unused.
        /// </summary>
        TranscendentStone = 19,         // 초월의 돌

        ShamansBell = 20,               // 샤먼의 방울 : 전설의 영혼석 획득 시, 레벨 4~6을 래벨 1~3으로 내림
        BlacksmithsPipe = 21,           // 대장장이의 파이프 : 상점 갱신 비용 감소 
        EnchantedGoblet = 22,           // 저주받은 성배 : 저주받은 상자 출현
        VambracesofRiposte = 23,        // 반격의 건틀릿 : 스킬 고유 변신 지속시간 증가

    }
}
