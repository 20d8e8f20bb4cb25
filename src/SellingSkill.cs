/*
 * A single skill for sale. Setup loads a copy of the skill's data: a valid skill gets its icon and
 * gold price, while an invalid one locks the slot. Buying goes through TryOperate, which needs the
 * base check, valid data and a passing TryUse on the price. A failed payment plays a currency
 * soliloquy and the price error animation. OnOperate then purchases the skill for the character,
 * removes the slot's save entry, saves, and locks the slot.
 */
using Sirenix.OdinInspector;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class SellingSkill : SellingItemObject
	{
		private SkillData _skillData;

		[ShowInInspector] public int Index { get; set; }
		[ShowInInspector] public SellingSkillGroup Group { get; set; }
		
		// ················································································································ //

		public override void AutoGetComponents()
		{
			UIDetailPoint = this.FindTransform("#Point/UIDetailPoint");
		}

		public void Setup(SellingSkillGroup skillGroup, SkillNames skillName)
		{
			if (Group == null)
			{
				Group = skillGroup;
			}

			// A slot locked earlier is reopened, with its operated flag reset, before it takes a
			// new skill.
			if (IsLocked)
			{
				IsOperated = false;
				Unlock();
			}

			_skillData = JsonDataManager.FindSkillDataClone(skillName);

			if (_skillData.IsValid())
			{
				// 생성 트리거 애니메이션 실행
				PlaySpawnTriggerAnimation();

				SetSkillIconRenderer(skillName);

				RefreshPrice();
			}
			else
			{
				Lock();
			}
		}

		private void SetSkillIconRenderer(SkillNames skillName)
		{
			if (Renderer != null)
			{
				Sprite skillIconSprite = ResourcesManager.LoadSprite(skillName.GetSpriteName());
				// A skill with no sprite of its own falls back to the active-skill icon.
				if (skillIconSprite == null)
				{
					skillIconSprite = ResourcesManager.LoadSprite(SkillUseTypes.Active.GetSpriteName());
				}

				Renderer.TrySetSprite(skillIconSprite);
			}
		}

		public override void Select()
		{
			base.Select();
			XStaticBehaiour<UIManager>.Instance.LockCast = true;
		}

		public override void Deselect()
		{
			base.Deselect();
			XStaticBehaiour<UIManager>.Instance.LockCast = false;
		}

		protected override void PickAndSetCandidates()
		{
		}

		protected override void UnregisterSaveData()
		{
			CharacterInfo.ItemCandidates.UnregisterSellingSkill(Index);
			GameApp.Instance.SaveGameData();
		}

		public override bool TryOperate(TSCharacter character = null)
		{
			if (base.TryOperate(character))
			{
				if (_skillData.IsValid())
				{
					if (ProfileInfo.Currency.TryUse(CurrencyName, Price))
					{
						return true;
					}

					XStaticBehaiour<UIManager>.Instance.SpawnSoliloquyForCurrency(CurrencyName);
					_priceUI?.PlayErrorAnimation();
				}
			}

			return false;
		}

		protected override void OnOperate()
		{
			base.OnOperate();

			CharacterInfo.Skill.Purchase(_skillData);

			CharacterInfo.ItemCandidates.UnregisterSellingSkill(Index);
			GameApp.Instance.SaveGameData();
			Lock();
		}

		protected override void SpawnDetails()
		{
			if (!_skillData.IsValid())
			{
				// Without valid data only an error is logged and no panel is opened.
				Log.Error($"판매하는 기술의 정보를 읽어오지 못했습니다. 기술의 상세 정보를 열 수 없습니다. {this.GetHierarchyPath()}");
			}
			else
			{
				_details = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnIngameDetails(UIDetailsNames.IngameSkill, UIDetailPoint);
				if (_details != null)
				{
					if (_details is UISkillDetails skillDetails)
					{
						skillDetails.Setup(_skillData.Name, true, 0, 1);
					}
				}
			}
		}

		public override void RefreshPrice()
		{
			// Setup calls this only after its data check passes.
			SetPrice(CurrencyNames.Gold, _skillData.Price);
			Log.Info(LogTags.Sell, $"기술({BeldeRen.StringGetter.GetString(_skillData.Name)}, {_skillData.Name})의 가격({Price.ToSelectString()})을 설정합니다.");
		}
	}
}
