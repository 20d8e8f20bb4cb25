/*
 * Names each tier by an integer: Tier0 is 1, and TierN is ten times N up to Tier29 at 290. Every
 * value is explicit, so reordering members changes none of them.
 */
namespace ObmeRix {
    public enum LevelTiers {
        None = 0,

        Tier0 = 1,      // 시작하자마자 자동으로 장착함
        Tier1 = 10,

        Tier2 = 20,
        Tier3 = 30,

        Tier4 = 40,
        Tier5 = 50,

        Tier6 = 60,
        Tier7 = 70,

        Tier8 = 80,
        Tier9 = 90,

        Tier10 = 100,
        Tier11 = 110,

        Tier12 = 120,
        Tier13 = 130,

        Tier14 = 140,
        Tier15 = 150,

        Tier16 = 160,
        Tier17 = 170,

        Tier18 = 180,
        Tier19 = 190,

        Tier20 = 200,
        Tier21 = 210,

        Tier22 = 220,
        Tier23 = 230,

        Tier24 = 240,
        Tier25 = 250,

        Tier26 = 260,
        Tier27 = 270,

        Tier28 = 280,
        Tier29 = 290,
    }
}
