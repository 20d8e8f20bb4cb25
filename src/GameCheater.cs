/*
 * Debug keyboard shortcuts for testing. While UseInputCheat is on, Update polls keys every frame
 * with Left Shift held to change the time scale, toggle the HUD, damage, heal or restore the
 * player, grant gold, potions or a level, kill monsters, skip a stage, switch language or save.
 * Right Shift with K resets skills. Awake turns the flag off and deactivates the object.
 */
using DG.Tweening;
using Rewired;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix
{
    public class GameCheater : XBehaviour
    {
        /// <summary>
        /// Evaluated on every access, so each cheat acts on whichever profile and character are
        /// selected at that moment.
        /// </summary>
        private VProfile ProfileInfo => GameApp.GetSelectedProfile();
        private VCharacter CharacterInfo => GameApp.GetSelectedCharacter();
        
        private bool UseInputCheat { get; set; } = false;

        private void Awake()
        {
            UseInputCheat = false;
            SetActive(false);
        }

        private void Update()
        {
            if (UseInputCheat)
            {
                // These keys all need Left Shift held; GetKeyDown fires once per press, so holding
                // a key down does not repeat the action.
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    if (Input.GetKeyDown(KeyCode.Alpha0))
                    {
                        // Keys 0 to 5 set the global time scale: 0 gives slow motion at 0.1, and 1
                        // to 5 set a speed equal to the digit.
                        Time.timeScale = 0.1f;
                    }
                    if (Input.GetKeyDown(KeyCode.Alpha1))
                    {
                        Time.timeScale = 1.0f;
                    }
                    if (Input.GetKeyDown(KeyCode.Alpha2))
                    {
                        Time.timeScale = 2.0f;
                    }
                    if (Input.GetKeyDown(KeyCode.Alpha3))
                    {
                        Time.timeScale = 3.0f;
                    }
                    if (Input.GetKeyDown(KeyCode.Alpha4))
                    {
                        Time.timeScale = 4.0f;
                    }
                    if (Input.GetKeyDown(KeyCode.Alpha5))
                    {
                        Time.timeScale = 5.0f;
                    }
                    // Backquote toggles the HUD and keeps UIManager's flag and the
                    // HideUserInterface setting in step with the fader.
                    if (Input.GetKeyDown(KeyCode.BackQuote) && XStaticBehaiour<UIManager>.Instance != null)
                    {
                        if (XStaticBehaiour<UIManager>.Instance.UnuseHUDCanvasFader)
                        {
                            XStaticBehaiour<UIManager>.Instance.HUDCanvasGroupFader.Show();
                            XStaticBehaiour<UIManager>.Instance.UnuseHUDCanvasFader = false;
                            Singleton<GameSetting>.Instance.Play.HideUserInterface = false;
                        }
                        else
                        {
                            XStaticBehaiour<UIManager>.Instance.HUDCanvasGroupFader.Hide();
                            XStaticBehaiour<UIManager>.Instance.UnuseHUDCanvasFader = true;
                            Singleton<GameSetting>.Instance.Play.HideUserInterface = true;
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.C))
                    {
                        TSColors.LogAllColors();
                    }
                    if (Input.GetKeyDown(KeyCode.D) && Singleton<CharacterManager>.Instance.Player != null)
                    {
                        // D hits the player with the DamageMyself hitmark. The first damage entry
                        // gets a random powerful-attack flag, the player is both attacker and
                        // target, and each computed result is applied from a random left or right
                        // direction.
                        DamageCalculator damageCalculator = new DamageCalculator();
                        HitmarkAssetData hitmarkAssetData = ScriptableDataManager.FindHitmarkClone(HitmarkNames.DamageMyself);
                        hitmarkAssetData.Damages[ 0 ].IsPowerfulAttack = TSRandomEx.GetBoolValue();

                        damageCalculator.HitmarkAssetData = hitmarkAssetData;
                        damageCalculator.Attacker = Singleton<CharacterManager>.Instance.Player;
                        damageCalculator.SetTargetVital(Singleton<CharacterManager>.Instance.Player.MyVital);
                        damageCalculator.Compute();
                        for (int i = 0; i < damageCalculator.DamageResults.Count; i++)
                        {
                            damageCalculator.DamageResults[ i ].DamageDirection = TSRandomEx.GetBoolValue() ? Vector2.right : Vector2.left;
                            Singleton<CharacterManager>.Instance.Player.MyVital.TakeDamage(damageCalculator.DamageResults[ i ]);
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.H) && Singleton<CharacterManager>.Instance.Player != null)
                    {
                        // Heals 10 percent of max life, rounded; for example, MaxLife 250 heals
                        // 25.
                        int healAmount = Mathf.RoundToInt(Singleton<CharacterManager>.Instance.Player.MyVital.MaxLife * 0.1f);
                        Singleton<CharacterManager>.Instance.Player.MyVital.Heal(healAmount);
                    }
                    if (Input.GetKeyDown(KeyCode.M) && Singleton<CharacterManager>.Instance.Player != null)
                    {
                        // The resource pool uses the same 10 percent rule; for example,
                        // MaxResource 80 restores 8.
                        int restoreAmount = Mathf.RoundToInt(Singleton<CharacterManager>.Instance.Player.MyVital.MaxResource * 0.1f);
                        Singleton<CharacterManager>.Instance.Player.MyVital.Restore(restoreAmount);
                    }
                    if (Input.GetKeyDown(KeyCode.U))
                    {
                        CharacterInfo.LevelUp(1);
                    }
                    if (Input.GetKeyDown(KeyCode.G))
                    {
                        ProfileInfo.Currency.Add(CurrencyNames.Gold, 1000);
                    }
                    if (Input.GetKeyDown(KeyCode.K))
                    {
                        Singleton<CharacterManager>.Instance.KillAllMonsters();
                    }
                    if (Input.GetKeyDown(KeyCode.P))
                    {
                        // P adds one potion only when the first potion slot is not already full.
                        if (ProfileInfo.Potion.CheckFullPotion1() == false)
                        {
                            ProfileInfo.Potion.AddPotion1Count(1);
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.RightBracket))
                    {
                        MoveToNextStage();
                    }
                    if (Input.GetKeyDown(KeyCode.L))
                    {
                        Singleton<GameSetting>.Instance.Language.SwitchLanguage();
                    }
                    if (Input.GetKeyDown(KeyCode.S))
                    {
                        GameApp.Instance.SaveGameData();
                    }
                }
                if (Input.GetKey(KeyCode.RightShift))
                {
                    if (Input.GetKeyDown(KeyCode.K))
                    {
                        // Right Shift with K resets every skill of the selected character, unlike
                        // Left Shift with K, which kills monsters.
                        CharacterInfo.Skill.ResetAllSkill(CharacterInfo.Name);
                    }
                }
            }
        }

        private void MoveToNextStage()
        {
            // Does nothing while a scene change is already in progress.
            if (XScene.IsChangeScene)
            {
                return;
            }
            ProfileInfo.Stage.MoveToNextStage();
            // The profile's stage is advanced first, so listeners to MOVE_TO_STAGE see the updated
            // stage.
            GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
        }
    }
}
