using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// What a playing scene holds for the developer tools beside the game and the UI root
    /// (GameScene) and the fighters (CombatScene): the developer GUI as a scene object.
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

        /// <summary> Clicks the control with this text in the next OnGUI pass. </summary>
        public static void Click(string text)
        {
            GUI.Click(text);
            Engine.Frame();
        }
    }
}
