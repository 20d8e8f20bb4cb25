/*
 * Loads assets from Unity's Resources folder and spawns game and UI objects from them.
 * LoadResource caches each successfully loaded asset by path in one shared dictionary, and most
 * spawn helpers turn a prefab name into a path through PathManager, load it that way, then create
 * the instance through LeanPool by default. Sprites come from atlases chosen by name pattern. UI
 * helpers mostly pick a canvas from UIManager, parent the instance there, reset its placement and
 * call the component's Setup. Drop helpers first move the spawn point onto ground found by a short
 * downward raycast, and pooled instances go back through Despawn.
 */
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Projectiles;
using ObmeRix.UserInterface;
using UnityEngine;

using Debug = BeldeRen.Log;
using ObmeRix.Setting;
using BeldeRen;
using ObmeRix.Data.Game;
using ObmeRix.Passive;
using UnityEngine.Video;
using UnityEngine.U2D;
using System.Collections.Generic;
using TMPro;
using Rewired;

namespace ObmeRix.Resource
{
    /// <summary>
    /// Every member is static, and the only state the methods share is resourcesCache.
    /// </summary>
    public class ResourcesManager
    {
        /// <summary>
        /// Maps a Resources path to the asset first loaded from it. Only LoadResource adds entries,
        /// and only on success. Nothing here removes an entry, so a loaded asset stays referenced
        /// for the rest of the session. A failed load leaves no entry and is tried again on the
        /// next call.
        /// </summary>
        static Dictionary<string, object> resourcesCache = new Dictionary<string, object>();

        /// <summary>
        /// Starts a background load through Resources.LoadAsync and returns at once without
        /// waiting. Empty paths and paths already in resourcesCache are skipped. Nothing is stored
        /// in resourcesCache here, so a later LoadResource call for the same path still goes
        /// through Resources.Load, and that call is what caches the asset.
        /// </summary>
        public static void LoadResourceAsync<T>(string path) where T : Object
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (resourcesCache.ContainsKey(path))
            {
                return;
            }

            Resources.LoadAsync<T>(path);

            Debug.Info(LogTags.Resource, "리소스를 비동기로 불어옵니다. {0}", path);
        }

        /// <summary>
        /// Synchronous cached load. An empty path gives default(T), which is null. A cached path
        /// returns the stored object cast to T. Otherwise Resources.Load is tried, and a non-null
        /// result is cached before it is returned. The cache is keyed by path alone, so a path must
        /// always be requested with a type the first cached object can be cast to, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public static T LoadResource<T>(string path) where T : Object
        {
            if (string.IsNullOrEmpty(path))
            {
                return default(T);
            }

            if (resourcesCache.ContainsKey(path))
            {
                return (T)resourcesCache[path];
            }

            T asset = Resources.Load<T>(path);
            // Resources.Load returns null when nothing of type T is at the path. Only real assets
            // are cached, so a bad path is loaded and warned about again on every call.
            if (asset != null)
            {
                Debug.Info(LogTags.Resource, "리소스를 불러옵니다. {0}", path);
                resourcesCache[path] = asset;
                return asset;
            }

            Debug.Warning(LogTags.Resource, "리소스를 읽어올 수 없습니다. 주소가 제대로 설정되지 않았습니다. {0}", path);

            return default(T);
        }

        #region 이미지

