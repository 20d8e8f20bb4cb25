/*
 * Names a character so that TakeInfinityDamageToSummon can have CharacterManager deal it infinite
 * damage.
 */
using System;

namespace ObmeRix
{
    [Serializable]
    public class SummonCharacterDespawner
    {
        public CharacterNames CharacterName;

        public void TakeInfinityDamageToSummon()
        {
            Singleton<CharacterManager>.Instance.TakeInfinityDamage(CharacterName);
        }
    }
}
