/*
 * Shows the current stage's area name in a localized text, prefixed by the selected profile's
 * difficulty in parentheses. It rebuilds the text whenever a player-character spawn event or a
 * language change event arrives; both handlers call the same Refresh. Refresh returns early if the
 * app, the game manager or the stage is missing. It falls back to the stage asset's area name when
 * the live stage's name string comes back empty.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIAreaText : XBehaviour
    {
        #region Fields

        public UILocalizedText LocalizedText;

        #endregion Fields

        public override void AutoGetComponents()
        {
            // This lookup runs at editor time; Awake repeats it only while the field is still
            // unset, so a value assigned in the inspector is kept.
            LocalizedText = GetComponent<UILocalizedText>();
        }

        protected void Awake()
        {
            if (LocalizedText == null)
            {
                LocalizedText = GetComponent<UILocalizedText>();
            }
        }

        #region 이벤트 등록

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // The spawned flag is ignored here; any spawn notification triggers the same rebuild.
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Register(GlobalEventType.GAME_LANGUAGE_CHANGED, OnLanguageChanged);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Unregister(GlobalEventType.GAME_LANGUAGE_CHANGED, OnLanguageChanged);
        }

        #endregion 이벤트 등록

        private void OnPlayerCharacterSpawned(bool isSpawned)
        {
            Refresh();
        }

        private void OnLanguageChanged()
        {
            Refresh();
        }

        private void Refresh()
        {
            if (GameApp.Instance == null)
            {
                return;
            }

            if (GameApp.Instance.gameManager == null)
            {
                return;
            }

            if (GameApp.Instance.gameManager.Stage == null)
            {
                return;
            }

            if (LocalizedText != null)
            {
                string area = GameApp.Instance.gameManager.Stage.Name.GetString();
                // When the live stage name resolves to an empty string, the stage asset found
                // under that name supplies the area instead. If that asset is not valid, the area
                // stays empty.
                if (string.IsNullOrEmpty(area))
                {
                    // 스테이지 게임 오브젝트가 덮어씌어지고 있음.
                    // 스크립터블에서 구하자.
                    StageAsset stage = ScriptableDataManager.FindStage(GameApp.Instance.gameManager.Stage.Name);
                    if (stage.IsValid())
                    {
                        area = stage.Data.Area.GetString();
                    }
                }

                VProfile profileInfo = GameApp.GetSelectedProfile();
                // For example, difficulty text "Hard" and area "Forest" give "(Hard) Forest"; with
                // no selected profile only the area is shown.
                if (profileInfo != null)
                {
                    area = string.Format("({0}) {1}", profileInfo.Difficulty.GetString().ToErrorString(),
                        area);
                }

                LocalizedText.SetText(area);
            }
        }
    }
}
