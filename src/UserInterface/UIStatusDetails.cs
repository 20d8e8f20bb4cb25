/*
 * Shows tooltip text for player stats in the inventory status panel. UIStatusDetailsButton passes
 * a left click, or a right click while a joystick is the active controller, to the element group
 * found under its parent UIInventoryPopup. UIStatusCalculater reads the player's current stat
 * values and formats them as string arrays. UIStatusDetails places itself from a target point plus
 * offsets and then fills its text in one of two ways: Setup uses the general status description
 * and SetupByCategory uses the category description. Both take values from GetDescriptionValues,
 * and only Strength, Dexterity, Intelligence, Vitality and Armor get any.
 */
using System.Text;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIStatusDetailsButton : XButton
	{
		public UIStatusDetailsElementGroup Group;

		#region MonoBehaviour
		public override void AutoGetComponents()
		{
			// The group is found through the parent popup rather than this button's own parents,
			// so the button must sit under a UIInventoryPopup with a UIStatusDetailsElementGroup
			// somewhere below it. If there is no such popup, GetComponentInParent returns null and
			// this line throws.
			Group = GetComponentInParent<UIInventoryPopup>().GetComponentInChildren<UIStatusDetailsElementGroup>();
		}
		#endregion MonoBehaviour

		public override void OnPointerEnter()
		{
			base.OnPointerEnter();
			// None
		}
		public override void OnPointerExit()
		{
			base.OnPointerExit();
			// None
		}

		public override void OnPointerUpClickLeft()
		{
			base.OnPointerUpClickLeft();
			ClickEvent();
		}

		public override void OnPointerClickRight()
		{
			base.OnPointerClickRight();

			// A right click only counts as a press while a joystick is active, so with a mouse
			// only the left button toggles the group.
			if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
			{
				ClickEvent();
			}
		}

		public void ClickEvent()
		{
			Group.ClickButtonEvent();
		}
	}
	public class UIStatusCalculater
	{
		/// <summary>
		/// Each of these methods returns its strings in the order the values are read, and that
		/// order is the order they reach the description string builders.
		/// </summary>
		public string[] GetDescSTRValues()
		{
			float strValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.PhysicalAttackWithMeleeWeaponByMainAttribute);
			float armorValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.ArmorByMainAttribute);

			return new string[]
			{
				ValueStringEx.GetValueString(StatNames.PhysicalAttackWithMeleeWeaponByMainAttribute, strValue, true),
				ValueStringEx.GetValueString(StatNames.ArmorByMainAttribute, armorValue, true)
			};
		}

		public string[] GetDescDEXValues()
		{
			float dexValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.PhysicalAttackWithRangedWeaponByMainAttribute);
			float dodgeValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.DodgeChanceByMainAttribute);
			float critValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.CriticalChanceRateByMainAttribute);

			return new string[]
			{
				ValueStringEx.GetValueString(StatNames.PhysicalAttackWithRangedWeaponByMainAttribute, dexValue, true),
				ValueStringEx.GetValueString(StatNames.DodgeChanceByMainAttribute, dodgeValue, true),
				ValueStringEx.GetValueString(StatNames.CriticalChanceRateByMainAttribute, critValue, true)
			};
		}

		public string[] GetDescINTValues()
		{
			float intValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.MagicalAttackByMainAttribute);
			float resValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.AllResistanceRateByMainAttribute);

			return new string[]
			{
				ValueStringEx.GetValueString(StatNames.MagicalAttackByMainAttribute, intValue, true),
				ValueStringEx.GetValueString(StatNames.AllResistanceRateByMainAttribute, resValue, true)
			};
		}

		public string[] GetDescVITValues()
		{
			float vitValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.LifeByMainAttribute);

			return new string[]
			{
				ValueStringEx.GetValueString(StatNames.LifeByMainAttribute, vitValue, true)
			};
		}

		public string[] GetDescArmorValue()
		{
			// Index 0 holds the result of the call with no argument and index 1 the result of the
			// call with true. Both are rounded to two decimals, so 12.3456 becomes 12.35.
			float phyValue = Singleton<CharacterManager>.Instance.Player.Stat.CalculateDamageReductionFromArmor();
			float magValue = Singleton<CharacterManager>.Instance.Player.Stat.CalculateDamageReductionFromArmor(true);

			return new string[]
			{
				ValueStringEx.GetValueString(StatNames.DamageReduction, System.MathF.Round(phyValue, 2), true),
				ValueStringEx.GetValueString(StatNames.DamageReduction, System.MathF.Round(magValue, 2), true)
			};
		}
	}

	public class UIStatusDetails : UIDetails
	{
		public Vector3 WorldOffset;
		public Vector3 ScreenOffset;
		public TextMeshProUGUI DescText;

		/// <summary>
		/// The builder is reused for every refresh and cleared before each build, so text from an
		/// earlier stat never carries over.
		/// </summary>
		private readonly StringBuilder _stringBuilder = new StringBuilder();
		private UIStatusCalculater _calculater = new UIStatusCalculater();

		private Vector3 _targetPosition;
		private StatNames _statName;

		#region MonoBehaviour

		public override void AutoGetComponents()
		{
			DescText = GetComponentInChildren<TextMeshProUGUI>();
		}
		#endregion MonoBehaviour
		public void Setup(StatNames name, Vector3 target, Vector3 offset)
		{
			_statName = name;
			SetupPosition(target, offset);
			RefreshText();
		}

		public void SetupByCategory(StatNames name, Vector3 target, Vector3 offset)
		{
			_statName = name;
			SetupPosition(target, offset);
			SetDescriptionByCategory(name);
		}

		private void RefreshText()
		{
			SetDescriptionText();
		}

		private void SetupPosition(Vector3 target, Vector3 offset)
		{
			// The final anchored position is target + WorldOffset + ScreenOffset + offset. For
			// example, a target of (100, -40, 0), a WorldOffset of (0, 10, 0), a ScreenOffset of
			// (20, 0, 0) and an offset of (5, 5, 0) give (125, -25, 0).
			_targetPosition = target + WorldOffset;
			_targetPosition += ScreenOffset + offset;
			anchoredPosition3D = _targetPosition;
		}

		private void SetDescriptionText()
		{
			if (DescText != null)
			{
				_stringBuilder.Clear();

				// A null result means the stat has no extra values, so the description overload
				// without values is used instead.
				string[] descValues = GetDescriptionValues(_statName);

				if (descValues != null)
				{
					// AppendLine adds a trailing line break to the text that is shown.
					_stringBuilder.AppendLine(StringGetter.GetStatusDescString(_statName, descValues));

				}
				else
				{
					_stringBuilder.AppendLine(StringGetter.GetStatusDescString(_statName));
				}

				DescText.SetText(_stringBuilder.ToString(), true);
			}
		}

		private void SetDescriptionByCategory(StatNames statName)
		{
			if (DescText != null)
			{
				switch (statName)
				{
					case StatNames.Strength:
					case StatNames.Dexterity:
					case StatNames.Intelligence:
					case StatNames.Vitality:
					case StatNames.Armor:
						// This reads the stored _statName, which equals statName because
						// SetupByCategory sets it just before this call.
						string[] descValues = GetDescriptionValues(_statName);
						DescText.SetText(StringGetter.GetStatusDetailsCategoryDescString(statName, descValues), true);
						break;
					default:
						DescText.SetText(StringGetter.GetStatusDetailsCategoryDescString(statName), true);
						break;
				}
			}
		}

		/// <summary>
		/// Returns null for every stat outside the five main categories, and both callers treat
		/// null as having no values.
		/// </summary>
		private string[] GetDescriptionValues(StatNames statName)
		{
			switch (statName)
			{
				case StatNames.Strength:
					return _calculater.GetDescSTRValues();
				case StatNames.Dexterity:
					return _calculater.GetDescDEXValues();
				case StatNames.Intelligence:
					return _calculater.GetDescINTValues();
				case StatNames.Vitality:
					return _calculater.GetDescVITValues();
				case StatNames.Armor:
					return _calculater.GetDescArmorValue();
				default:
					return null;
			}
		}
	}
}
