/*
 * Timeline signal receiver that moves the player and the boss monster to the world positions of
 * two scene transforms. The boss move is skipped when CharacterManager finds no boss.
 */
using ObmeRix;
using UnityEngine;

namespace BeldeRen
{
    public class SignalCharacterPosition : TimelineSignal
    {
        public Transform PlayerPoint;
        public Transform BossPoint;


        public void SetPlayerPosition()
        {
            // Copies only the position, leaving the player's rotation unchanged.
            CharacterManager.Instance.Player.position = PlayerPoint.position;
        }

        public void SetBossPosition()
        {
            var bossCharacter = CharacterManager.Instance.FindBossMonster();
            if (bossCharacter != null)
            {
                bossCharacter.position = BossPoint.position;
            }
        }
    }
}
