/*
 * Skill stall that fills its slots from the character's active skills, restores them from the
 * save, and restocks them for a price through its NPC. Awake gathers the dead bodies beneath it,
 * finds the NPC in the stage when none is set, and passes it to the child skills present then.
 * Initialize spawns one SellingSkill per point, waits for any scene change to end before loading
 * or picking, and initializes the dead bodies. Rerolls come as global events with a price, pass
 * DetermineReroll, stop at MAX_REROLL_COUNT, and save after each success. Moving to a stage clears
 * the saved skills and the reroll count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class SellingSkillGroup : SellingItemGroup
	{
		public SkillDeadBody[] DeadBodies;

		private SellingSkill[] _sellingSkills;

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();

			GlobalEvent<int>.Register(GlobalEventType.NPC_INTERACTION_SKILL_REROLL, OnInteractionReroll);
			GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();

			GlobalEvent<int>.Unregister(GlobalEventType.NPC_INTERACTION_SKILL_REROLL, OnInteractionReroll);
			GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		private void OnInteractionReroll(int price)
		{
			if (DetermineReroll())
			{
				Reroll(price);
			}
		}

		private void OnMoveToStage()
		{
			// Skipped when no character is selected.
			if (CharacterInfo != null)
			{
				CharacterInfo.ItemCandidates.ClearSellingSkills();
				CharacterInfo.ItemCandidates.ResetRerollCountOfSellingSkill();
			}
		}

		private void Awake()
		{
			DeadBodies = GetComponentsInChildren<SkillDeadBody>();

			// A stall that does not stand under its NPC finds him in the stage by his row's type.
			if (RerollNPC == null)
			{
				RerollNPC = FindRerollNPCInStage();
			}

			_sellingSkills = GetComponentsInChildren<SellingSkill>();
			for (int i = 0; i < _sellingSkills.Length; ++i)
			{
				_sellingSkills[i].RerollNPC = RerollNPC;
			}
		}

		public override void Initialize()
		{
			if (TryInitialize())
			{
				SpawnSellingSkills();
				// Not awaited: InitializeDeadBodies and base.Initialize run before the skills are
				// loaded or picked.
				InitializeSkills();
				InitializeDeadBodies();

				base.Initialize();
			}
		}

		private void SpawnSellingSkills()
		{
			_sellingSkills = new SellingSkill[Points.Length];
			for (int i = 0; i < Points.Length; ++i)
			{
				_sellingSkills[i] = ResourcesManager.SpawnPrefab<SellingSkill>("SellingSkill", Points[i]);
				_sellingSkills[i].transform.localPosition = Vector3.zero;
				_sellingSkills[i].Index = i;
			}
		}

		private async void InitializeSkills()
		{
			await Task.Run(() =>
			{
				while (XScene.IsChangeScene)
				{
				}
			});

			InitializeSkill();
		}

		public void InitializeSkill()
		{
			if (CharacterInfo == null)
			{
				return;
			}

			if (CharacterInfo.ItemCandidates.ContainsSellingSkill())
            {
				LoadSkillCandidates();
			}
			else
            {
				PickAndSetSkillCandidates();
				// A fresh pick is saved at once, while loaded candidates already come from the
				// save.
				GameApp.Instance.SaveGameData();
			}
		}

		private void InitializeDeadBodies()
		{
			if (DeadBodies != null)
			{
				for (int i = 0; i < DeadBodies.Length; i++)
				{
					DeadBodies[i].Initialize();
				}
			}
		}

		private void LoadSkillCandidates()
		{
			for (int i = 0; i < _sellingSkills.Length; i++)
			{
				SkillNames skillName = CharacterInfo.ItemCandidates.FindSellingSkill(i);
				if (skillName != SkillNames.None)
				{
					Log.Info(LogTags.Skill, $"미리 등록된 ({i})번째 판매 기술 후보({skillName.ToLogString()})를 불러옵니다.");
					_sellingSkills[i].Setup(this, skillName);
				}
				else
                {
					_sellingSkills[i].Lock();
				}
			}
		}

		private void PickAndSetSkillCandidates()
        {
			List<SkillData> skillDatas = JsonDataManager.GetSkillDatas(CharacterInfo.Name);

			Deck<SkillNames> deck = new Deck<SkillNames>();

			for (int i = 0; i < skillDatas.Count; i++)
			{
				// Only active skills with a non-empty Index and a non-zero PricePoint go into the
				// deck.
				if (skillDatas[i].Use == SkillUseTypes.Active
					&& !string.IsNullOrEmpty(skillDatas[i].Index)
					&& skillDatas[i].PricePoint != 0)
				{
					deck.Add(skillDatas[i].Name);
				}
			}

			// Shuffling is skipped for zero or one card, where the order can't change.
			if (deck.Count > 1)
			{
				deck.Shuffle();
			}

			for (int i = 0; i < _sellingSkills.Length; i++)
			{
				// Each slot draws one card; once the deck's Count is 0 the slot gets None, is
				// locked, and is still saved as None.
				SkillNames skillName = deck.Count != 0 ? deck.Pick() : SkillNames.None;

				if (skillName != SkillNames.None)
				{
					_sellingSkills[i].Setup(this, skillName);
				}
				else
                {
					_sellingSkills[i].Lock();
                }

				// Every slot is written, so a reroll overwrites all saved entries, locked ones
				// included.
				CharacterInfo.ItemCandidates.RegisterSellingSkill(i, skillName);
			}
		}

		protected override void Reroll(int rerollPrice)
		{
			// At the cap the NPC's warning line is shown and nothing is charged.
			if (CharacterInfo.ItemCandidates.CheckMaxRerollCountOfSellingSkill(MAX_REROLL_COUNT))
            {
				SpawnWarningDialoguePopup();
				return;
			}

			if (IsRerollingInProgress)
			{
				if (ProfileInfo.Currency.TryUse(RerollNPC.Data.RerollCurrency, rerollPrice))
				{
					// Runs only after TryUse passes for the NPC's reroll currency and price.
					ProfileInfo.Currency.Use(RerollNPC.Data.RerollCurrency, rerollPrice);

					PickAndSetSkillCandidates();

					// Not awaited: rerolls are blocked for REROLL_DURATION, 0.3 s or 300 ms, from
					// here.
					ProcessWaitReroll();

					CharacterInfo.ItemCandidates.AddRerollCountOfSellingSkill();
					GameApp.Instance.SaveGameData();

					GlobalEvent<NPCNames>.Send(GlobalEventType.ITEM_BUY_REROLL, RerollNPC.NPCName);
				}
			}
		}

		private async void ProcessWaitReroll()
        {
            IsRerollingInProgress = false;
            await Task.Delay((int)(REROLL_DURATION * 1000));
            IsRerollingInProgress = true;
		}

		private NPC FindRerollNPCInStage()
		{
			// The NPC is matched by the name listed for the RerollSkill use type and must also
			// have valid NPC data.
			NPCNames useTypeNPCName = JsonDataManager.FindNPCNameByUseType(InteractionObjectUseTypes.RerollSkill);

            var stageSystem = this.FindFirstParentComponent<StageSystem>();
			// Searches every NPC under the nearest parent StageSystem and returns null when none
			// matches.
			NPC[] npcComponents = stageSystem.GetComponentsInChildren<NPC>();
			if (DataValidator.IsValid(npcComponents))
			{
				for (int i = 0; i < npcComponents.Length; i++)
				{
					if (npcComponents[i].NPCName == useTypeNPCName &&
						JsonDataManager.FindNPCDataClone(npcComponents[i].NPCName).IsValid())
					{
						return npcComponents[i];
					}
				}
			}

			return default;
		}

		private void SpawnWarningDialoguePopup()
		{
			// 출력할 말풍선 초기화
			DialogueStringData[] dialogueDataArray = JsonDataManager.GetDialogStringData(RerollNPC.NPCName, DialogueTypes.Warning);
			if (DataValidator.IsValidArray(dialogueDataArray))
			{
				// UI 띄우기
				var dialoguePopup = XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnDialoguePopup<UIDialoguePopup>(UIPopupNames.Dialogue, null);
				if (dialoguePopup != null)
				{
					dialoguePopup.Setup(RerollNPC, dialogueDataArray);
					dialoguePopup.rectTransform.anchoredPosition = Vector2.zero;
				}
			}
		}
	}
}
