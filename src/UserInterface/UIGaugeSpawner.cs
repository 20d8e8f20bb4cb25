/*
 * Picks and spawns the life gauge that fits a character or projectile, then logs what was created.
 * A character takes priority. Monsters get the elite gauge for Elite and Unique grades and the
 * plain monster gauge for Normal, and allies get the ally gauge. The projectile is only considered
 * when the character is null, and it reuses the monster gauge. Any other case returns null, such
 * as another camp, an unlisted grade, or both arguments null, so callers must handle a missing
 * gauge.
 */
using BeldeRen;
using ObmeRix.Resource;
using ObmeRix.Projectiles;
namespace ObmeRix.UserInterface
{
    /// <summary>
    /// UIGauge 배치 클래스
    /// </summary>
    public static class UIGaugeSpawner
    {
        /// <summary>
        /// A projectile passed together with a non-null character is ignored.
        /// </summary>
        public static UIGauge SpawnLifeGauge(TSCharacter owner, Projectile ownerProjectile)
        {
            UIGauge uiGauge = null;
            if (owner != null)
            {
                if (owner.Camp == CharacterCamps.Monster)
                {
                    switch (owner.Grade)
                    {
                        case MonsterGrades.Elite:
                        case MonsterGrades.Unique:
                            uiGauge = ResourcesManager.SpawnEliteGauge();

                            // The log records the owner's current and max life at spawn time along
                            // with the spawned gauge's hierarchy name.
                            Log.Info(LogTags.UI_Gauge, "정예 몬스터 캐릭터 ({0}) 생명력({1}/{2}) 게이지({3})를 생성합니다.",
                                                owner.GetHierarchyName(),
                                                owner.CurrentLife,
                                                owner.MaxLife,
                                                uiGauge.GetHierarchyName());
                            break;
                        case MonsterGrades.Normal:
                            uiGauge = ResourcesManager.SpawnMonsterGauge();

                            Log.Info(LogTags.UI_Gauge, "몬스터 캐릭터({0}) 생명력({1}/{2}) 게이지({3})를 생성합니다.",
                                                owner.GetHierarchyName(),
                                                owner.CurrentLife,
                                                owner.MaxLife,
                                                uiGauge.GetHierarchyName());
                            break;
                    }
                }
                else if (owner.Camp == CharacterCamps.Ally)
                {
                    uiGauge = ResourcesManager.SpawnAllyGauge();

                    Log.Info(LogTags.UI_Gauge, "동맹 캐릭터({0}) 생명력({1}/{2}) 게이지({3})를 생성합니다.",
                                        owner.GetHierarchyName(),
                                        owner.CurrentLife,
                                        owner.MaxLife,
                                        uiGauge.GetHierarchyName());
                }
            }
            else if (ownerProjectile != null)
            {
                // Projectiles have no grade, so they always use the plain monster gauge.
                uiGauge = ResourcesManager.SpawnMonsterGauge();

                // A projectile's life values are read through its Vital member, not directly as
                // with characters.
                Log.Info(LogTags.UI_Gauge, "발사체({0}) 생명력({1}/{2}) 게이지({3})를 생성합니다.",
                                   ownerProjectile.GetHierarchyName(),
                                   ownerProjectile.Vital.CurrentLife,
                                   ownerProjectile.Vital.MaxLife,
                                   uiGauge.GetHierarchyName());
            }

            return uiGauge;
        }
    }
}
