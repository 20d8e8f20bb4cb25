/*
 * Holds a 2D box collider and a character name. CharacterSpawner reads the collider's position,
 * offset and size as patrol bounds.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix
{
    public class PatrolAreaOfCharacterSpawner : XBehaviour
    {
        public BoxCollider2D AreaCollider;
        public CharacterNames Name;

        public override void AutoGetComponents()
        {
            AreaCollider = GetComponent<BoxCollider2D>();
        }

        public override void AutoNaming()
        {
        }
    }
}
