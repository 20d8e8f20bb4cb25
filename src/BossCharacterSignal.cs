/*
 * Timeline signal that makes the assigned boss target the player currently held by the character
 * manager.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class BossCharacterSignal : TimelineSignal
    {
        public BossCharacter BossCharacter;

        public void SetPlayerAsTarget()
        {
            BossCharacter.SetTarget(CharacterManager.Instance.Player);
        }
    }
}
