/*
 * Shows a row of rune icons: Refresh hides every child Image, then, for a valid rune array, sets
 * and shows one icon per rune in order, so icons past the last rune stay hidden.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	/// <summary>
	///  UIBookOfRunesContentsIcons
	/// </summary>
	public class UIBookOfRunesContentsIcons : XBehaviour
	{
		public Image[] RuneIcons;

		public override void AutoGetComponents()
		{
			RuneIcons = this.GetComponentsInChildren<Image>();
		}

		public void Refresh(RuneNames[] runeNames)
		{
			this.Clear();
			if( DataValidator.IsValidArray(runeNames) ) {
				for( int i = 0; i < runeNames.Length; i++ ) {
					// Rune i always uses icon i, so the array must hold no more names than
					// RuneIcons has images.
					var iconName									= TSSpriteEx.GetBookContentsRuneSpriteName(runeNames[i]);
					RuneIcons[i].SetSprite(iconName);
					TSComponentEx.SetActive(RuneIcons[i], true);
				}
			}
		}

		private void Clear()
		{
			for( int i = 0; i < RuneIcons.Length; i++ ) {
				TSComponentEx.SetActive(RuneIcons[i], false);
			}
		}
	}
}
