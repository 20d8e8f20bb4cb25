/*
 * Gathers child UI components, reacts to player spawn and despawn events, and passes cinematic,
 * color-effect and message requests on to those components. When a player spawns it clears popups
 * and gauges and puts a Player icon on the minimap; when the player despawns it removes every
 * Player icon. LogicUpdate, when called, drives the minimap and popups unless UI input is blocked.
 * Soliloquy, event message and item message each keep one current instance here: every spawn call
 * despawns the current one before asking ResourcesManager for a new one.
 */
using BeldeRen;
using ObmeRix.Resource;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Other UI code reaches this object through UIManager.Instance, as UIMinimapIcon does.
    /// </summary>
    public class UIManager : XStaticBehaiour<UIManager>
    {
        //========================================================
        // UI Manager
        //========================================================
        public bool LockCast { get; set; }

        //========================================================
        // UI Canvas
        //========================================================
        public UICanvasManager CanvasManager;

        //========================================================
        // Popup
        //========================================================
        public UIPopupManager PopupManager;

        //========================================================
        // Details
        //========================================================
        public UIDetailsManager DetailsManager;

        //========================================================
        // UI Composition
        //========================================================
        public UIGaugeManager GaugeManager;
        public UICanvasGroupFader HUDCanvasGroupFader;
        public HUDPlayerCharacter HUDPlayerCharacter;
        public UIMinimap HUDMinimap;
        public UIRemainingMonster RemainingMonsterText;
        public UICinematicBar CinematicBar;
        public UIColorEffect ColorEffect;

        public UISoliloquy Soliloquy { get; set; }
        public UIEventMessage EventMessage { get; set; }
        public UIItemMessage ItemMessage { get; set; }

        /// <summary>
        /// When true, cinematics show and hide the bar without fading the HUD canvas group, so the
        /// HUD stays visible behind the bars.
        /// </summary>
        public bool UnuseHUDCanvasFader { get; set; }
        public Vector2 WorldPositionMin { get; set; }
        public Vector2 WorldPositionMax { get; set; }

        public const float WAIT_INPUT_TIME = 0.2f;

        //============================================================================//

        public override void AutoGetComponents()
        {
            // Everything except CanvasManager is searched for in children; CanvasManager must sit
            // on this same GameObject. A missing component stays null, which the null-conditional
            // calls below tolerate.
            HUDCanvasGroupFader = GetComponentInChildren<UICanvasGroupFader>();
            HUDPlayerCharacter = GetComponentInChildren<HUDPlayerCharacter>();
            HUDMinimap = GetComponentInChildren<UIMinimap>();
            RemainingMonsterText = GetComponentInChildren<UIRemainingMonster>();
            CinematicBar = GetComponentInChildren<UICinematicBar>();
            ColorEffect = GetComponentInChildren<UIColorEffect>();
            CanvasManager = GetComponent<UICanvasManager>();
            PopupManager = GetComponentInChildren<UIPopupManager>();
            DetailsManager = GetComponentInChildren<UIDetailsManager>();
            GaugeManager = GetComponentInChildren<UIGaugeManager>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Handlers registered here must be unregistered with the same delegates in
            // UnregisterGlobalEvent, or the events keep calling this object.
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Register(GlobalEventType.PLAYER_CHARACTER_DESPAWNED, OnPlayerCharacterDespawned);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Unregister(GlobalEventType.PLAYER_CHARACTER_DESPAWNED, OnPlayerCharacterDespawned);
        }

        /// <summary>
        /// Clearing first keeps popups and gauges from the previous character from carrying over.
        /// UIMinimap.Add turns the player's name into an integer key; if a Player icon with that
        /// key already exists, no second icon is made.
        /// </summary>
        private void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            Clear();

            if (HUDMinimap != null)
            {
                var playerCharacter = CharacterManager.Instance.Player;
                if (playerCharacter != null)
                {
                    HUDMinimap.Add(MinimapObjectNames.Player, playerCharacter.Name.ToString(), playerCharacter.transform, Vector2.zero);
                }
            }
        }

        /// <summary>
        /// Removes every Player-type icon, whatever key it was added with.
        /// </summary>
        private void OnPlayerCharacterDespawned()
        {
            if (HUDMinimap != null)
            {
                HUDMinimap.Remove(MinimapObjectNames.Player);
            }
        }

        /// <summary>
        /// Resets popups and gauges only; minimap icons are left in place.
        /// </summary>
        public void Clear()
        {
            PopupManager?.ResetValues();
            GaugeManager?.Clear();
        }

        /// <summary>
        /// No null check here, so CanvasManager must be assigned before this is called.
        /// </summary>
        public CanvasOrder GetCanvas(CanvasOrderNames canvasOrderName)
        {
            return CanvasManager.Get(canvasOrderName);
        }

        public void LogicUpdate()
        {
            // When UI input is blocked the whole update is skipped, including minimap icon
            // positioning and popup updates, not only the key handling below.
            if (GameSetting.Instance.Input.IsBlockUIInput)
            {
                return;
            }

            // 일반 미니맵
            HUDMinimap?.LogicUpdate();

            PopupManager?.LogicUpdate();

            // Hold Left Ctrl and press F3 for English or F4 for Korean; GetKeyDown is true only on
            // the frame of the press, so each press switches once.
            if (Input.GetKey(KeyCode.LeftControl))
            {
                if (Input.GetKeyDown(KeyCode.F3))
                {
                    GameSetting.Instance.Language.SetLanguage(LanguageNames.English);
                }
                else if (Input.GetKeyDown(KeyCode.F4))
                {
                    GameSetting.Instance.Language.SetLanguage(LanguageNames.Korean);
                }
            }
        }

        //====================================================
        //==============  Cinematic
        //====================================================

        public void ShowCinematic()
        {
            CinematicBar?.Show();

            // With UnuseHUDCanvasFader set, the HUD is not faded out while the cinematic bar
            // shows.
            if (!UnuseHUDCanvasFader)
            {
                HUDCanvasGroupFader?.FadeOut();
            }
        }

        public void HideCinematic()
        {
            CinematicBar?.Hide();

            if (!UnuseHUDCanvasFader)
            {
                HUDCanvasGroupFader?.FadeIn();
            }
        }

        //====================================================
        //==============  Color Effect
        //====================================================

        public void WhiteOut(float fadeDuration)
        {
            // The second argument is always 1 here; callers choose only the fade duration.
            ColorEffect?.WhiteOut(fadeDuration, 1f);
        }

        public void ColorFadeOut(Color color, float fadeDuration, float colorDuration)
        {
            ColorEffect?.FadeOut(color, fadeDuration, colorDuration);
        }

        public void ColorFadeInOut(Color color, float fadeDuration, float fadeInDelayTime, float fadeOutDelayTime)
        {
            ColorEffect?.FadeInOut(color, fadeDuration, fadeInDelayTime, fadeOutDelayTime);
        }

        //====================================================
        //==============  ResouceManager :  Popup
        //====================================================

        public void SpawnSoliloquy(string content)
        {
            // Despawning first means a new soliloquy replaces the current one instead of stacking
            // on top of it.
            DespawnSoliloquy();

            Soliloquy = ResourcesManager.SpawnSoliloquy(content);
        }

        public void SpawnSoliloquy(SoliloquyTypes warningName, string content)
        {
            DespawnSoliloquy();

            // The text fetched for warningName is used as the format pattern, and content is
            // inserted into it.
            content = FormatStringEx.GetFormatString(StringGetter.GetString(warningName), content);
            Soliloquy = ResourcesManager.SpawnSoliloquy(content);
        }

        public void SpawnSoliloquy(SoliloquyTypes warningName)
        {
            DespawnSoliloquy();

            Soliloquy = ResourcesManager.SpawnSoliloquy(StringGetter.GetString(warningName));
        }

        /// <summary>
        /// Only Gold and MagicStone have messages; for any other currency the current soliloquy is
        /// still despawned, but nothing new is spawned.
        /// </summary>
        public void SpawnSoliloquyForCurrency(CurrencyNames currencyName)
        {
            DespawnSoliloquy();

            if (currencyName == CurrencyNames.Gold)
            {
                Soliloquy = ResourcesManager.SpawnSoliloquy(StringGetter.GetString(SoliloquyTypes.LackOfGold));
            }
            else if (currencyName == CurrencyNames.MagicStone)
            {
                Soliloquy = ResourcesManager.SpawnSoliloquy(StringGetter.GetString(SoliloquyTypes.LackOfMagicStone));
            }
        }

        /// <summary>
        /// Despawns the instance but keeps the reference; the next spawn overwrites it.
        /// </summary>
        private void DespawnSoliloquy()
        {
            if (Soliloquy != null)
            {
                Soliloquy.Despawn();
            }
        }

        //====================================================

        public void SpawnEventMessage(EventMessageNames name)
        {
            // Same replace-then-spawn order as the soliloquy methods.
            DespawnEventMessage();

            EventMessage = ResourcesManager.SpawnEventMessage(name);
        }

        public void SpawnEventMessage(EventMessageNames name, string value)
        {
            DespawnEventMessage();

            EventMessage = ResourcesManager.SpawnEventMessage(name, value);
        }

        private void DespawnEventMessage()
        {
            if (EventMessage != null)
            {
                EventMessage.Despawn();
            }
        }

        //====================================================

        public void SpawnItemMessage(ItemNames itemName, UnityEngine.Events.UnityAction onDespawn = null)
        {
            // Replaces any current item message; onDespawn is passed to ResourcesManager together
            // with the new message.
            DespawnItemMessage();

            ItemMessage = ResourcesManager.SpawnItemMessage(itemName, onDespawn);
        }

        private void DespawnItemMessage()
        {
            if (ItemMessage != null)
            {
                ItemMessage.Despawn();
            }
        }
    }
}
