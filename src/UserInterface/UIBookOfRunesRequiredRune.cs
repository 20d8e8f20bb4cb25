/*
 * One required rune in a runeword's recipe, pooled and despawned through ResourcesManager. Setup
 * shows the rune icon and its data index. In the Activate state it adds an animated highlight; in
 * any other state it uses a deactivated material and no highlight. The group later calls FillLine
 * to show the fill image.
 */
using DG.Tweening;
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	/// <summary> UI 룬 투명도 </summary>
	public class UIBookOfRunesRequiredRune : TSUIAnimationImage, IPoolable
	{
		public Image ActivateIcon;
		public Image FillImage;
		public Image RuneIcon;
		public TextMeshProUGUI IndexText;
		public UIStateTypes Type { get; set; }

		#region # Init & Finalize

		public override void AutoGetComponents()
		{
			this.ActivateIcon = TSComponentEx.FindComponent<Image>(this, "Activate Icon");
			this.FillImage = TSComponentEx.FindComponent<Image>(this, "Fill Image");
			this.RuneIcon = TSComponentEx.FindComponent<Image>(this, "Rune Icon");
			this.IndexText = TSComponentEx.FindComponent<TextMeshProUGUI>(this, "Index Text");
		}
		#endregion

		//##============================================================
		#region LeanPool

		public void Despawn()
		{
			ResourcesManager.Despawn(this.gameObject);
		}

		/// <summary>
		/// The fill image is always hidden first, so a reused instance starts unfilled until
		/// FillLine runs.
		/// </summary>
		public void Setup(RuneNames runeName, UIStateTypes stateType)
        {
            this.Type = stateType;
            this.FillImage.SetActive(false);
            SetRuneIcon(runeName, stateType);
            SetIndexText(runeName);
            if (stateType == UIStateTypes.Activate)
            {
                this.AnimationImage.SetAlpha(1f);
                PlayAnimationLoop(Sprites);
                this.ActivateIcon.SetActive(true);
            }
            else
            {
                this.ActivateIcon.SetActive(false);
                this.AnimationImage.SetAlpha(0);
            }
        }

        private void SetRuneIcon(RuneNames runeName, UIStateTypes stateType)
        {
            this.RuneIcon.SetSprite(TSSpriteEx.GetSpriteName(runeName));
            if (stateType == UIStateTypes.Activate)
            {
                // A null material returns the Image to its default rendering; any other state gets
                // the shared deactivate material.
                this.RuneIcon.material = null;
            }
            else
            {
                this.RuneIcon.material = MaterialEx.GetDeactivateMaterial();
            }
        }

        private void SetIndexText(RuneNames runeName)
        {
            var runeData = JsonDataManager.FindRuneDataClone(runeName);
            if (runeData.IsValid())
            {
                // The rune data index is shown with a trailing dot, so index 7 reads "7."; invalid
                // rune data leaves the old text.
                this.IndexText.SetText(string.Format("{0}.", runeData.Index.ToString()), true);
            }
        }

        public void FillLine()
        {
            // Activate shows the fill and Deactivate hides it; any other state value leaves the
            // fill image as it was.
            if (this.Type == UIStateTypes.Activate)
            {
                this.FillImage.SetActive(true);
            }
            else if (this.Type == UIStateTypes.Deactivate)
            {
                this.FillImage.SetActive(false);
            }
        }

        public void OnDespawn()
        {
        }

        public void OnSpawn()
        {
        }
        #endregion
    }
}
