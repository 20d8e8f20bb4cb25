using BeldeRen;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// The player prefab as the movement and skill-input tests reach it, woken with its fields set
    /// and initialized as the spawner does.
    /// </summary>
    internal static class PlayerScene
    {
        /// <summary>
        /// The player prefab: its systems, the abilities on the root, the animator and its event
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
