/*
 * Extension predicates that classify hitmark names into weapon attacks, frost projectiles and
 * environment collisions. Each check is a fixed list, so new hitmarks are unclassified until
 * added.
 */
namespace ObmeRix
{
    public static class HitmarkCheacker
    {
        /// <summary>
        /// All four weapon-attack variants qualify, including the magic one, so a magic weapon hit
        /// is still a weapon attack here.
        /// </summary>
        public static bool IsWeaponAttack(this HitmarkNames hitmarkName)
        {
            switch (hitmarkName)
            {
                case HitmarkNames.WeaponAttack_Blunt:
                case HitmarkNames.WeaponAttack_Pierce:
                case HitmarkNames.WeaponAttack_Slash:
                case HitmarkNames.WeaponAttack_Magic:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Covers the plain frost bullet and its explosion as well as the slash bullet.
        /// </summary>
        public static bool IsFrostSlash(this HitmarkNames hitmarkName)
        {
            switch (hitmarkName)
            {
                case HitmarkNames.FrostBullet:
                case HitmarkNames.FrostSlashBullet:
                case HitmarkNames.FrostBulletExplosion:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for hits against level geometry (wall, ground, edge) rather than characters.
        /// </summary>
        public static bool IsCollide(this HitmarkNames hitmarkName)
        {
            switch (hitmarkName)
            {
                case HitmarkNames.Wall:
                case HitmarkNames.Ground:
                case HitmarkNames.Edge:
                    return true;
            }
            return false;
        }
    }
}
