/*
 * Specializes the monster character for bosses. On start the model is turned to face right. On
 * death the boss can optionally wipe monsters and projectiles, and its HUD gauge fades out. The
 * first recorded kill of each boss name completes a matching quest, and a change of target also
 * refreshes the vital HUD.
 */
namespace ObmeRix
{
    public class BossCharacter : MonsterCharacter
    {
        /// <summary>
        /// Filled by AutoGetComponents from a component on the same object.
        /// </summary>
        public BossCharacterPhase Phase;
        /// <summary>
        /// Both flags are read only in OnDeath and decide whether SuicideAllMonsters and
        /// ProjectileManager.DespawnAll run when this boss dies.
        /// </summary>
        public bool UseSuicideMonstersOnDeath;
        public bool UseDespawnProjectilesOnDeath;

        public override void AutoGetComponents()
        {
            Phase = GetComponent<BossCharacterPhase>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // 보스 몬스터는 항상 우측을 바라본 상태로 시작
            if (DirectionOnStart == Directions.Left)
            {
                FlipModel();
            }
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            if (UseSuicideMonstersOnDeath)
            {
                CharacterManager.Instance.SuicideAllMonsters(this);
            }

            if (UseDespawnProjectilesOnDeath)
            {
                Projectiles.ProjectileManager.Instance.DespawnAll();
            }

            if (MyVital != null && MyVital.HUDGauge != null)
            {
                // The gauge is not removed at once; its own Despawn is passed as the callback, so
                // it disappears when the fade finishes.
                MyVital.HUDGauge.FadeOut(2f, 0f, MyVital.HUDGauge.Despawn);
            }
        }

        protected override void AddedKillCount()
        {
            base.AddedKillCount();

            // The base call registers this kill first, so a count of 1 means this is the first
            // recorded kill of this boss name.
            if (ProfileInfo.Statistics.GetKillCount(Name) == 1)
            {
                ClearFirstBossSkillQuest();
            }
        }

        private void ClearFirstBossSkillQuest()
        {
            // Seven boss names each map to one quest; any other name completes nothing.
            switch (Name)
            {
                case CharacterNames.Longmore: //- 롱모어 : 부패 수목
                    {
                        ProfileInfo.Quest.Complete(QuestNames.CorruptedTreeSpirit);
                    }
                    break;
                case CharacterNames.Tormentor:
                    {
                        ProfileInfo.Quest.Complete(QuestNames.SpiderBeastTormentor);
                    }
                    break;
                case CharacterNames.Vargas:
                    {
                        ProfileInfo.Quest.Complete(QuestNames.FollowerOfEvil);
                    }
                    break;
                case CharacterNames.Buchalu:
                    {
                        ProfileInfo.Quest.Complete(QuestNames.DeepForestGraveyard);
                    }
                    break;
                case CharacterNames.Vandevius: //- 반데비우스 : 무덤가 허수아비
                    {
                        ProfileInfo.Quest.Complete(QuestNames.BaronVandevius);
                    }
                    break;
                case CharacterNames.Morr:
                    {
                        ProfileInfo.Quest.Complete(QuestNames.FallenSeeker);
                    }
                    break;
                case CharacterNames.Rilmozog:
                    {
                        ProfileInfo.Quest.Complete(QuestNames.TheButcher);
                    }
                    break;
            }
        }

        public override void SetTarget(TSCharacter targetCharacter)
        {
            // Dead bosses and unchanged targets are skipped, so repeated calls with the same
            // target do not rerun SetHUD.
            if (IsAlive && TargetCharacter != targetCharacter)
            {
                base.SetTarget(targetCharacter);

                // NOTE: 선뜻 눈에 띄진 않지만, 겹친 몬스터들 중에서 타겟팅된 보스중을 체력 바를 최상단으로 이동 시킵니다.
                MyVital.SetHUD();
            }
        }
    }
}
