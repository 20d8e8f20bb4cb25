using System;

namespace ObmeRix.Data
{
    /// <summary>
    /// 드랍 확률 보정. 드랍 생성기(TSDropObjectSpawner)마다 드랍 종류별, 등급별로 확률을 더합니다.
    /// 확률은 DropItemData와 같이 0~1의 비율입니다.
    /// </summary>
    [Serializable]
    public class DropChanceCorrection
    {
        /// <summary> 드랍 종류 하나에 더하는 확률 </summary>
        [Serializable]
        public class DropCorrect
        {
            public ItemDropTypes DropType;
            public float IncreaseChance;
        }

        /// <summary> 등급 하나에 더하는 확률 </summary>
        [Serializable]
        public class GradeCorrect
        {
            public GradeNames Grade;
            public float IncreaseChance;
        }

        public DropCorrect[] DropCorrects;      // 드랍 종류별 보정
        public GradeCorrect[] GradeCorrects;    // 등급별 보정

        /// <summary> dropType에 더할 확률. 같은 종류가 여럿이면 모두 더하고, 없으면 0입니다. </summary>
        public float GetIncreaseChance(ItemDropTypes dropType)
        {
            float chance = 0f;
            if (DropCorrects != null)
            {
                for (int i = 0; i < DropCorrects.Length; i++)
                {
                    if (DropCorrects[i].DropType == dropType)
                    {
                        chance += DropCorrects[i].IncreaseChance;
                    }
                }
            }
            return chance;
        }

        /// <summary> grade에 더할 확률. 같은 등급이 여럿이면 모두 더하고, 없으면 0입니다. </summary>
        public float GetIncreaseChance(GradeNames grade)
        {
            float chance = 0f;
            if (GradeCorrects != null)
            {
                for (int i = 0; i < GradeCorrects.Length; i++)
                {
                    if (GradeCorrects[i].Grade == grade)
                    {
                        chance += GradeCorrects[i].IncreaseChance;
                    }
                }
            }
            return chance;
        }
    }
}
