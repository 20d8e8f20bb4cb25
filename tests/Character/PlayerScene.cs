using BeldeRen;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Builds the player prefab as the movement and skill-input tests reach it: the character
    /// with its abilities and parts, woken with its serialized fields set and initialized as the
    /// spawner does. The game, the UI and the floor come from GameScene.
    /// </summary>
    internal static class PlayerScene
    {
        /// <summary>
        /// The player prefab: its systems (GameScene.BuildPlayerSystems, feet at the object's
        /// position), the abilities on the root, and the animator with its animation-event
        /// receivers on "Model" (the dash clip's event starts FV Dash, its first entry).
        /// </summary>
        public static PlayerCharacter BuildPlayer(CharacterNames characterName, Vector3 position)
        {
            PlayerCharacter player = GameScene.BuildPlayerSystems(characterName, position, new Vector2(0f, 1f));
            GameObject root = player.gameObject;
            root.AddComponent<TSCharacterHorizontalMovement>();
            root.AddComponent<CharacterJump>();
            root.AddComponent<CharacterCrouch>().ResizeColliderWhenCrouched = true;
            root.AddComponent<CharacterForceVelocity>();
            root.AddComponent<CharacterHandleSkill>();

            GameObject model = GameScene.Child(root, "Model");
            model.AddComponent<Animator>();
            model.AddComponent<PlayerCharacterAnimator>().AutoGetComponents();
            CharacterForceVelocityAnimationEvent fvEvent = model.AddComponent<CharacterForceVelocityAnimationEvent>();
            fvEvent.ForceVelocityNames = new[] { FVNames.Dash };
            return GameScene.Wake(player);
        }
    }
}
