using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Builds what a playing scene and the player prefab hold: the GameManager, a profile with a
    /// selected class, the HUD parts the skill input touches, a floor and the player character
    /// with its parts, woken with its serialized fields set and initialized as the spawner does.
    /// </summary>
    internal static class PlayerScene
    {
        public const float FloorTop = 0f;

        /// <summary> The scene's GameManager and a new profile in slot 0 playing characterName. </summary>
        public static VProfile StartGame(CharacterNames characterName)
        {
            new GameObject("GameManager").AddComponent<GameManager>();

            GameApp.Instance.data.CreateProfile(0);
            GameApp.Instance.data.SelectProfile(0);
            VProfile profile = GameApp.GetSelectedProfile();
            profile.AddAndSelectCharacter(characterName);
            return profile;
        }

        /// <summary> The UI root with the popup manager and the HUD's skill command row. </summary>
        public static UIManager BuildHUD()
        {
            GameObject root = new GameObject("UIManager");
            root.SetActive(false);
            UIManager uiManager = root.AddComponent<UIManager>();

            GameObject popup = Child(root, "Popup Manager");
            popup.AddComponent<CanvasGroup>();
            popup.AddComponent<UIPopupSelectController>();
            uiManager.PopupManager = popup.AddComponent<UIPopupManager>();
            uiManager.PopupManager.AutoGetComponents();

            GameObject hud = Child(root, "HUD Player Character");
            uiManager.HUDPlayerCharacter = hud.AddComponent<HUDPlayerCharacter>();
            HUDSkillCommand skillCommand = Child(hud, "#Skills").AddComponent<HUDSkillCommand>();
            skillCommand.AutoGetComponents();
            uiManager.HUDPlayerCharacter.SkillCommand = skillCommand;

            root.SetActive(true);
            return uiManager;
        }

        /// <summary> A solid floor (layer Platforms) from left to right whose top is at FloorTop. </summary>
        public static GameObject BuildFloor(float left, float right)
        {
            return BuildBlock("Floor", left, right, FloorTop - 1f, FloorTop);
        }

        /// <summary> A solid block (layer Platforms) covering [left, right] x [bottom, top]. </summary>
        public static GameObject BuildBlock(string name, float left, float right, float bottom, float top)
        {
            GameObject block = new GameObject(name);
            block.layer = TSLayers.Platforms;
            block.transform.position = new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, 0f);
            block.AddComponent<BoxCollider2D>().size = new Vector2(right - left, top - bottom);
            return block;
        }

        /// <summary>
        /// The player prefab: body collider (feet at the object's position), controller, systems
        /// and abilities on the root, the hit box with the vital and life on "Vital", and the
        /// animator with its animation-event receivers on "Model" (the dash clip's event starts
        /// FV Dash, its first entry).
        /// </summary>
        public static PlayerCharacter BuildPlayer(CharacterNames characterName, Vector3 position)
        {
            GameObject root = new GameObject("PlayerCharacter");
            root.SetActive(false);
            root.transform.position = position;

            PlayerCharacter player = root.AddComponent<PlayerCharacter>();
            player.Name = characterName;
            BoxCollider2D body = root.AddComponent<BoxCollider2D>();
            body.size = new Vector2(1f, 2f);
            body.offset = new Vector2(0f, 1f);
            root.AddComponent<TSPhysicsController>().AutoGetComponents();
            root.AddComponent<StatSystem>().Owner = player;
            root.AddComponent<BuffSystem>();
            root.AddComponent<SkillSystem>().Owner = player;
            root.AddComponent<AttackSystem>();

            root.AddComponent<TSCharacterHorizontalMovement>();
            root.AddComponent<CharacterJump>();
            root.AddComponent<CharacterCrouch>().ResizeColliderWhenCrouched = true;
            root.AddComponent<CharacterForceVelocity>();
            root.AddComponent<CharacterHandleSkill>();

            GameObject vital = Child(root, "Vital");
            BoxCollider2D hitBox = vital.AddComponent<BoxCollider2D>();
            hitBox.size = body.size;
            hitBox.offset = body.offset;
            vital.AddComponent<Life>();
            vital.AddComponent<PlayerVital>();

            GameObject model = Child(root, "Model");
            model.AddComponent<Animator>();
            model.AddComponent<PlayerCharacterAnimator>().AutoGetComponents();
            CharacterForceVelocityAnimationEvent fvEvent = model.AddComponent<CharacterForceVelocityAnimationEvent>();
            fvEvent.ForceVelocityNames = new[] { FVNames.Dash };

            player.AutoGetComponents();
            root.SetActive(true);
            player.Initialization();
            return player;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
