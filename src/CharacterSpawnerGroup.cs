using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 캐릭터 스포너를 묶는 그룹.
    /// </summary>
    public class CharacterSpawnerGroup : XBehaviour
    {
        /// <summary>
        /// 캐릭터 스포너 그룹에 등록된 스포너들.
        /// </summary>
        public CharacterSpawner[] Spawners;

        /// <summary>
        /// Base delay of the first spawner; each later spawner adds SpawnDelayTimeInterval.
        /// </summary>
        public float SpawnDelayTime = 1.0f;

        public float SpawnDelayTimeInterval = 0.1f;


        public override void AutoGetComponents()
        {
            Spawners = GetComponentsInChildren<CharacterSpawner>();
        }

        /// <summary>
        /// Spawners의 SpawnDelayTimeOnStart를 조정하여 일제히 스폰되지 않도록 조정합니다.
        /// </summary>
        public void SetupSpawnersDelayTime()
        {
            if (Spawners != null)
            {
                for (int i = 0; i < Spawners.Length; i++)
                {
                    // For example with 1.0 and 0.1, the spawners start at 1.0, 1.1, 1.2 seconds,
                    // in child order.
                    Spawners[i].SpawnDelayTimeOnStart = SpawnDelayTime + i * SpawnDelayTimeInterval;
                }
            }
        }

        /// <summary>
        /// 모든 스포너들의 SpawnOnStart를 활성화 합니다.
        /// </summary>
        public void ActivateSpawnOnStart()
        {
            if (Spawners != null)
            {
                for (int i = 0; i < Spawners.Length; i++)
                {
                    Spawners[i].SpawnOnStart = true;
                }
            }
        }

        /// <summary>
        /// 모든 스포너들의 SpawnOnStart를 비활성화 합니다.
        /// </summary>
        public void DeactivateSpawnOnStart()
        {
            if (Spawners != null)
            {
                for (int i = 0; i < Spawners.Length; i++)
                {
                    Spawners[i].SpawnOnStart = false;
                }
            }
        }

        /// <summary>
        /// 모든 스포너들의 UseRespawn을 활성화 합니다.
        /// </summary>
        public void ActivateUseRespawn()
        {
            if (Spawners != null)
            {
                for (int i = 0; i < Spawners.Length; i++)
                {
                    Spawners[i].UseRespawn = true;
                }
            }
        }

        /// <summary>
        /// 모든 스포너들의 UseRespawn을 비활성화 합니다.
        /// </summary>
        public void DeactivateUseRespawn()
        {
            if (Spawners != null)
            {
                for (int i = 0; i < Spawners.Length; i++)
                {
                    Spawners[i].UseRespawn = false;
                }
            }
        }
    }
}
