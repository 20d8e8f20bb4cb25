/*
 * Keeps a gauge showing the selected character's experience progress toward the next level. It
 * subscribes to the player-spawn, experience-gained and level-changed global events and recomputes
 * the fill on each one. Unregistering removes the same three handlers, so the two lists must stay
 * in step.
 */
using BeldeRen;
using ObmeRix.Data;
namespace ObmeRix.UserInterface
{
    public class UIExperienceGauge : UIGauge
    {
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_ADD_EXPERIENCE, Refresh);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, Refresh);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_ADD_EXPERIENCE, Refresh);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, Refresh);
        }

        /// <summary>
        /// The spawn flag is not used, and any spawn triggers a refresh.
        /// </summary>
        void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            Refresh();
        }

        void Refresh()
        {
            VCharacter vc = GameApp.GetSelectedCharacter();
            // With no selected character, both bars keep their previous values.
            if (vc != null)
            {
                // Zero experience resets both bars without looking up the level table.
                if (vc.Experience == 0)
                {
                    ResetFrontValue();
                    ResetBackValue();
                }
                else
                {
                    int nextExp = JsonDataManager.FindPlayerNextExp(vc.Level);

                    // The ratio is experience over the amount needed at the current level, for
                    // example 30 of 120 gives 0.25. Front and back are set to the same value.
                    float normalized = (float)vc.Experience / (float)nextExp;

                    if (normalized.IsNaN())
                    {
                        ResetFrontValue();
                        ResetBackValue();
                    }
                    else
                    {
                        SetFrontValue(normalized);
                        SetBackValue(normalized);
                    }
                }
            }
        }
    }
}
