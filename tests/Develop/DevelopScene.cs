using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// What a playing scene holds for the developer tools beside the game and the UI root
    /// (GameScene): the developer GUI as a scene object, and fighters (GameScene.BuildCharacter)
    /// with a wide attack area.
    /// </summary>
    internal static class DevelopScene
    {
        /// <summary>
        /// The panel hides its object in Awake; it is switched back on as a developer does in the
        /// editor, so that its Update reads F1.
        /// </summary>
        public static DeveloperGUI AddDeveloperGUI()
        {
            DeveloperGUI gui = new GameObject("DeveloperGUI").AddComponent<DeveloperGUI>();
            gui.gameObject.SetActive(true);
            return gui;
        }

        /// <summary> The player prefab's parts that fighting reaches, initialized as the spawner does. </summary>
        public static PlayerCharacter SpawnPlayer(float x, HitmarkNames attack)
        {
            return Spawn<PlayerCharacter>(CharacterNames.MagicSwordman, x, attack);
        }

        /// <summary> Built inactive as a prefab is stored, then activated and initialized as CharacterSpawner does. </summary>
        public static MonsterCharacter SpawnMonster(CharacterNames name, float x, HitmarkNames attack)
        {
            return Spawn<MonsterCharacter>(name, x, attack);
        }

        /// <summary> The character (GameScene.BuildCharacter) with one attack area in front of its body. </summary>
        private static T Spawn<T>(CharacterNames name, float x, HitmarkNames attack) where T : TSCharacter
        {
            T character = GameScene.BuildCharacter<T>(name, new Vector3(x, 0f, 0f), new Vector2(1f, 2f));
            GameScene.AddAttack(character, attack, new Vector2(3f, 2f));
            return GameScene.Spawn(character);
        }

        /// <summary> The attack's animation event switches its area on for a few frames. </summary>
        public static void Swing(TSCharacter attacker, HitmarkNames attack)
        {
            CharacterAttackAnimationEvent swing = attacker.GetComponentInChildren<CharacterAttackAnimationEvent>();
            swing.CallAttackAnimationEvent(attack.ToString());
            Engine.Frames(3);
            swing.CallStopAttackAnimationEvent(attack.ToString());
            Engine.Frame();
        }

        /// <summary> Clicks the control with this text in the next OnGUI pass. </summary>
        public static void Click(string text)
        {
            GUI.Click(text);
            Engine.Frame();
        }
    }
}
