/*
 * One layout of required runes for a runeword, shown by the crafting panel when the rune count
 * fits it. Setup makes the group visible, marks it active and sets each rune by whether the
 * selected profile owns it. FillLine then fills the owned runes.
 */
using System;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	/// <summary>
	///  UIBookOfRunesRequiredRuneGroup
	/// </summary>
	public class UIBookOfRunesRequiredRuneGroup : XBehaviour
	{
		public int Index;
		public bool Activate { get; set; }
		public UIBookOfRunesRequiredRune[] RequiredRunes;
		public CanvasGroup             CanvasGroup;

		public VProfile ProfileInfo => GameApp.GetSelectedProfile();
		public VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

		#region # Init & Finalize

		public override void AutoGetComponents()
		{
			this.RequiredRunes = this.GetComponentsInChildren<UIBookOfRunesRequiredRune>();
			this.CanvasGroup = this.GetComponent<CanvasGroup>();
		}
		#endregion

		#region # Package

		public void Setup(ItemNames itemName)
		{
			if( RequiredRunes.IsValid() ) {
				this.CanvasGroup.alpha = 1;
				this.Activate = true;
				var runewordData = JsonDataManager.FindRunewordData(itemName);
				if( runewordData.IsValid() ) {
					// Combination rune i goes to RequiredRunes[i], so the group needs at least as
					// many rune children as the runeword has runes. With no selected character, no
					// rune is set up.
					for( int i = 0; i < runewordData.CombinationRunes.Length; i++ ) {
						if( CharacterInfo != null ) {
							if( ProfileInfo.Rune.Contains(runewordData.CombinationRunes[i]) ) {
								this.RequiredRunes[i].Setup(runewordData.CombinationRunes[i], UIStateTypes.Activate);
							} else {
								this.RequiredRunes[i].Setup(runewordData.CombinationRunes[i], UIStateTypes.Deactivate);
							}
						}
					}
				}
			}
		}

		public void FillLine()
		{
			if( RequiredRunes.IsValid() ) {
				for( int i = 0; i < RequiredRunes.Length; i++ ) {
					if( RequiredRunes[i].Type == UIStateTypes.Activate ) {
						RequiredRunes[i].FillLine();
					}
				}
			}
		}
		#endregion
	}
}
