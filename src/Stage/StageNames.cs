namespace ObmeRix.Stage
{
    /// <summary>
    /// Stages are listed area by area; all values are implicit up to Test, so inserting a stage
    /// mid-list renumbers every later one.
    /// </summary>
    public enum StageNames
    {
        None,               // 없음

        /// <summary>
        /// The Cliffshire group comes first after None, with CliffshireWest as 1.
        /// </summary>
        CliffshireWest,     // 클리프셔 마을 서쪽
        CliffshireWest_Event1,
        BurningHeart,       // 에피소드1) 불타는 심장
        SourceOfSuccession, // 에피소드1) 상속의 근원

        Cliffshire,         // 클리프셔
        /// <summary>
        /// GallatinForest1 to GallatinForest20 are consecutive, so GallatinForestN is
        /// GallatinForest1 plus N minus 1.
        /// </summary>
        GallatinForest1,
        GallatinForest2,
        GallatinForest3,
        GallatinForest4,
        GallatinForest5,
        GallatinForest6,
        GallatinForest7,
        GallatinForest8,
        GallatinForest9,
        GallatinForest10,
        GallatinForest11,
        GallatinForest12,
        GallatinForest13,
        GallatinForest14,
        GallatinForest15,
        GallatinForest16,
        GallatinForest17,
        GallatinForest18,
        GallatinForest19,
        GallatinForest20,
        /// <summary>
        /// Camp and Event come after the numbered stages here, while other areas put their camp
        /// first.
        /// </summary>
        GallatinForest_Camp,
        GallatinForest_Event,

        /// <summary>
        /// In this area the first event comes before the numbered stages and the second one after
        /// the boss.
        /// </summary>
        WitheredForestOfSpirit_Event1,
        WitheredForestOfSpirit1,
        WitheredForestOfSpirit2,
        WitheredForestOfSpirit3,
        WitheredForestOfSpirit4,
        WitheredForestOfSpirit5,
        WitheredForestOfSpirit6,
        WitheredForestOfSpirit7,
        WitheredForestOfSpirit8,
        WitheredForestOfSpirit9,
        WitheredForestOfSpirit10,
        WitheredForestOfSpirit_Boss,
        WitheredForestOfSpirit_Event2,

        /// <summary>
        /// Camp, numbered stages 1 to 10, then Boss.
        /// </summary>
        GallatinCave_Camp,
        GallatinCave1,
        GallatinCave2,
        GallatinCave3,
        GallatinCave4,
        GallatinCave5,
        GallatinCave6,
        GallatinCave7,
        GallatinCave8,
        GallatinCave9,
        GallatinCave10,
        GallatinCave_Boss,

        StolenMonastery_Camp,
        /// <summary>
        /// The A and B runs each hold levels 1 to 5, with A_1 to A_5 directly before B_1 to B_5.
        /// </summary>
        StolenMonasteryA_1, // 에피소드1) 탈취된 수도원(추노) 레벨1
        StolenMonasteryA_2, // 에피소드1) 탈취된 수도원(추노) 레벨2
        StolenMonasteryA_3, // 에피소드1) 탈취된 수도원(추노) 레벨3
        StolenMonasteryA_4, // 에피소드1) 탈취된 수도원(추노) 레벨4
        StolenMonasteryA_5, // 에피소드1) 탈취된 수도원(추노) 레벨5
        StolenMonasteryB_1, // 에피소드1) 탈취된 수도원(도망) 레벨1
        StolenMonasteryB_2, // 에피소드1) 탈취된 수도원(도망) 레벨2
        StolenMonasteryB_3, // 에피소드1) 탈취된 수도원(도망) 레벨3
        StolenMonasteryB_4, // 에피소드1) 탈취된 수도원(도망) 레벨4
        StolenMonasteryB_5, // 에피소드1) 탈취된 수도원(도망) 레벨5
        StolenMonastery_Boss,
        StolenMonastery_Event1,

        /// <summary>
        /// Camp, levels 1 to 10, then Boss.
        /// </summary>
        DeepForestCemetery_Camp,
        DeepForestCemetery1, // 에피소드1) 깊은 숲속의 묘지 레벨1
        DeepForestCemetery2, // 에피소드1) 깊은 숲속의 묘지 레벨2
        DeepForestCemetery3, // 에피소드1) 깊은 숲속의 묘지 레벨3
        DeepForestCemetery4, // 에피소드1) 깊은 숲속의 묘지 레벨4
        DeepForestCemetery5, // 에피소드1) 깊은 숲속의 묘지 레벨5
        DeepForestCemetery6,
        DeepForestCemetery7,
        DeepForestCemetery8,
        DeepForestCemetery9,
        DeepForestCemetery10,
        DeepForestCemetery_Boss,

        TempleOfLight_Camp,
        TempleOfLight_Event1,
        /// <summary>
        /// Numbering here starts at TempleOfLight0, so this area has eleven numbered stages, 0 to
        /// 10.
        /// </summary>
        TempleOfLight0,
        TempleOfLight1,
        TempleOfLight2,
        TempleOfLight3,
        TempleOfLight4,
        TempleOfLight5,
        TempleOfLight6,
        TempleOfLight7,
        TempleOfLight8,
        TempleOfLight9,
        TempleOfLight10,
        TempleOfLight_Boss,

        /// <summary>
        /// Event and Camp come before the A and B runs of five levels each.
        /// </summary>
        BlackPlateau_Event,
        BlackPlateau_Camp,
        BlackPlateauA_1, // 에피소드1) 검은 대평원(추노) 레벨1
        BlackPlateauA_2, // 에피소드1) 검은 대평원(추노) 레벨2
        BlackPlateauA_3, // 에피소드1) 검은 대평원(추노) 레벨3
        BlackPlateauA_4, // 에피소드1) 검은 대평원(추노) 레벨4
        BlackPlateauA_5, // 에피소드1) 검은 대평원(추노) 레벨5
        BlackPlateauB_1, // 에피소드1) 검은 대평원(도망) 레벨1
        BlackPlateauB_2, // 에피소드1) 검은 대평원(도망) 레벨2
        BlackPlateauB_3, // 에피소드1) 검은 대평원(도망) 레벨3
        BlackPlateauB_4, // 에피소드1) 검은 대평원(도망) 레벨4
        BlackPlateauB_5, // 에피소드1) 검은 대평원(도망) 레벨5
        BlackPlateau_Boss,

        /// <summary>
        /// Same layout as BlackPlateau with Camp first and Event after the boss.
        /// </summary>
        DarknessGraveyard_Camp,
        DarknessGraveyardA_1, // 에피소드1) 어둠의 무덤(추노) 레벨1
        DarknessGraveyardA_2, // 에피소드1) 어둠의 무덤(추노) 레벨2
        DarknessGraveyardA_3, // 에피소드1) 어둠의 무덤(추노) 레벨3
        DarknessGraveyardA_4, // 에피소드1) 어둠의 무덤(추노) 레벨4
        DarknessGraveyardA_5, // 에피소드1) 어둠의 무덤(추노) 레벨5
        DarknessGraveyardB_1, // 에피소드1) 어둠의 무덤(도망) 레벨1
        DarknessGraveyardB_2, // 에피소드1) 어둠의 무덤(도망) 레벨2
        DarknessGraveyardB_3, // 에피소드1) 어둠의 무덤(도망) 레벨3
        DarknessGraveyardB_4, // 에피소드1) 어둠의 무덤(도망) 레벨4
        DarknessGraveyardB_5, // 에피소드1) 어둠의 무덤(도망) 레벨5
        DarknessGraveyard_Boss, // 에피소드1) 어둠의 무덤 전용
        DarknessGraveyard_Event,

        /// <summary>
        /// Episode 2 stages start here; Desert_Entrance and Kurum share names with AreaNames
        /// members but not values.
        /// </summary>
        Desert_Entrance,    // 에피소드2) 입구
        Kurum,              // 에피소드2) 쿠룸

        /// <summary>
        /// MobDesert1 to MobDesert10 are consecutive.
        /// </summary>
        MobDesert1,                 // 에피소드2) 황량한 사막
        MobDesert2,                 // 에피소드2) 황량한 사막
        MobDesert3,                 // 에피소드2) 황량한 사막
        MobDesert4,                 // 에피소드2) 황량한 사막
        MobDesert5,                 // 에피소드2) 황량한 사막
        MobDesert6,                 // 에피소드2) 황량한 사막
        MobDesert7,                 // 에피소드2) 황량한 사막
        MobDesert8,                 // 에피소드2) 황량한 사막
        MobDesert9,                 // 에피소드2) 황량한 사막
        MobDesert10,                // 에피소드2) 황량한 사막
        CantusaOasis1,              // 에피소드2) 칸투사의 오아시스
        CantusaOasis2,              // 에피소드2) 칸투사의 오아시스
        CantusaOasis3,              // 에피소드2) 칸투사의 오아시스
        CantusaOasis4,              // 에피소드2) 칸투사의 오아시스
        CantusaOasis5,              // 에피소드2) 칸투사의 오아시스
        CantusaOasis6,              // 에피소드2) 칸투사의 오아시스
        RuinedCityOfBeckera1,       // 에피소드2) 폐허가 된 베케라 도시
        RuinedCityOfBeckera2,       // 에피소드2) 폐허가 된 베케라 도시
        RuinedCityOfBeckera3,       // 에피소드2) 폐허가 된 베케라 도시
        RuinedCityOfBeckera4,       // 에피소드2) 폐허가 된 베케라 도시
        RuinedCityOfBeckera5,       // 에피소드2) 폐허가 된 베케라 도시
        RuinedCityOfBeckera6,       // 에피소드2) 폐허가 된 베케라 도시
        MariamsUndergroundDungeon1, // 에피소드2) 마리암의 지하 던전
        MariamsUndergroundDungeon2, // 에피소드2) 마리암의 지하 던전
        MariamsUndergroundDungeon3, // 에피소드2) 마리암의 지하 던전
        MariamsUndergroundDungeon4, // 에피소드2) 마리암의 지하 던전
        MariamsUndergroundDungeon5, // 에피소드2) 마리암의 지하 던전
        MariamsUndergroundDungeon6, // 에피소드2) 마리암의 지하 던전
        MariamsUndergroundDungeon7, // 에피소드2) 마리암의 지하 던전
        /// <summary>
        /// Only some episode 2 areas have a boss member.
        /// </summary>
        MariamsUndergroundDungeon_Boss,
        PerhuKhanPrison1,           // 에피소드2) 페르후칸의 감옥
        PerhuKhanPrison_Boss,
        AbandonedTomb1,             // 에피소드2) 버려진 무덤
        AbandonedTomb2,             // 에피소드2) 버려진 무덤
        AbandonedTomb3,             // 에피소드2) 버려진 무덤
        AbandonedTomb4,             // 에피소드2) 버려진 무덤
        AbandonedTomb5,             // 에피소드2) 버려진 무덤
        AbandonedTomb6,             // 에피소드2) 버려진 무덤
        AbandonedTomb7,             // 에피소드2) 버려진 무덤


        /// <summary>
        /// Test is set to 999 so it stays apart from the implicit values before it; a new stage
        /// added right before Test takes the next implicit number and does not touch 999.
        /// </summary>
        Test = 999,                         // 테스트용
    }


}
