/*
 * Shows the legendary option text for an item: the item's name is converted by its string to a
 * skill name, and that skill's description fills the text.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	/// <summary>
	/// UIBookOfRunesLegendaryOption
	/// </summary>
	public class UIBookOfRunesLegendaryOption : XBehaviour
	{
		public UILocalizedText DescriptionText;

		#region # Init & Finalize

		public override void AutoGetComponents()
		{
			this.DescriptionText						= GetComponentInChildren<UILocalizedText>();
		}

		#endregion

		//##==========================================================
		#region # Package

		public void Refresh(ItemNames itemName)
		{
			this.SetLegendaryOptionText(itemName);
		}

		#endregion

		//##==========================================================
		#region # Util

		private void SetLegendaryOptionText(ItemNames itemName)
		{
			// An item name with no matching skill gives None; that case, or invalid skill data,
			// leaves the previous text in place.
			SkillNames							skillNames				= itemName.ToString().ConvertTo<SkillNames>();
			if( skillNames == SkillNames.None ) {
				return;
			}
			var skillData										= JsonDataManager.FindSkillDataClone(skillNames);
			if( !skillData.IsValid() ) {
				return;
			}
			string							descString				= StringGetter.GetDescString(skillNames, 1);
			DescriptionText.SetText(descString);
		}
		#endregion
	}
}
