using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class BossCharacterSignal : TimelineSignal
    {
        public BossCharacter BossCharacter;

        public void SetPlayerAsTarget()
        {
            // Explicit cast, so this throws if the player is not a TSCharacter.
            BossCharacter.SetTarget((TSCharacter)CharacterManager.Instance.Player);
        }
    }
}
