using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// The options panel (UIPopupNames.GameOption) that the title opens, and the base of the
    /// pause menu, which shows it as its "#Option" group. BackButton is left to the popup that
    /// shows the panel inside another menu; on its own the panel closes with cancel like any popup.
    /// </summary>
    public class UIGameOptionPopup : UIPopup
    {
        /// <summary>
        /// Gamepad focus of the option buttons starts here (their indexer's DefaultIndex).
        /// </summary>
        private const int OPTION_DEFAULT_SELECT_INDEX = 11000;

        public TSUIPointerEventButton BackButton;
        public TSUIPointerEventIndexer[] Indexers;

        /// <summary>
        /// Numbers the option buttons again and moves gamepad focus to the first one. The pause
        /// menu moves it to its own buttons after this, while its option group is hidden.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            if (Indexers != null)
            {
                for (int i = 0; i < Indexers.Length; i++)
                {
                    Indexers[i].SetupIndex();
                }
            }

            UIManager.Instance.PopupManager.SelectController.RefreshOpen(OPTION_DEFAULT_SELECT_INDEX, PointerEvents);
        }

        /// <summary>
        /// The changed settings are written to disk when the panel closes.
        /// </summary>
        public override void OnClose(bool result)
        {
            base.OnClose(result);

            PlayerPrefs.Save();
        }
    }
}
