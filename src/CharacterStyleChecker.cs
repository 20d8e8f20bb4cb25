/*
 * Extension predicates that group character styles by silhouette. Each silhouette has a base,
 * elite and boss variant. The three groups share no member, so a style passes at most one check.
 * Styles outside all three groups fail every check.
 */
namespace ObmeRix
{
    //================================================
    /// <summary>
    /// 캐릭터 타입 체크.
    /// </summary>
    public static class CharacterStyleChecker
    {
        // 실루엣 체크
        public static bool IsTank(this CharacterStyles style)
        {
            switch (style)
            {
                case CharacterStyles.Tank:
                case CharacterStyles.EliteTank:
                case CharacterStyles.BossTank:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts the plain, elite and boss giant variants alike, so callers cannot tell grade
        /// from this result.
        /// </summary>
        public static bool IsGiant(this CharacterStyles style)
        {
            switch (style)
            {
                case CharacterStyles.Giant:
                case CharacterStyles.EliteGiant:
                case CharacterStyles.BossGiant:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Example: BossFlying passes here but fails both IsTank and IsGiant.
        /// </summary>
        public static bool IsFlying(this CharacterStyles style)
        {
            switch (style)
            {
                case CharacterStyles.Flying:
                case CharacterStyles.EliteFlying:
                case CharacterStyles.BossFlying:
                    return true;
            }
            return false;
        }
    }
}
