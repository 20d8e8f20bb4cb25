/*
 * A pooled row in the status panel that shows one player stat's name and computed value, plus a
 * tooltip while the pointer is over it. Setup stores the stat and the group and fills both texts.
 * While spawned from the pool, the row listens to the player's stat refresh event and rewrites its
 * value when its own stat or one of five shared stats changes. Entering the row shows the
 * mouse-over image, moves the group's scrollbar when a joystick is active, and spawns a
 * UIStatusDetails tooltip placed from the row's position. Leaving closes the tooltip, and Despawn
 * hands the object back through ResourcesManager.
 */
using Lean.Pool;
using Rewired;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public class UIStatusDetailsStatElement : TSUIPointerEvent, IPoolable
	{
		public UIStatusDetailsElementGroup ElementGroup;
		public StatNames Name;
		public string NameString;
		public Image Background;
		public Image MouseOverImage;
		public UILocalizedText NameText;
		public UILocalizedText ValueText;
		public bool Custom;

		private UIStatusDetails _details;

		public float ScrollbarValue;
		public bool TypeOfFirstElement;

		public override void AutoGetComponents()
		{
			Background = this.FindComponent<Image>("Background");
			MouseOverImage = this.FindComponent<Image>("Mouseover Image");
			NameText = this.FindComponent<UILocalizedText>("Name Text");
			ValueText = this.FindComponent<UILocalizedText>("Value Text");
		}

		public override void AutoSetting()
		{
			// Stat
			if (StatNames.None != Name)
			{
				// NameString holds Name as text, and OnValidate parses it back into Name, so the
				// two fields are kept in step from the text side.
				NameString = Name.ToString();
			}
		}

		private void OnValidate()
		{
			TSEnumEx.ConvertTo(ref Name, NameString, false);
		}

		public override void AutoNaming()
		{
		}

		#region IPoolable
		public void OnSpawn()
		{
			RegisterStatEvent();
		}

		public void OnDespawn()
		{
			UnregisterStatEvent();
		}
		#endregion IPoolable

		public void Despawn()
		{
			ResourcesManager.Despawn(gameObject);
		}

		#region MonoBehaviour
		protected override void Awake()
		{
			base.Awake();

			// The mouse-over image starts hidden and is shown only between pointer enter and exit.
			this.SetActive(MouseOverImage, false);
		}
		#endregion MonoBehaviour

		public override void OnPointerEnter()
		{
			base.OnPointerEnter();

			this.SetActive(MouseOverImage, true);

			if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick)
			{
				RefreshScrollRectPositionToSelectElement();
			}

			SpawnDetails();
		}

		private void RefreshScrollRectPositionToSelectElement()
		{
			// 300 is the first element's index, so reaching the top row resets the scroll value to
			// 1.
			if (SelectIndex == 300)
			{
				ElementGroup.Scroll.SetValue(1);
			}

			if (Singleton<TSInputManager>.Instance.PrimaryMovement.y > 0.8f)
			{
				float offsetY = 0;
				int index = GetChildIndex<TSUIPointerEvent>(transform.parent.gameObject, this);
				if (index > 0)
				{
					// The distance to the previous row is measured by absolute y. For example,
					// this row at -180 and the previous row at -120 give 60.
					offsetY = Mathf.Abs(anchoredPosition3D.y) - Mathf.Abs(ElementGroup.DetailsElements[index - 1].anchoredPosition3D.y);
				}

				ElementGroup.Scroll.MoveScrollbarUp(ElementGroup.Scroll.ScrollMaxTopPoint, offsetY, anchoredPosition3D.y);
			}
			else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y < -0.8f)
			{
				float offsetY = 0;
				int index = GetChildIndex<TSUIPointerEvent>(transform.parent.gameObject, this);
				if (index < ElementGroup.DetailsElements.Length - 1)
				{
					offsetY = Mathf.Abs(ElementGroup.DetailsElements[index + 1].anchoredPosition3D.y) - Mathf.Abs(anchoredPosition3D.y);
				}

				// Unlike the category row, this one passes the downward offset through Mathf.Abs,
				// so the value given to MoveScrollbarDown is never negative.
				ElementGroup.Scroll.MoveScrollbarDown(Mathf.Abs(offsetY), anchoredPosition3D.y);

			}
		}

		public override void OnPointerExit()
		{
			base.OnPointerExit();

			DespawnDetails();
			this.SetActive(MouseOverImage, false);
		}

		public void RegisterStatEvent()
		{
			Singleton<CharacterManager>.Instance.Player.Stat.RegisterRefreshEvent(OnRefreshStat);
		}

		public void UnregisterStatEvent()
		{
			Singleton<CharacterManager>.Instance.Player.Stat.UnregisterRefreshEvent(OnRefreshStat);
		}

		private void OnRefreshStat(StatNames statName, float addStatValue)
		{
			// These five stats feed the combined values in GetStatValueString, so a change to any
			// of them refreshes every row no matter which stat the row shows.
			switch (statName)
			{
				case StatNames.AllMagicDamageRate:
				case StatNames.DamageOfSkill:
				case StatNames.AllResistanceRate:
				case StatNames.CooldownTimeReductionRate:
				case StatNames.ResourceRegenerationMultiplier:
					// 업데이트 대상 스탯 이름
					SetValueText();
					break;

				default:
					if (Name == statName)
					{
						SetValueText();
					}
					break;
			}
		}

		public void Setup(StatNames statName, UIStatusDetailsElementGroup group)
		{
			Name = statName;
			ElementGroup = group;

			SetNameText();
			SetValueText();
		}

		private void SetNameText()
		{
			if (NameText != null)
			{
				string valueString = StringGetter.GetStatusDetailsString(Name);
				NameText.SetText(valueString);
			}
		}

		private void SetValueText()
		{
			if (ValueText != null)
			{
				string valueString = GetStatValueString();
				ValueText.SetText(valueString);
			}
		}

		private string GetStatValueString()
		{
			float statValue = 0;
			bool max = false;

			switch (Name)
			{
				case StatNames.Strength:
				case StatNames.Dexterity:
				case StatNames.Intelligence:
				case StatNames.Vitality:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindMainAttribute(Name);
					break;

				case StatNames.PhysicalAttack:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.CalculateTotalPhysicalAttack();
					break;

				case StatNames.MagicAttack:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.CalculateTotalMagicAttack();
					break;

				case StatNames.FireDamageRate:
				case StatNames.ColdDamageRate:
				case StatNames.PoisonDamageRate:
				case StatNames.LightningDamageRate:
				case StatNames.DarknessDamageRate:
				case StatNames.HolyDamageRate:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(Name);
					// AllMagicDamageRate minus 1 is added to each element rate. For example, a
					// fire rate of 1.2 and an all-magic rate of 1.1 give 1.3.
					statValue += Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.AllMagicDamageRate) - 1;
					break;

				case StatNames.DamageOfBasicSkill:
				case StatNames.DamageOfCoreSkill:
				case StatNames.DamageOfSecondarySkill:
				case StatNames.DamageOfPowerSkill:
				case StatNames.DamageOfUltimateSkill:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(Name);
					// The general skill damage value is added directly to each skill tier's
					// damage.
					statValue += Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.DamageOfSkill);
					break;

				// 스킬 쿨다운 감소율
				case StatNames.PowerSkillCooldownTimeReductionRate:
				case StatNames.UltimateSkillCooldownTimeReductionRate:
				case StatNames.DashCooldownTimeReductionRate:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(Name);
					// The shared cooldown reduction is added to the power, ultimate and dash
					// reductions.
					statValue += Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.CooldownTimeReductionRate);
					break;

				case StatNames.Armor:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.CalculateTotalArmor();
					break;

				case StatNames.FireResistanceRate:
				case StatNames.ColdResistanceRate:
				case StatNames.PoisonResistanceRate:
				case StatNames.LightningResistanceRate:
				case StatNames.DarknessResistanceRate:
					// 원소 저항 퍼센트
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(Name);
					// Unlike the other cases, the shared resistance is read with
					// FindCalculateValue rather than FindValue.
					statValue += Singleton<CharacterManager>.Instance.Player.Stat.FindCalculateValue(StatNames.AllResistanceRate);
					break;

				case StatNames.ResourceRecoveryOnHit:
				case StatNames.ResourceRecoveryOnHitRate:
					// 적중 시 회복
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.ResourceRecoveryOnHit);
					statValue *= Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.ResourceRecoveryOnHitRate);
					break;

				case StatNames.ResourceRegeneration:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(Name);
					statValue *= Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.ResourceRegenerationMultiplier);
					break;

				case StatNames.DamageReduction:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(Name);
					GameDefineAsset gameDefine = ScriptableDataManager.GetGameDefine();
					// The value is clamped to the game's maximum damage reduction, and max makes
					// the text BlueViolet to mark that the cap is reached.
					if (statValue > gameDefine.MAX_DAMAGE_REDUCTION_RATE)
					{
						statValue = gameDefine.MAX_DAMAGE_REDUCTION_RATE;
						max = true;
					}
					break;

				// None keeps statValue at 0.
				case StatNames.None:
					break;

				default:
					statValue = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(Name);
					break;
			}

			float value;
			StatData statData = JsonDataManager.FindStatDataClone(Name);
			if (statData.IsValid())
			{
				// When stat data exists, its DefaultValue is subtracted first, so the row shows
				// the amount above the default. For example, 1.3 with a default of 1 becomes 0.3
				// before decimals are removed.
				value = Singleton<CharacterManager>.Instance.Player.Stat.RemoveDecimalValue(Name, statValue - statData.DefaultValue);
			}
			else
			{
				value = Singleton<CharacterManager>.Instance.Player.Stat.RemoveDecimalValue(Name, statValue);
			}

			if (max)
			{
				return ValueStringEx.GetValueString(Name, Mathf.Abs(value), false).ToColorString(TSColors.BlueViolet);
			}

			// Mathf.Abs means a value below zero is shown without its sign.
			return ValueStringEx.GetValueString(Name, Mathf.Abs(value));
		}

		#region Details
		private void SpawnDetails()
		{
			// DespawnDetails always leaves _details null, so the check below always passes and a
			// new tooltip is spawned on every enter.
			DespawnDetails();

			if (_details == null)
			{
				UIDetails details = UIManager.Instance.DetailsManager.SpawnDetails(UIDetailsNames.Status);
				if (details != null)
				{
					_details = details as UIStatusDetails;

					// The tooltip position is the row's anchored position plus the scroll
					// content's anchored position. For example, a row at y -200 with content at y
					// 150 gives -50, and UIStatusDetails then adds its own offsets.
					Vector3 position = rectTransform.anchoredPosition3D + ElementGroup.Scroll.Content.anchoredPosition3D;
					_details.SetupByCategory(Name, position, ElementGroup.DetailsOffset);
				}
			}
		}

		private void DespawnDetails()
		{
			if (_details != null)
			{
				// _details is cleared after closing, so a second exit does nothing.
				_details.CloseWithFailure();
				_details = null;
			}
		}
		#endregion Details
	}
}