        /// <summary>
        /// Picks the atlas for a sprite from substrings of its name, checked in order: item image
        /// prefixes first, then skill icons, then any name containing portrait; every other name
        /// falls back to the general atlas. For example, ui_skill_icon_dash goes to the skill
        /// atlas, npc_portrait_02 to the NPC atlas and ui_button_ok to the general one. A name that
        /// matches two rules takes the earlier one. Atlases load through LoadResource, so each one
        /// is cached after first use.
        /// </summary>
        static SpriteAtlas LoadSpriteAtlas(string spriteName)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }

            if (spriteName.Contains("ui_item_inven_image_") ||
                spriteName.Contains("ui_item_runewords_") ||
                spriteName.Contains("ui_item_book_image_"))
            {
                return LoadResource<SpriteAtlas>(PathManager.FindAtlasPath("atlas_resources_item"));
            }

            if (spriteName.Contains("ui_skill_icon_"))
            {
                return LoadResource<SpriteAtlas>(PathManager.FindAtlasPath("atlas_resources_skill"));
            }

            if (spriteName.Contains("portrait"))
            {
                return LoadResource<SpriteAtlas>(PathManager.FindAtlasPath("atlas_resources_npc"));
            }

            return LoadResource<SpriteAtlas>(PathManager.FindAtlasPath("atlas_resources"));
        }

        /// <summary>
        /// 이미지 시퀀스 스프라이트 배열을 반환합니다. (Attack_0.png, Attack_1.png, Attack_2.png) 
        /// </summary>
        public static Sprite[] LoadSpriteInTexture(string textureName)
        {
            // The atlas is chosen from the base name, so every frame of a sequence must be in the
            // atlas that this base name selects.
            SpriteAtlas atlas = LoadSpriteAtlas(textureName);
            if (atlas != null)
            {
                var list = new List<Sprite>();
                // Frames are looked up as name_0, name_1 and so on up to name_19. The loop stops
                // at the first missing index, so at most 20 frames come back and a gap cuts the
                // sequence short. Example: Attack with Attack_0 to Attack_2 present and Attack_3
                // missing yields three sprites. If Attack_0 is missing, the result is an empty
                // array, not null.
                for (int i = 0; i < 20; i++)
                {
                    string spriteName = string.Format("{0}_{1}", textureName, i);
                    Sprite sprite = atlas.GetSprite(spriteName);
                    if (sprite == null)
                    {
                        break;
                    }

                    Debug.Info(LogTags.Resource, "스프라이트(" + spriteName + ")를 찾았습니다.");

                    list.Add(sprite);
                }

                return list.ToArray();
            }
            // Null, rather than an empty array, means no atlas could be loaded, which includes an
            // empty name.
            return null;
        }

        /// <summary>
        /// Returns the named sprite from the atlas that LoadSpriteAtlas picks for it. A warning is
        /// logged only when the atlas loaded but does not contain the sprite. An empty name or a
        /// missing atlas returns null without this warning.
        /// </summary>
        public static Sprite LoadSprite(string spriteName)
        {
            SpriteAtlas atlas = LoadSpriteAtlas(spriteName);
            if (atlas != null)
            {
                Sprite sprite = atlas.GetSprite(spriteName);
                if (sprite != null)
                {
                    return sprite;
                }

                Debug.Warning(LogTags.Resource, "스프라이트(" + spriteName + ")를 찾을 수 없습니다.");
            }
            return null;
        }

        /// <summary>
        /// Picks the TextMeshPro sprite asset used for input prompts. Keyboard and mouse share one
        /// asset and joystick has its own. The interpolated keys resolve to font_sprite_keyboard
        /// and font_sprite_joystick before PathManager maps them to paths. Any other controller
        /// type returns null.
        /// </summary>
        public static TMP_SpriteAsset LoadSpriteAsset(ControllerType controllerType)
        {
            if (controllerType == ControllerType.Keyboard || controllerType == ControllerType.Mouse)
            {
                return LoadResource<TMP_SpriteAsset>(PathManager.FindAssetPath($"font_{"sprite_keyboard"}"));
            }
            if (controllerType == ControllerType.Joystick)
            {
                return LoadResource<TMP_SpriteAsset>(PathManager.FindAssetPath($"font_{"sprite_joystick"}"));
            }

            return null;
        }

        /// <summary>
        /// An empty name and a name PathManager cannot resolve both return null before LoadResource
        /// is reached, so neither produces LoadResource's warning.
        /// </summary>
        public static VideoClip LoadVideo(string videoName)
        {
            if (!string.IsNullOrEmpty(videoName))
            {
                string path = PathManager.FindVideoPath($"{videoName}");
                if (!string.IsNullOrEmpty(path))
                {
                    return LoadResource<VideoClip>(path);
                }
            }
            return null;
        }

    #endregion

        #region 프리팹

        /// <summary>
        /// Spawns the named prefab under parent and returns component T from the root object only.
        /// It returns default(T) when the prefab cannot be loaded or the root lacks T; in the
        /// second case the instance has still been spawned.
        /// </summary>
        public static T SpawnPrefab<T>(string prefabName, Transform parent)
        {
            GameObject spawn = SpawnPrefab(prefabName, parent);
            if (spawn != null)
            {
                return spawn.GetComponent<T>();
            }

            return default(T);
        }

        /// <summary>
        /// Same as the parent overload, but places the instance at a world position with no parent.
        /// </summary>
        public static T SpawnPrefab<T>(string prefabName, Vector3 position)
        {
            GameObject spawn = SpawnPrefab(prefabName, position);
            if (spawn != null)
            {
                return spawn.GetComponent<T>();
            }

            return default(T);
        }

        /// <summary>
        /// Resolves prefabName through PathManager, loads it through the cache and spawns it from
        /// the pool with no parent, at the prefab's own stored position and rotation. Returns null
        /// when the path yields no GameObject.
        /// </summary>
        public static GameObject SpawnPrefab(string prefabName)
        {
            string path = PathManager.FindPrefabPath(prefabName);

            GameObject resource = LoadResource<GameObject>(path);
            if (resource != null)
            {
                return Instantiate(resource, null, true);
            }

            return null;
        }

        /// <summary>
        /// Like the parameterless overload but parents the pooled instance to parent. Position and
        /// rotation still come from the prefab's transform, which is why many helpers below reset
        /// the local transform after spawning.
        /// </summary>
        public static GameObject SpawnPrefab(string prefabName, Transform parent)
        {
            string path = PathManager.FindPrefabPath(prefabName);

            GameObject resource = LoadResource<GameObject>(path);
            if (resource != null)
            {
                return Instantiate(resource, parent, true);
            }

            return null;
        }

        /// <summary>
        /// Spawns at the given world position with the prefab's rotation and no parent.
        /// </summary>
        public static GameObject SpawnPrefab(string prefabName, Vector3 position)
        {
            string path = PathManager.FindPrefabPath(prefabName);

            GameObject resource = LoadResource<GameObject>(path);
            if (resource != null)
            {
                return Instantiate(resource, position, true);
            }

            return null;
        }

        /// <summary>
        /// Creates a copy of prefab at the prefab's own transform position and rotation. With
        /// usePool true, the default, the copy comes from LeanPool, which can hand back an instance
        /// that was despawned earlier; such copies go back through Despawn. With usePool false a
        /// plain Object.Instantiate is used. A null prefab returns null.
        /// </summary>
        public static GameObject Instantiate(GameObject prefab, Transform parent = null, bool usePool = true)
        {
            if (prefab != null)
            {
                if (usePool)
                {
                    return LeanPool.Spawn(prefab, prefab.transform.position, prefab.transform.rotation, parent, true);
                }
                else
                {
                    return Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, parent);
                }
            }
            return null;
        }

        /// <summary>
        /// Position variant: the copy is placed at position in world space, takes the prefab's
        /// rotation and has no parent.
        /// </summary>
        public static GameObject Instantiate(GameObject prefab, Vector3 position, bool usePool = true)
        {
            if (prefab != null)
            {
                if (usePool)
                {
                    return LeanPool.Spawn(prefab, position, prefab.transform.rotation, null, true);
                }
                else
                {
                    return Object.Instantiate(prefab, position, prefab.transform.rotation, null);
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps the parent overload and returns component T from the clone's root. The error is
        /// logged only when no clone was made, meaning a null prefab. A clone without T returns
        /// null with no log.
        /// </summary>
        public static T Instantiate<T>(GameObject prefab, Transform parent = null, bool usePool = true)
        {
            GameObject clon = Instantiate(prefab, parent, usePool);
            if (clon != null)
            {
                return clon.GetComponent<T>();
            }

            Debug.Error("리소스를 생성할 수 없습니다.");
            return default(T);
        }

        /// <summary>
        /// Position counterpart of the generic overload above, with the same logging rule.
        /// </summary>
        public static T Instantiate<T>(GameObject prefab, Vector3 position, bool usePool = true)
        {
            GameObject clon = Instantiate(prefab, position, usePool);
            if (clon != null)
            {
                return clon.GetComponent<T>();
            }

            Debug.Error("리소스를 생성할 수 없습니다.");
            return default(T);
        }

        /// <summary>
        /// Returns a pooled object to LeanPool. An object that is inactive, either itself or
        /// through an inactive parent, is left untouched. While XScene.IsChangeScene is true
        /// nothing is despawned and only an info message is logged. clone must not be null, because
        /// its properties are read first.
        /// </summary>
        public static void Despawn(GameObject clone)
        {
            if (clone.activeInHierarchy == false ||
                clone.activeSelf == false)
            {
                return;
            }

            if (XScene.IsChangeScene == false)
            {
                LeanPool.Despawn(clone);
                return;
            }

            Debug.Info(LogTags.Resource, "씬을 전환중에는 LeadPool로 생성한 오브젝트를 디스폰할 수 없습니다. {0}", clone.GetHierarchyName());
        }

        /// <summary>
        /// Delayed variant. The inactive and scene-change checks run at call time, not when the
        /// delay ends. A call refused during a scene change is logged at error level instead of
        /// info.
        /// </summary>
        public static void Despawn(GameObject clone, float delay)
        {
            if (clone.activeInHierarchy == false ||
                clone.activeSelf == false)
            {
                return;
            }

            if (XScene.IsChangeScene == false)
            {
                LeanPool.Despawn(clone, delay);
                return;
            }

            Debug.Error("씬을 전환중에는 LeadPool로 생성한 오브젝트를 디스폰할 수 없습니다. {0}", clone.GetHierarchyName());
        }

        /// <summary>
        /// UIDetails 계열의 오브젝트를 스폰합니다.
        /// </summary>
        public static UIDetails SpawnDetails(UIDetailsNames popupName, Transform parent = null)
        {
            // No UI is created while a scene change is in progress; callers get null and must
            // handle it.
            if (XScene.IsChangeScene)
            {
                Debug.Warning("씬 이동중에는 UI를 생성하지 않습니다.");
                return null;
            }

            // Without an explicit parent, the Details canvas is used when UIManager exists. If
            // UIManager is absent, parent stays null and the panel is spawned with no parent.
            if (parent == null && UIManager.Instance != null)
            {
                parent = UIManager.Instance.GetCanvas(CanvasOrderNames.Details).transform;
            }

            // The prefab key is built from the enum value: a value named Skill would load
            // UISkillDetails.
            GameObject spawned = SpawnPrefab("UI" + popupName.ToString() + "Details", parent);
            if (spawned == null)
            {
                return null;
            }

            // Spawning put the panel at the prefab's stored world position. Resetting local
            // position and scale centres it on the parent at unit size.
            spawned.transform.localPosition = Vector3.zero;
            spawned.transform.localScale = Vector3.one;

            return spawned.GetComponent<UIDetails>();
        }

        /// <summary>
        /// Ingame에서 사용하는 UIDetails 계열의 오브젝트를 스폰합니다.
        /// </summary>
        public static UIDetails SpawnIngameDetails(UIDetailsNames popupName, Transform toFollow)
        {
            // Creates a details panel on the in-game world-space canvas that follows toFollow. It
            // is refused during a scene change, like SpawnDetails.
            if (XScene.IsChangeScene)
            {
                Debug.Warning("씬 이동중에는 UI를 생성하지 않습니다.");
                return null;
            }

            // Unlike SpawnDetails there is no parent argument; the in-game world-space canvas is
            // always used.
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.IngameWorldSpace);

            GameObject spawned = SpawnPrefab("UI" + popupName.ToString() + "Details", canvasOrder.transform);
            if (spawned == null)
            {
                Debug.Warning("인게임에서 사용하는 상세 정보창을 생성할 수 없습니다. {0}", popupName);
                return null;
            }

            // The follow component is optional on the prefab. When present, it is flagged for a
            // world-space canvas and then bound to toFollow. Without it the panel stays where it
            // spawned.
            var uiFollowObject = spawned.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(toFollow);
            }

            return spawned.GetComponent<UIDetails>();
        }

        /// <summary>
        /// Shows a short text that follows a transform on the in-game world-space canvas, using the
        /// Content movement. Returns null, checking in this order, when the HideUserInterface play
        /// setting is on, the content is empty, UIManager or its canvas is missing, or the prefab
        /// fails to load.
        /// </summary>
        public static UIFloatyText SpawnFloatyText(string content, Transform follow)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            GameObject spawned = SpawnPrefab("UIFloatyText", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            var uiFollowObject = spawned.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(follow);
            }

            // Can return null when the prefab lacks UIFloatyText, even though the object was
            // spawned.
            var uiFloatyText = spawned.GetComponent<UIFloatyText>();
            if (uiFloatyText != null)
            {
                uiFloatyText.Setup(content, UIFloatyMoveNames.Content);
            }

            return uiFloatyText;
        }

        /// <summary>
        /// Same flow as the overload above, but the caller chooses the movement instead of Content.
        /// </summary>
        public static UIFloatyText SpawnFloatyText(string content, UIFloatyMoveNames moveName, Transform follow)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            GameObject spawned = SpawnPrefab("UIFloatyText", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            var uiFollowObject = spawned.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(follow);
            }

            var uiFloatyText = spawned.GetComponent<UIFloatyText>();
            if (uiFloatyText != null)
            {
                uiFloatyText.Setup(content, moveName);
            }

            return uiFloatyText;
        }

        /// <summary>
        /// World-space text bound to follow. No content is set here, so the caller fills in the
        /// returned UIFollowText.
        /// </summary>
        public static UIFollowText SpawnFollowText(Transform follow)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            GameObject spawned = SpawnPrefab("UIFollowText", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            var uiFollowObject = spawned.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(follow);
            }

            return spawned.GetComponent<UIFollowText>();
        }

        /// <summary>
        /// Same pattern as SpawnFollowText for the countdown prefab. The countdown itself is
        /// configured by the caller.
        /// </summary>
        public static UICountdownText SpawnCountdownText(Transform follow)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            GameObject spawned = SpawnPrefab("UICountdownText", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            var uiFollowObject = spawned.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(follow);
            }

            return spawned.GetComponent<UICountdownText>();
        }

        /// <summary>
        /// Flags the follower for world space but binds no target, so the returned speech text is
        /// not attached to any transform yet.
        /// </summary>
        public static UISpeechText SpawnSpeechText()
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }
            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }
            GameObject spawned = SpawnPrefab("UISpeechText", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            var uiFollowObject = spawned.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
            }

            return spawned.GetComponent<UISpeechText>();
        }

        /// <summary>
        /// Uses the generic SpawnPrefab, so a null result covers both a missing prefab and a prefab
        /// without UIPrice.
        /// </summary>
        public static UIPrice SpawnPrice(Transform follow)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            UIPrice uiPrice = SpawnPrefab<UIPrice>("UIPrice", canvasOrder.transform);
            if (uiPrice == null)
            {
                return null;
            }

            var uiFollowObject = uiPrice.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(follow);
            }

            return uiPrice;
        }

        /// <summary>
        /// Screen-space floaty text on the Notice canvas instead of one that follows a world
        /// object. The follower, if any, is flagged as not world space and gets no target.
        /// </summary>
        public static UIFloatyText SpawnUIFloatyText(string content, UIFloatyMoveNames moveName)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.Notice);
            if (canvasOrder == null)
            {
                return null;
            }

            GameObject spawned = SpawnPrefab("UIFloatyText", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            var uiFollowObject = spawned.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = false;
            }

            var uiFloatyText = spawned.GetComponent<UIFloatyText>();
            if (uiFloatyText != null)
            {
                uiFloatyText.Setup(content, moveName);
            }

            // The text is then placed at a fixed anchored position of (960, 540) inside the Notice
            // canvas.
            uiFloatyText.rectTransform.anchoredPosition3D = new Vector3(960f, 540f);

            return uiFloatyText;
        }

        /// <summary>
        /// Bare interaction prompt that follows a transform. Shortcut, offset and text are left for
        /// the caller to set.
        /// </summary>
        public static UIInteraction SpawnInteraction(Transform follow)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            UIInteraction uiInteraction = SpawnPrefab<UIInteraction>("UIInteraction", canvasOrder.transform);
            if (uiInteraction == null)
            {
                return null;
            }

            var uiFollowObject = uiInteraction.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(follow);
            }

            return uiInteraction;
        }

        /// <summary>
        /// Builds a full interaction prompt from an InteractionObject: the Interact shortcut, the
        /// object's world offset and interaction string, and a follow target at its
        /// UIInteractionPoint. interactionObject must not be null, because its members are read
        /// directly.
        /// </summary>
        public static UIInteraction SpawnInteraction(InteractionObject interactionObject)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            UIInteraction uiInteraction = SpawnPrefab<UIInteraction>("UIInteraction", canvasOrder.transform);
            if (uiInteraction == null)
            {
                return null;
            }

            uiInteraction.SetShortcutAction(ActionNames.Interact);
            uiInteraction.SetWorldOffset(interactionObject.UIWorldOffset);
            uiInteraction.SetText(interactionObject.GetInteractionString());

            var uiFollowObject = uiInteraction.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(interactionObject.UIInteractionPoint);
            }

            return uiInteraction;
        }

        /// <summary>
        /// Order variant of the prompt. It uses the OrderInteract shortcut, the order interaction
        /// string and the separate UIOrderInteractionPoint, and shares the same world offset.
        /// </summary>
        public static UIInteraction SpawnOrderInteraction(InteractionObject interactionObject)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            UIInteraction uiInteraction = SpawnPrefab<UIInteraction>("UIInteraction", canvasOrder.transform);
            if (uiInteraction == null)
            {
                return null;
            }

            uiInteraction.SetShortcutAction(ActionNames.OrderInteract);
            uiInteraction.SetWorldOffset(interactionObject.UIWorldOffset);
            uiInteraction.SetText(interactionObject.GetOrderInteractionString());

            var uiFollowObject = uiInteraction.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(interactionObject.UIOrderInteractionPoint);
            }

            return uiInteraction;
        }

        /// <summary>
        /// Spawns the popup form of the prompt and returns it through its UIInteraction type. Setup
        /// receives the whole object before the offset and shortcuts are applied. With
        /// UseOrderInteractionUI on, the popup shows both Interact and OrderInteract; otherwise the
        /// second slot is ActionNames.None.
        /// </summary>
        public static UIInteraction SpawnInteractionPopup(InteractionObject interactionObject)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }

            UIInteractionPopup uiInteraction = SpawnPrefab<UIInteractionPopup>("UIInteractionPopup", canvasOrder.transform);
            if (uiInteraction == null)
            {
                return null;
            }

            uiInteraction.Setup(interactionObject);
            uiInteraction.SetWorldOffset(interactionObject.UIWorldOffset);
            if (interactionObject.UseOrderInteractionUI)
            {
                uiInteraction.SetShortcutAction(ActionNames.Interact, ActionNames.OrderInteract);
            }
            else
            {
                uiInteraction.SetShortcutAction(ActionNames.Interact, ActionNames.None);
            }

            var uiFollowObject = uiInteraction.GetComponent<UIFollowObject>();
            if (uiFollowObject != null)
            {
                uiFollowObject.IsWorldSpaceCanvas = true;
                uiFollowObject.Setup(interactionObject.UIInteractionPoint);
            }

            return uiInteraction;
        }

        /// <summary>
        /// Monster gauge on the world-space canvas. Unlike the text helpers it is not bound to a
        /// follow target here, so the caller places or binds it.
        /// </summary>
        public static UIGauge SpawnMonsterGauge()
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }
            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }
            GameObject spawned = SpawnPrefab("UIMonsterGauge", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }
            return spawned.GetComponent<UIGauge>();
        }

        /// <summary>
        /// Elite variant of the gauge, with the same null rules.
        /// </summary>
        public static UIEliteGauge SpawnEliteGauge()
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }
            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }
            GameObject spawned = SpawnPrefab("UIEliteGauge", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }
            return spawned.GetComponent<UIEliteGauge>();
        }

        /// <summary>
        /// Ally variant of the gauge, with the same null rules.
        /// </summary>
        public static UIAllyGauge SpawnAllyGauge()
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }
            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }
            GameObject spawned = SpawnPrefab("UIAllyGauge", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }
            return spawned.GetComponent<UIAllyGauge>();
        }

        /// <summary>
        /// Cooldown gauge. Its local scale is reset to one after spawning, while its position is
        /// left as spawned.
        /// </summary>
        public static UICooldownGauge SpawnCooldownGauge()
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }
            CanvasOrder canvasOrder = UIManager.Instance?.GetCanvas(CanvasOrderNames.IngameWorldSpace);
            if (canvasOrder == null)
            {
                return null;
            }
            GameObject spawned = SpawnPrefab("UICooldownGauge", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            spawned.transform.localScale = Vector3.one;

            return spawned.GetComponent<UICooldownGauge>();
        }

        #endregion

        #region 게임 오브젝트

        /// <summary>
        /// Spawns a reward box under parent, resets its local transform through
        /// ResetLocalTransform, then sets its reward type.
        /// </summary>
        public static RewardBox SpawnRewardBox(RewardTypes rewardType, Transform parent)
        {
            RewardBox rewardBox = SpawnPrefab<RewardBox>("RewardBox", parent);
            if (rewardBox != null)
            {
                rewardBox.ResetLocalTransform();
                rewardBox.SetRewardType(rewardType);
            }
            return rewardBox;
        }

        /// <summary>
        /// World-position variant. There is no transform reset, since the position is given
        /// directly.
        /// </summary>
        public static RewardBox SpawnRewardBox(RewardTypes rewardType, Vector3 spawnPosition)
        {
            RewardBox rewardBox = SpawnPrefab<RewardBox>("RewardBox", spawnPosition);
            if (rewardBox != null)
            {
                rewardBox.SetRewardType(rewardType);
            }
            return rewardBox;
        }

        /// <summary>
        /// Plain spawn at a world position with no setup; null when the prefab or its TrialsBox
        /// component is missing.
        /// </summary>
        public static TrialsBox SpawnTrialsBox(Vector3 spawnPosition)
        {
            return SpawnPrefab<TrialsBox>("TrialsBox", spawnPosition);
        }

        /// <summary>
        /// Spawns the boss core at a world position and passes the boss name, level and
        /// targetGoldChance to its Setup unchanged.
        /// </summary>
        public static BossCore SpawnBossCore(CharacterNames bossName, int level, float targetGoldChance, Vector3 spawnPosition)
        {
            BossCore bossCore = SpawnPrefab<BossCore>("BossCore", spawnPosition);
            if (bossCore != null)
            {
                bossCore.Setup(bossName, level, targetGoldChance);
            }
            return bossCore;
        }

        /// <summary>
        /// The CharacterNames value's own name is the prefab key passed to PathManager.
        /// </summary>
        public static TSCharacter SpawnPlayerCharacter(CharacterNames characterName, Transform parent)
        {
            GameObject spawned = SpawnPrefab(characterName.ToString(), parent);
            if (spawned != null)
            {
                return spawned.GetComponent<TSCharacter>();
            }
            return null;
        }

        /// <summary>
        /// Monster spawn at a world position. A failure returns null without logging.
        /// </summary>
        public static TSCharacter SpawnMonsterCharacter(CharacterNames characterName, Vector3 spawnPosition)
        {
            GameObject spawned = SpawnPrefab(characterName.ToString(), spawnPosition);
            if (spawned != null)
            {
                return spawned.GetComponent<TSCharacter>();
            }
            return null;
        }

        /// <summary>
        /// Parented monster spawn. Unlike the position overload, a failure is logged as an error
        /// with the character name.
        /// </summary>
        public static TSCharacter SpawnMonsterCharacter(CharacterNames characterName, Transform parent)
        {
            GameObject spawned = SpawnPrefab(characterName.ToString(), parent);
            if (spawned != null)
            {
                return spawned.GetComponent<TSCharacter>();
            }

            Debug.Error("몬스터 캐릭터를 생성할 수 없습니다. {0}", characterName.ToLogString());
            return null;
        }

        /// <summary>
        /// Returns true only when the item is not None,
        /// its data is valid, and it is not blocked.
        /// </summary>
        public static bool CanDropItem(ItemNames itemName)
        {
            if (itemName == ItemNames.None)
            {
                return false;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(itemData) == false)
            {
                return false;
            }

            if (itemData.IsBlock)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rune counterpart of CanDropItem, with the same three checks in the same order: None,
        /// invalid data, then IsBlock.
        /// </summary>
        public static bool CanDropItem(RuneNames runeName)
        {
            if (runeName == RuneNames.None)
            {
                return false;
            }

            RuneData runeData = JsonDataManager.FindRuneDataClone(runeName);
            if (DataValidator.IsValid(runeData) == false)
            {
                return false;
            }

            if (runeData.IsBlock)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves a drop onto ground below spawnPosition before spawning. A 2D ray is cast straight
        /// down up to 2 units against the obstacle mask. On a hit the drop is placed 1 unit above
        /// the hit point, otherwise at the original position. Example: from (4, 6, 0) with ground
        /// at y = 4.5 the drop spawns at (4, 5.5, 0); with no ground within 2 units it spawns at
        /// (4, 6, 0).
        /// </summary>
        static T SpawnDropObject<T>(string prefabName, Vector3 spawnPosition)
        {
            RaycastHit2D hit = Physics2D.Raycast(spawnPosition, Vector3.down, 2f, TSLayers.Mask.Obstacles);
            if (hit)
            {
                // The two-argument Vector3 constructor sets z to 0, so a drop moved onto ground
                // loses the input z, while one that stays put keeps it.
                spawnPosition = new Vector3(hit.point.x, hit.point.y + 1f);
                return SpawnPrefab<T>(prefabName, spawnPosition);
            }
            else
            {
                return SpawnPrefab<T>(prefabName, spawnPosition);
            }
        }

        /// <summary>
        /// Splits amount into divide pickups at one point. Each gets amount / divide by integer
        /// division, and the first also takes the remainder, so the pieces always add up to amount.
        /// Example: amount 10 and divide 3 give 3 each with remainder 1, so pieces of 4, 3 and 3.
        /// divide must be at least 1. When amount is smaller than divide, every piece after the
        /// first carries 0.
        /// </summary>
        public static void SpawnDropCurrency(CurrencyNames currencyName, int amount, int divide, Vector3 spawnPosition)
        {
            int divideValue = Mathf.FloorToInt(amount / divide);
            int divideMod = amount - (divideValue * divide);

            // Each piece goes through SpawnDropObject, so every one repeats the ground raycast
            // from the same starting point.
            for (int n = 0; n < divide; n++)
            {
                if (n == 0)
                {
                    DropCurrency dropGold = SpawnDropObject<DropCurrency>("DropCurrency", spawnPosition);
                    if (dropGold != null)
                    {
                        dropGold.Setup(currencyName, divideValue + divideMod);
                    }
                    continue;
                }

                DropCurrency dropCurrency = SpawnDropObject<DropCurrency>("DropCurrency", spawnPosition);
                if (dropCurrency != null)
                {
                    dropCurrency.Setup(currencyName, divideValue);
                }
            }
        }

        /// <summary>
        /// Drops the given equipment at the player's position, moved onto ground. No player returns
        /// null with a warning. A failed spawn returns null with no log.
        /// </summary>
        public static DropEquipment SpawnDropEquipment(VItem dropitemInfo)
        {
            PlayerCharacter player = CharacterManager.Instance.Player;
            if (player == null)
            {
                Debug.Warning("플레이어를 찾을 수 없습니다.");
                return null;
            }

            DropEquipment dropItem = SpawnDropObject<DropEquipment>("DropEquipment", player.position);
            if (dropItem != null)
            {
                VItem dropItemInfo = dropitemInfo;

                dropItem.Setup(dropItemInfo);

                Debug.Info(LogTags.DropObject, "장비를 드랍합니다. EquipmnetName: {0}", dropItemInfo.Name.ToString());
            }
            return dropItem;
        }

        /// <summary>
        /// Same as the overload above at an explicit position, with no player needed.
        /// </summary>
        public static DropEquipment SpawnDropEquipment(VItem dropitemInfo, Vector3 spawnPosition)
        {
            DropEquipment dropItem = SpawnDropObject<DropEquipment>("DropEquipment", spawnPosition);
            if (dropItem != null)
            {
                VItem dropItemInfo = dropitemInfo;

                dropItem.Setup(dropItemInfo);

                Debug.Info(LogTags.DropObject, "장비를 드랍합니다. EquipmnetName: {0}", dropItemInfo.Name.ToString());
            }
            return dropItem;
        }

        /// <summary>
        /// The VItem is created from itemName only after the drop object exists, so nothing is
        /// generated when the spawn fails.
        /// </summary>
        public static DropQuest SpawnDropQuestItem(ItemNames itemName, Vector3 spawnPosition)
        {
            DropQuest dropItem = SpawnDropObject<DropQuest>("DropQuestItem", spawnPosition);
            if (dropItem != null)
            {
                VItem dropItemInfo = VItemGenerator.CreateItem(itemName);

                dropItem.Setup(dropItemInfo);

                Debug.Info(LogTags.DropObject, "퀘스트 아이템을 드롭합니다. DropQuestItem: {0}", dropItemInfo.Name.ToString());
            }
            return dropItem;
        }

        /// <summary>
        /// Drops an existing quest VItem at the player's position. No player returns null with a
        /// warning.
        /// </summary>
        public static DropQuest SpawnDropQuestItem(VItem dropItemInfo)
        {
            PlayerCharacter player = CharacterManager.Instance.Player;
            if (player == null)
            {
                Debug.Warning("플레이어를 찾을 수 없습니다.");
                return null;
            }

            DropQuest dropItem = SpawnDropObject<DropQuest>("DropQuestItem", player.position);
            if (dropItem != null)
            {
                VItem itemInfo = dropItemInfo;

                dropItem.Setup(itemInfo);

                Debug.Info(LogTags.DropObject, "퀘스트({0})이 드랍되었습니다.", itemInfo.Name.ToLogString());
            }
            return dropItem;
        }

        /// <summary>
        /// Drops a relic at an explicit position and logs its name.
        /// </summary>
        public static DropRelic SpawnDropRelic(RelicNames relicName, Vector3 spawnPosition)
        {
            DropRelic dropItem = SpawnDropObject<DropRelic>("DropRelic", spawnPosition);
            if (dropItem != null)
            {
                dropItem.Setup(relicName);

                Debug.Info(LogTags.DropObject, "유물({0})이 드랍되었습니다.", relicName.ToLogString());
            }
            return dropItem;
        }

        /// <summary>
        /// Uses the player's current position as the drop point, read straight from
        /// CharacterManager.Instance.Player, so a player must exist when this is called.
        /// </summary>
        public static DropRelic SpawnDropRelic(RelicNames relicName)
        {
            Vector3 spawnPosition = CharacterManager.Instance.Player.position;

            DropRelic dropItem = SpawnDropObject<DropRelic>("DropRelic", spawnPosition);
            if (dropItem != null)
            {
                dropItem.Setup(relicName);

                Debug.Info(LogTags.DropObject, "유물({0})이 드랍되었습니다.", relicName.ToLogString());
            }
            return dropItem;
        }

        /// <summary>
        /// A player must exist even though the position is given; otherwise null is returned with a
        /// warning. A positive forcePower is passed as both arguments of the mover's
        /// RefreshForcePower. The default 0, or any negative value, leaves the mover untouched.
        /// </summary>
        public static DropRune SpawnDropRune(RuneNames runeName, Vector3 spawnPosition, float forcePower = 0)
        {
            if (CharacterManager.Instance.Player == null)
            {
                Debug.Warning("플레이어를 찾을 수 없습니다.");
                return null;
            }

            DropRune dropItem = SpawnDropObject<DropRune>("DropRune", spawnPosition);
            if (dropItem != null)
            {
                dropItem.Setup(runeName);

                if (forcePower > 0f)
                {
                    dropItem.Mover.RefreshForcePower(forcePower, forcePower);
                }

                Debug.Info(LogTags.DropObject, "룬이 드랍되었습니다. " + runeName.ToLogString());
            }
            return dropItem;
        }

        /// <summary>
        /// Recipe counterpart of SpawnDropRune, with the same player check and forcePower handling.
        /// </summary>
        public static DropRecipe SpawnDropRecipe(RecipeNames recipeName, Vector3 spawnPosition, float forcePower = 0)
        {
            if (CharacterManager.Instance.Player == null)
            {
                Debug.Warning("플레이어를 찾을 수 없습니다.");
                return null;
            }

            DropRecipe dropItem = SpawnDropObject<DropRecipe>("DropRecipe", spawnPosition);
            if (dropItem != null)
            {
                dropItem.Setup(recipeName);

                if (forcePower > 0f)
                {
                    dropItem.Mover.RefreshForcePower(forcePower, forcePower);
                }

                Debug.Info(LogTags.DropObject, "레시피가 드랍되었습니다.RecipeName: {0}", recipeName.ToString());
            }
            return dropItem;
        }

        /// <summary>
        /// Creates the consumable's VItem from itemName only after a successful spawn, as
        /// SpawnDropQuestItem does.
        /// </summary>
        public static DropConsumable SpawnDropConsumable(ItemNames itemName, Vector3 spawnPosition)
        {
            DropConsumable dropItem = SpawnDropObject<DropConsumable>("DropConsumable", spawnPosition);
            if (dropItem != null)
            {
                VItem dropItemInfo = VItemGenerator.CreateItem(itemName);

                dropItem.Setup(dropItemInfo);

                Debug.Info(LogTags.DropObject, "소모품이 드랍되었습니다. EquipmnetName: {0}", dropItemInfo.Name.ToString());
            }
            return dropItem;
        }

        /// <summary>
        /// Drops an existing consumable VItem at the player's position. No player returns null with
        /// a warning.
        /// </summary>
        public static DropConsumable SpawnDropConsumable(VItem dropItemInfo)
        {
            PlayerCharacter player = CharacterManager.Instance.Player;
            if (player == null)
            {
                Debug.Warning("플레이어를 찾을 수 없습니다.");
                return null;
            }

            DropConsumable dropItem = SpawnDropObject<DropConsumable>("DropConsumable", player.position);
            if (dropItem != null)
            {
                VItem itemInfo = dropItemInfo;

                dropItem.Setup(itemInfo);

                Debug.Info(LogTags.DropObject, "소모품을 드랍 합니다. EquipmnetName: {0}", itemInfo.Name.ToString());
            }
            return dropItem;
        }

        /// <summary>
        /// Potion drop with no item data: Setup takes no arguments, and forcePower works as in
        /// SpawnDropRune. No player is required.
        /// </summary>
        public static DropPotion SpawnDropPotion(Vector3 spawnPosition, float forcePower = 0)
        {
            DropPotion dropItem = SpawnDropObject<DropPotion>("DropPotion", spawnPosition);
            if (dropItem != null)
            {
                dropItem.Setup();

                if (forcePower > 0f)
                {
                    dropItem.Mover.RefreshForcePower(forcePower, forcePower);
                }
            }
            return dropItem;
        }

        #endregion

        #region 공격

        /// <summary>
        /// Takes a prefab reference rather than a name, so PathManager and the cache are bypassed.
        /// The pooled copy is parented and moved to the parent's origin, and keeps the world
        /// rotation taken from the prefab.
        /// </summary>
        public static Projectile SpawnProjectile(GameObject prefab, Transform parent)
        {
            GameObject clone = Instantiate(prefab, parent);
            if (clone != null)
            {
                clone.transform.localPosition = Vector3.zero;
                return clone.GetComponent<Projectile>();
            }
            return null;
        }

        /// <summary>
        /// Spawns the projectile from the pool at a world position, with the prefab's rotation and
        /// no parent.
        /// </summary>
        public static Projectile SpawnProjectile(GameObject prefab, Vector3 spawnPosition)
        {
            GameObject clone = Instantiate(prefab, spawnPosition);
            if (clone != null)
            {
                return clone.GetComponent<Projectile>();
            }
            return null;
        }

        /// <summary>
        /// The prefab key puts the hitmark name in parentheses: a value named Slash would give
        /// AttackEntity(Slash). Scale, position and rotation are reset so the entity sits exactly
        /// on parent.
        /// </summary>
        public static AttackEntity SpawnAttackEntity(HitmarkNames hitmarkName, Transform parent)
        {
            GameObject spawned = SpawnPrefab($"AttackEntity({hitmarkName})", parent);
            if (spawned != null)
            {
                spawned.transform.localScale = Vector3.one;
                spawned.transform.localPosition = Vector3.zero;
                spawned.transform.localRotation = Quaternion.identity;

                return spawned.GetComponent<AttackEntity>();
            }
            return null;
        }

        #endregion

        #region 버프, 스킬, 패시브

        /// <summary>
        /// Same naming scheme as attack entities, BuffEntity(name), and the same reset to the
        /// parent's local origin.
        /// </summary>
        public static BuffEntity SpawnBuffEntity(BuffNames buffName, Transform parent)
        {
            GameObject spawned = SpawnPrefab($"BuffEntity({buffName})", parent);
            if (spawned != null)
            {
                spawned.transform.localScale = Vector3.one;
                spawned.transform.localPosition = Vector3.zero;
                spawned.transform.localRotation = Quaternion.identity;

                return spawned.GetComponent<BuffEntity>();
            }
            return null;
        }

        /// <summary>
        /// Generic buff entity with no name suffix, reset through ResetLocalTransform.
        /// </summary>
        public static BuffEntity SpawnBuffEntity(Transform parent)
        {
            GameObject spawned = SpawnPrefab($"BuffEntity", parent);
            if (spawned != null)
            {
                spawned.ResetLocalTransform();
                return spawned.GetComponent<BuffEntity>();
            }
            return null;
        }

        /// <summary>
        /// Passive entity spawned under parent and reset through ResetLocalTransform.
        /// </summary>
        public static PassiveEntity SpawnPassiveEntity(Transform parent)
        {
            GameObject spawned = SpawnPrefab($"PassiveEntity", parent);
            if (spawned != null)
            {
                spawned.ResetLocalTransform();
                return spawned.GetComponent<PassiveEntity>();
            }
            return null;
        }

        /// <summary>
        /// Skill entity spawned under parent and reset through ResetLocalTransform.
        /// </summary>
        public static SkillEntity SpawnSkillEntity(Transform parent)
        {
            GameObject spawned = SpawnPrefab($"SkillEntity", parent);
            if (spawned != null)
            {
                spawned.ResetLocalTransform();
                return spawned.GetComponent<SkillEntity>();
            }
            return null;
        }

        #endregion

        #region 상호작용

        /// <summary>
        /// Spawns the portal under parent, then sets its world position to spawnPosition plus
        /// offset, so offset is in world units, not relative to parent. Example: spawnPosition (10,
        /// 2, 0) and offset (0, 1, 0) place it at (10, 3, 0).
        /// </summary>
        public static Teleporter SpawnPortal(Transform parent, Vector3 spawnPosition, Vector3 offset)
        {
            GameObject spawned = SpawnPrefab("PortalObject", parent);
            if (spawned != null)
            {
                spawned.transform.position = spawnPosition + offset;
                return spawned.GetComponent<Teleporter>();
            }
            return null;
        }

        #endregion

        #region UI

        /// <summary>
        /// Starts background loads for a fixed list of five popup prefabs so Unity can read them
        /// ahead of first use. Names PathManager cannot resolve are skipped.
        /// </summary>
        public static void LoadAsyncPopups()
        {
            string[] names = new string[]
            {
                "UICharacterSkillPopup",
                "UIInventoryPopup",
                "UIStatusPopup",
                "UIWorldMapPopup",
                "UISkillPopupContents",
            };

            foreach (var name in names)
            {
                string path = PathManager.FindPrefabPath(name);
                if (string.IsNullOrEmpty(path) == false)
                {
                    LoadResourceAsync<GameObject>(path);
                }
            }
        }

        /// <summary>
        /// Spawns a popup keyed UI, then the enum name, then Popup, on the Popup canvas; a value
        /// named Inventory would map to UIInventoryPopup. The local transform is reset after
        /// spawning. The returned component is null if the prefab lacks UIPopup.
        /// </summary>
        public static UIPopup SpawnPopup(UIPopupNames popupName)
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Popup);

            GameObject spawned = SpawnPrefab("UI" + popupName.ToString() + "Popup", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            spawned.ResetLocalTransform();
            var uiPopup = spawned.GetComponent<UIPopup>();

            return uiPopup;
        }

        /// <summary>
        /// Boss gauge on the HUD canvas. Setup binds the owner character, then the gauge gets
        /// anchored position (0, -50, 0) and unit scale.
        /// </summary>
        public static HUDGauge SpawnHUDBossGauge(TSCharacter ownerCharacter)
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.HUD);

            GameObject spawned = SpawnPrefab("HUDBossGauge", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            HUDGauge hudTargetGauge = spawned.GetComponent<HUDGauge>();
            if (hudTargetGauge != null)
            {
                hudTargetGauge.Setup(ownerCharacter);
                hudTargetGauge.rectTransform.anchoredPosition3D = new Vector3(0f, -50f, 0f);
                hudTargetGauge.rectTransform.localScale = Vector3.one;
            }
            return hudTargetGauge;
        }

        /// <summary>
        /// Target gauge on the HUD canvas, given the same anchored position (0, -50, 0) and unit
        /// scale as the boss gauge.
        /// </summary>
        public static HUDTargetGauge SpawnHUDTargetGauge(TSCharacter ownerCharacter)
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.HUD);

            GameObject spawned = SpawnPrefab("HUDTargetGauge", canvasOrder.transform);
            if (spawned == null)
            {
                return null;
            }

            HUDTargetGauge hudTargetGauge = spawned.GetComponent<HUDTargetGauge>();
            if (hudTargetGauge != null)
            {
                hudTargetGauge.rectTransform.anchoredPosition3D = new Vector3(0f, -50f, 0f);
                hudTargetGauge.rectTransform.localScale = Vector3.one;
            }
            return hudTargetGauge;
        }

        /// <summary>
        /// Skill popup contents reset to the parent's local origin and anchored at zero.
        /// </summary>
        public static UIClassSkillPopupContents SpawnSkillPopupContents(Transform parent)
        {
            UIClassSkillPopupContents uiPopupContents = SpawnPrefab<UIClassSkillPopupContents>("UISkillPopupContents", parent);
            if (uiPopupContents != null)
            {
                uiPopupContents.ResetLocalTransform();
                uiPopupContents.rectTransform.anchoredPosition3D = Vector3.zero;
            }
            return uiPopupContents;
        }

        /// <summary>
        /// Skill-tree node under parent, reset and then anchored at (32, -32).
        /// </summary>
        public static UISkillTreeElement SpawnSkillTreeElement(Transform parent)
        {
            UISkillTreeElement uiElement = SpawnPrefab<UISkillTreeElement>("UISkillTreeElement", parent);
            if (uiElement != null)
            {
                uiElement.ResetLocalTransform();
                uiElement.anchoredPosition3D = new Vector3(32f, -32f);
            }
            return uiElement;
        }

        /// <summary>
        /// Category node, placed the same way as SpawnSkillTreeElement at (32, -32).
        /// </summary>
        public static UISkillTreeCategoryElement SpawnCategoryElement(Transform parent)
        {
            UISkillTreeCategoryElement uiElement = SpawnPrefab<UISkillTreeCategoryElement>("UISkillTreeCategoryElement", parent);
            if (uiElement != null)
            {
                uiElement.ResetLocalTransform();
                uiElement.anchoredPosition3D = new Vector3(32f, -32f);
            }
            return uiElement;
        }

        /// <summary>
        /// Subcategory node, placed the same way as SpawnSkillTreeElement at (32, -32).
        /// </summary>
        public static UISkillTreeSubCategoryElement SpawnSubCategoryElement(Transform parent)
        {
            UISkillTreeSubCategoryElement uiElement = SpawnPrefab<UISkillTreeSubCategoryElement>("UISkillTreeSubCategoryElement", parent);
            if (uiElement != null)
            {
                uiElement.ResetLocalTransform();
                uiElement.anchoredPosition3D = new Vector3(32f, -32f);
            }
            return uiElement;
        }

        /// <summary>
        /// Connector line. SetAsFirstSibling moves it to the start of the parent's child list, and
        /// Unity UI draws earlier siblings first, so lines render behind the nodes next to them.
        /// </summary>
        public static UISkillTreeLine SpawnSkillLine(Transform parent)
        {
            UISkillTreeLine uiElement = SpawnPrefab<UISkillTreeLine>("UISkillTreeLine", parent);
            if (uiElement != null)
            {
                uiElement.ResetLocalTransform();
                uiElement.transform.SetAsFirstSibling();
            }
            return uiElement;
        }

        /// <summary>
        /// Buff icon with anchored position zero. stack and maxStack go to Setup unchanged.
        /// </summary>
        public static UCBuffItem SpawnUCBuffItem(Transform parent, BuffNames buffName, int stack, int maxStack)
        {
            UCBuffItem ucBuff = SpawnPrefab<UCBuffItem>("UCBuffItem", parent);
            if (ucBuff != null)
            {
                ucBuff.anchoredPosition3D = Vector3.zero;
                ucBuff.Setup(buffName, stack, maxStack);
            }
            return ucBuff;
        }

        /// <summary>
        /// Idle display prefab keyed UI{class}_Idle; a class value Warrior would give
        /// UIWarrior_Idle. Local position is zeroed first, then point is applied as the anchored
        /// position, so the root needs a RectTransform.
        /// </summary>
        public static GameObject SpawnUICharacterIdle(CharacterClasses className, Transform parent, Vector3 point)
        {
            GameObject spawned = SpawnPrefab($"UI{className}_Idle", parent);
            if (spawned != null)
            {
                spawned.transform.localPosition = Vector3.zero;
                RectTransform rTran = spawned.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = point;
                return spawned;
            }
            return null;
        }

        /// <summary>
        /// Area icon with both local and anchored position zeroed before Setup with the icon name.
        /// </summary>
        public static UIWorldAreaIcon SpawnAreaIcon(UIWorldAreaIconNames iconName, Transform parent)
        {
            UIWorldAreaIcon spawned = SpawnPrefab<UIWorldAreaIcon>("UIWorldAreaIcon", parent);
            if (spawned != null)
            {
                spawned.transform.localPosition = Vector3.zero;
                RectTransform rTran = spawned.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;

                spawned.Setup(iconName);
                return spawned;
            }
            return null;
        }

        /// <summary>
        /// Item design notice on the Notice canvas, set up from the item name.
        /// </summary>
        public static UIItemDesignNotice SpawnItemDesignNotice(ItemNames itemName)
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice);
            UIItemDesignNotice uiNotice = SpawnPrefab<UIItemDesignNotice>("UIItemDesignNotice", canvasOrder.transform);
            if (uiNotice != null)
            {
                uiNotice.Setup(itemName);
                return uiNotice;
            }
            return null;
        }

        /// <summary>
        /// Loads the prefab keyed UIInventoryItem but returns its UIInventoryTargetItem component,
        /// placed on the Notice canvas and selected with itemInfo.
        /// </summary>
        public static UIInventoryTargetItem SpawnInvenTargetItem(VItem itemInfo)
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice);
            UIInventoryTargetItem uiNotice = SpawnPrefab<UIInventoryTargetItem>("UIInventoryItem", canvasOrder.transform);
            if (uiNotice != null)
            {
                uiNotice.Select(itemInfo);
                return uiNotice;
            }
            return null;
        }

        /// <summary>
        /// Spawned on the Popup canvas, then moved under parent with SetParent, which by default
        /// keeps world position. The anchored position is then zeroed and sizeDelta applied, so the
        /// frame ends up at the parent's anchor with the requested size.
        /// </summary>
        public static UISelectFrame SpawnSelectFrame(Vector2 sizeDelta, Transform parent)
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Popup);
            UISelectFrame uiNotice = SpawnPrefab<UISelectFrame>("UISelectFrame", canvasOrder.transform);
            if (uiNotice != null)
            {
                uiNotice.transform.SetParent(parent);
                uiNotice.anchoredPosition3D = Vector2.zero;
                uiNotice.rectTransform.sizeDelta = sizeDelta;
                return uiNotice;
            }
            return null;
        }

        /// <summary>
        /// Fader on the Ingame canvas, with no setup, no placement and no HideUserInterface check.
        /// </summary>
        public static UIFader SpawnUIFader()
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Ingame);
            return SpawnPrefab<UIFader>("UIFader", canvasOrder.transform);
        }

        #endregion

        #region UI 노티스

        /// <summary>
        /// Star icon under parent; returns the component, or null when it is missing.
        /// </summary>
        public static UIItemStarIcon SpawnItemStarIcon(Transform parent)
        {
            UIItemStarIcon uiItemStarIcon = SpawnPrefab<UIItemStarIcon>("UIItemStarIcon", parent);
            if (uiItemStarIcon != null)
            {
                return uiItemStarIcon;
            }
            return null;
        }

        /// <summary>
        /// Area notice on the Ingame canvas. It is skipped when HideUserInterface is on, and
        /// content is passed to Setup even when empty.
        /// </summary>
        public static UIAreaNotice SpawnAreaNotice(string content)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Ingame);
            UIAreaNotice uiAreaNotice = SpawnPrefab<UIAreaNotice>("UIAreaNotice", canvasOrder.transform);
            if (uiAreaNotice != null)
            {
                uiAreaNotice.Setup(content);
                return uiAreaNotice;
            }
            return null;
        }

        /// <summary>
        /// Monologue text placed in the Notice canvas's SoliloquyRect and centred there. The canvas
        /// is cast with as, so the Notice canvas must be a NoticeCanvasOrder.
        /// </summary>
        public static UISoliloquy SpawnSoliloquy(string content)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UISoliloquy uiSoliloquy = SpawnPrefab<UISoliloquy>("UISoliloquy", noticeOrder.SoliloquyRect);
            if (uiSoliloquy != null)
            {
                uiSoliloquy.transform.localPosition = Vector3.zero;
                RectTransform rTran = uiSoliloquy.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;

                uiSoliloquy.Setup(content);
                return uiSoliloquy;
            }
            return null;
        }

        /// <summary>
        /// Without a sprite, the spawn is handed to NoticeCanvasOrder.SpawnQuestNotice. This method
        /// does not check HideUserInterface itself.
        /// </summary>
        public static UIQuestNotice SpawnQuestNotice(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            return noticeOrder.SpawnQuestNotice(content);
        }

        /// <summary>
        /// With a sprite, the notice is spawned here into QuestRect, centred on it, and set up with
        /// both content and spriteName. There is no HideUserInterface check.
        /// </summary>
        public static UIQuestNotice SpawnQuestNotice(string content, string spriteName)
        {
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UIQuestNotice uiQuestNotice = SpawnPrefab<UIQuestNotice>("UIQuestNotice", noticeOrder.QuestRect);
            if (uiQuestNotice != null)
            {
                uiQuestNotice.transform.localPosition = Vector3.zero;
                RectTransform rTran = uiQuestNotice.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;

                uiQuestNotice.Setup(content, spriteName);
                return uiQuestNotice;
            }
            return null;
        }

        /// <summary>
        /// Event message in EventMessageRect, centred there. It is skipped when the UI is hidden
        /// and refused for EventMessageNames.None.
        /// </summary>
        public static UIEventMessage SpawnEventMessage(EventMessageNames messageName)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (messageName == EventMessageNames.None)
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UIEventMessage uiEventMessage = SpawnPrefab<UIEventMessage>("UIEventMessage", noticeOrder.EventMessageRect);
            if (uiEventMessage != null)
            {
                uiEventMessage.transform.localPosition = Vector3.zero;
                RectTransform rTran = uiEventMessage.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;

                uiEventMessage.Setup(messageName);
                return uiEventMessage;
            }
            return null;
        }

        /// <summary>
        /// Same steps and result as SpawnEventMessage(EventMessageNames), under another name.
        /// </summary>
        public static UIEventMessage SpawnEventMessageUI(EventMessageNames name)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (name == EventMessageNames.None)
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UIEventMessage uiEventMessage = SpawnPrefab<UIEventMessage>("UIEventMessage", noticeOrder.EventMessageRect);
            if (uiEventMessage != null)
            {
                uiEventMessage.transform.localPosition = Vector3.zero;
                RectTransform rTran = uiEventMessage.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;
                uiEventMessage.Setup(name);
                return uiEventMessage;
            }
            return null;
        }

        /// <summary>
        /// Passes one extra value to the message's Setup; otherwise the same as the one-argument
        /// form.
        /// </summary>
        public static UIEventMessage SpawnEventMessage(EventMessageNames name, string value)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (name == EventMessageNames.None)
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UIEventMessage uiEventMessage = SpawnPrefab<UIEventMessage>("UIEventMessage", noticeOrder.EventMessageRect);
            if (uiEventMessage != null)
            {
                uiEventMessage.transform.localPosition = Vector3.zero;
                RectTransform rTran = uiEventMessage.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;
                uiEventMessage.Setup(name, value);
                return uiEventMessage;
            }
            return null;
        }

        /// <summary>
        /// Passes separate name and description values to Setup; otherwise the same as the
        /// one-argument form.
        /// </summary>
        public static UIEventMessage SpawnEventMessage(EventMessageNames name, string nameValue, string descValue)
        {
            if (Singleton<GameSetting>.Instance.Play.HideUserInterface)
            {
                return null;
            }

            if (name == EventMessageNames.None)
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UIEventMessage uiEventMessage = SpawnPrefab<UIEventMessage>("UIEventMessage", noticeOrder.EventMessageRect);
            if (uiEventMessage != null)
            {
                uiEventMessage.transform.localPosition = Vector3.zero;
                RectTransform rTran = uiEventMessage.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;
                uiEventMessage.Setup(name, nameValue, descValue);
                return uiEventMessage;
            }
            return null;
        }

        /// <summary>
        /// Slain message in EventMessageRect. onDespawn is handed to Setup, and there is no
        /// HideUserInterface check.
        /// </summary>
        public static UISlainMessage SpawnSlainMessage(UnityEngine.Events.UnityAction onDespawn)
        {
            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UISlainMessage uiMessage = SpawnPrefab<UISlainMessage>("UISlainMessage", noticeOrder.EventMessageRect);
            if (uiMessage != null)
            {
                uiMessage.localPosition = Vector3.zero;

                uiMessage.anchoredPosition3D = Vector3.zero;

                uiMessage.Setup(onDespawn);

                return uiMessage;
            }
            return null;
        }

        /// <summary>
        /// Rune message set up with the rune name and the onDespawn callback, and placed like the
        /// slain message.
        /// </summary>
        public static UIRuneMessage SpawnRuneMessage(RuneNames runeName, UnityEngine.Events.UnityAction onDespawn)
        {
            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UIRuneMessage uiMessage = SpawnPrefab<UIRuneMessage>("UIRuneMessage", noticeOrder.EventMessageRect);
            if (uiMessage != null)
            {
                uiMessage.localPosition = Vector3.zero;

                uiMessage.anchoredPosition3D = Vector3.zero;

                uiMessage.Setup(runeName, onDespawn);

                return uiMessage;
            }
            return null;
        }

        /// <summary>
        /// Item message counterpart of SpawnRuneMessage, taking an item name.
        /// </summary>
        public static UIItemMessage SpawnItemMessage(ItemNames itemName, UnityEngine.Events.UnityAction onDespawn)
        {
            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UIItemMessage uiMessage = SpawnPrefab<UIItemMessage>("UIItemMessage", noticeOrder.EventMessageRect);
            if (uiMessage != null)
            {
                uiMessage.localPosition = Vector3.zero;

                uiMessage.anchoredPosition3D = Vector3.zero;

                uiMessage.Setup(itemName, onDespawn);

                return uiMessage;
            }
            return null;
        }
        
        /// <summary>
        /// Crafting result message. A null item, or one named None, returns null before any canvas
        /// lookup.
        /// </summary>
        public static UICraftingItemMessage SpawnCraftingItemMessage(VItem itemInfo)
        {
            if (itemInfo == null ||
                itemInfo.Name == ItemNames.None)
            {
                return null;
            }

            NoticeCanvasOrder noticeOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Notice) as NoticeCanvasOrder;
            UICraftingItemMessage uiEventMessage = SpawnPrefab<UICraftingItemMessage>("UICraftingItemMessage", noticeOrder.EventMessageRect);
            if (uiEventMessage != null)
            {
                uiEventMessage.transform.localPosition = Vector3.zero;
                RectTransform rTran = uiEventMessage.GetComponent<RectTransform>();
                rTran.anchoredPosition3D = Vector3.zero;
                uiEventMessage.Setup(itemInfo);
                return uiEventMessage;
            }
            return null;
        }

        #endregion

        #region UIEffect

        /// <summary>
        /// Spawns a UI animation effect on the Effect canvas by calling the parented overload.
        /// </summary>
        public static TSUIAnimationEffect SpawnUIEffect(UIAnimationEffectNames effectName, Vector3 offset)
        {
            CanvasOrder canvasOrder = UIManager.Instance.GetCanvas(CanvasOrderNames.Effect);
            return SpawnUIEffect(effectName, canvasOrder.transform, offset);
        }

        /// <summary>
        /// Effect prefabs are keyed UI{name}Effect, and offset becomes the anchored position inside
        /// parent. A prefab without TSUIAnimationEffect returns null even though the object was
        /// spawned.
        /// </summary>
        public static TSUIAnimationEffect SpawnUIEffect(UIAnimationEffectNames effectName, Transform parent, Vector3 offset)
        {
            GameObject spawned = SpawnPrefab($"UI{effectName}Effect", parent);
            if (spawned == null)
            {
                return null;
            }
            var uiEffect = spawned.GetComponent<TSUIAnimationEffect>();
            if (uiEffect != null)
            {
                uiEffect.anchoredPosition3D = offset;
            }
            return uiEffect;
        }
        #endregion
    }
}
