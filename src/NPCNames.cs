namespace ObmeRix {

    public enum NPCNames {
        None = 0,

        /// <summary>
        /// Clara is pinned to 1 and the rest count up from her. Sansa is 2, Hanks 4 and Gahaz 30.
        /// </summary>
        Clara = 1,  // 30 성직자
        Sansa,      // 12 
        Joane,      // 41 창고지기
        Hanks,      // 50 대장장이
        Abell,      // 30 성직자
        Granders,   // 27 기사
        Lippa,      // 18 
        Bertio,     // 50 요리사
        ThodrurumBluntbrow,     // 67 드워프
        Oreo,       // 60 요리사
        Desmond,    // 30 성직자
        Duvane,     // 53 상인
        Denbert,    // 25 실종자
        Rotan,      // 53 은퇴 기사
        Morgan,     // 46 대장장이
        Guinevere,  // 27 기사
        Rossa,      // 60 요리사
        Geoffrey,   // 35 불량배
        Vargas,     // 53 상인
        Bene,       // 47 대장장이
        Lopin,      // 59 경비
        Logan,      // 24 기사
        Monaxen,    // 45 마법사
        Vandevius,  // 27 마법검사
        Kamara,     // 57 성직자
        Kyrian,     // 56 방랑자
        Morr,       // 13 몬스터 핸터
        Gylas,      // 39 
        CeceLynsor, // 23 대장장이
        Gahaz,      // 67 은퇴 마법사

        Dhugni,     // 45 드워프
        Andes,      // 47 드워프
        Sicco,      // 33 드워프
        Grendel,    // 71 드워프
        Brukan,     // 73 드워프
        Morgl,      // 62 드워프

        Hilda,      // 38

        Aljehee,    // 59 
        Inna,       // 44
        Tiya,       // 57

        Hakar,      // 49 
        Sulaiman,   // 61 
        Mariam,     // 25 

        Rahman,     // 39

        Guernian,   // 60 은퇴 용병

        /// <summary>
        /// Lu is 46 and Scroll is 47. Any name inserted above them shifts both.
        /// </summary>
        Lu,
        Scroll,
    }
}
