using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Shared setup for the trade tests: a new profile in slot 0 with one character, and the UI
    /// manager with the popup and details managers and the HUD that the trade screens call into.
    /// </summary>
    public abstract class TradeTest : GameTest
    {
        protected VProfile Profile
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        protected VCharacter Character
        {
            get { return GameApp.GetSelectedCharacter(); }
        }

        protected void StartProfile(CharacterNames characterName = CharacterNames.MagicSwordman, bool mainScene = false)
        {
            GameScene.NewProfile(characterName);
            if (mainScene)
            {
                // The main scene, with its GameManager, as the title's continue loads it.
                Start.Program.RegisterScenes();
                UnityEngine.SceneManagement.SceneManager.LoadScene("GameMain");
                Engine.Frame();
            }
            BuildUIManager();
        }

        /// <summary>
        /// The selected character's player on a floor, assembled as its prefab would be (its
        /// systems and PlayerVital, the model, movement and potion drinking; the GameManager first,
        /// whose Awake resets the character manager) and initialised as the spawner does.
        /// </summary>
        protected PlayerCharacter SpawnPlayer()
        {
            new GameObject("GameManager").AddComponent<GameManager>();

            GameScene.BuildFloor(-5f, 5f);
            PlayerCharacter player = GameScene.BuildPlayerSystems(Character.Name, Vector3.zero, new Vector2(0f, 1f));
            GameObject gameObject = player.gameObject;
            GameObject model = new GameObject("Model");
            model.transform.SetParent(gameObject.transform);
            model.AddComponent<Animator>();
            model.AddComponent<CharacterAnimator>();
            gameObject.AddComponent<TSCharacterHorizontalMovement>();
            GameObject potionFeedbacks = new GameObject("Potion Feedbacks");
            potionFeedbacks.transform.SetParent(gameObject.transform);
            gameObject.AddComponent<CharacterConsumePotion>().ApplyFeedbacks = potionFeedbacks.AddComponent<Feedbacks.TSFeedbacks>();
            GameScene.Wake(player);
            return player;
        }

        /// <summary>
        /// Opens an NPC's popup as the player does: the NPC stands beside the player (built as a
        /// stage holds him and initialized as it does), his popup's prefab waits where
        /// ResourcesManager.SpawnPopup finds it, and the player presses Interact. The scene's GameManager, the player with its interaction
        /// detector and the camera rig, whose blend times the popup, come with the first NPC; an
        /// NPC before him goes.
        /// </summary>
        protected T OpenThroughNPC<T>(NPCNames npcName, T prefab) where T : UINPCPopup
        {
            NPC before = Object.FindObjectOfType<NPC>();
            if (before == null)
            {
                new GameObject("GameManager").AddComponent<GameManager>();
                WorldScene.BuildCameraRig();
                GameScene.BuildFloor(-5f, 5f);
                ItemsScene.BuildPlayer(Character.Name);
            }
            else
            {
                Object.Destroy(before.gameObject);
            }

            Engine.RegisterPrefab(PathManager.FindPrefabPath(prefab.name), prefab.gameObject);

            WorldScene.BuildNpc(new GameObject("Stage"), npcName, 1f).Initialization();
            Engine.Frames(2);
            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.RunFor(2.5f);
            return (T)UIManager.Instance.PopupManager.LeftPopup;
        }

        /// <summary>
        /// An NPC popup prefab's root, inactive, named as ResourcesManager.SpawnPopup loads it, with
        /// the speech bubble that every NPC popup holds.
        /// </summary>
        protected static T BuildPopupPrefab<T>(UIPopupNames name) where T : UINPCPopup
        {
            GameObject root = new GameObject("UI" + name + "Popup");
            root.SetActive(false);
            T popup = root.AddComponent<T>();
            popup.Name = name;
            UINPCSpeechBubble bubble = AddChild<UINPCSpeechBubble>(popup, "Rect/Speech Bubble");
            bubble.PortraitImage = AddChild<Image>(bubble, "Portrait Image");
            AddChild<UILocalizedText>(bubble, "Icon Image/Dialog Text");
            AddChild<UILocalizedText>(bubble, "Name Text");
            AddChild<UILocalizedText>(bubble, "Class Text");
            bubble.AutoGetComponents();
            popup.SpeechBubble = bubble;
            return popup;
        }

        /// <summary> The name, class and line that the popup's speech bubble shows. </summary>
        protected static string[] BubbleTexts(UINPCPopup popup)
        {
            UINPCSpeechBubble bubble = popup.SpeechBubble;
            return new[] { bubble.NameText.TextPro.text, bubble.ClassText.TextPro.text, bubble.DialogText.TextPro.text };
        }

        /// <summary>
        /// An interaction object as its prefab holds it: the component on the root and its sprite
        /// on a child named "Renderer".
        /// </summary>
        protected static T BuildInteractionObject<T>(string name, Transform parent = null) where T : InteractionObject
        {
            GameObject gameObject = new GameObject(name);
            if (parent != null)
            {
                gameObject.transform.SetParent(parent);
            }
            SpriteRenderer renderer = new GameObject("Renderer").AddComponent<SpriteRenderer>();
            renderer.transform.SetParent(gameObject.transform);
            renderer.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
            T interactionObject = gameObject.AddComponent<T>();
            interactionObject.Renderer = renderer;
            return interactionObject;
        }

        /// <summary>
        /// An interaction object's prefab (BuildInteractionObject, kept out of the scene), at the path
        /// where ResourcesManager.SpawnPrefab finds it by the given name.
        /// </summary>
        protected static T BuildPrefab<T>(string name) where T : InteractionObject
        {
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            T prefab = BuildInteractionObject<T>(name, prefabs.transform);
            Engine.RegisterPrefab(PathManager.FindPrefabPath(name), prefab.gameObject);
            return prefab;
        }

        /// <summary>
        /// Adds a T on a new object at the given path below the parent ("Name Layout/Name Text"),
        /// as the screen's prefab holds it; a text gets its TextMeshPro first.
        /// </summary>
        protected static T AddChild<T>(Component parent, string path) where T : Component
        {
            Transform current = parent.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(current);
                }
                current = next;
            }

            if (typeof(T) == typeof(UILocalizedText))
            {
                current.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
                UILocalizedText text = current.gameObject.AddComponent<UILocalizedText>();
                text.AutoGetComponents();
                return text as T;
            }
            return current.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// A right click on a screen element, as the event system sends it.
        /// </summary>
        protected static void RightClick(Component target)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.button = PointerEventData.InputButton.Right;
            ExecuteEvents.Execute(target.gameObject, eventData, ExecuteEvents.pointerClickHandler);
        }

        private static void BuildUIManager()
        {
            List<CanvasOrderNames> canvases = new List<CanvasOrderNames>((CanvasOrderNames[])System.Enum.GetValues(typeof(CanvasOrderNames)));
            canvases.Remove(CanvasOrderNames.None);
            UIManager uiManager = GameScene.BuildUI(canvases.ToArray(), details: true);
            NoticeCanvasOrder notice = (NoticeCanvasOrder)uiManager.GetCanvas(CanvasOrderNames.Notice);
            notice.EventMessageRect = GameScene.Child(notice.gameObject, "#EventMessage").AddComponent<RectTransform>();
            UIScreens.BuildHUD(uiManager);
        }
    }
}
