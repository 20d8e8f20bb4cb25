/*
 * Relic stall that fills its slots, restores them from the character's save, and restocks them for
 * a price through its NPC. Initialize unlocks the wagon animation and, after
 * DelayTimeForInitialize, spawns one SellingRelic per point. It then waits until no scene change
 * is running before loading saved relics or picking new ones. Rerolls arrive as global events
 * carrying the price, pass DetermineReroll, are capped at MAX_REROLL_COUNT per camp, and charge
 * the NPC's reroll currency. Moving to a stage clears the saved relics and the reroll count.
 */
using System;
using System.Threading.Tasks;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class SellingRelicGroup : SellingItemGroup
	{
		public Animator WagonAnimator;
		public float DelayTimeForInitialize;

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();

			GlobalEvent<int>.Register(GlobalEventType.NPC_INTERACTION_RELIC_REROLL, OnInteractReroll);
			GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();

			GlobalEvent<int>.Unregister(GlobalEventType.NPC_INTERACTION_RELIC_REROLL, OnInteractReroll);
			GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		private void OnInteractReroll(int price)
		{
			if (DetermineReroll())
			{
				Reroll(price);
			}
		}

		private void OnMoveToStage()
		{
			CharacterInfo.ItemCandidates.ClearSellingRelics();
			CharacterInfo.ItemCandidates.ResetRerollCountOfSellingRelics();
		}

		public override void Initialize()
		{
			if (TryInitialize())
			{
				// The wagon's IsLocked flag is cleared only when an animator is assigned.
				if (!(WagonAnimator is null))
				{
					TSAnimatorEx.UpdateAnimatorBoolIfExists(WagonAnimator, "IsLocked", false, true);
				}

				// Slots are spawned inside the delayed callback, so _sellingRelics stays null
				// until the delay has passed, while base.Initialize below marks the group ready at
				// once.
				CoroutineNextTimer(DelayTimeForInitialize, () =>
				{
					SpawnSellingRelics();
					InitializeRelicsAsync();
				});

				base.Initialize();
			}
		}

		private void SpawnSellingRelics()
		{
			_sellingRelics = new SellingRelic[Points.Length];
			for (int i = 0; i < Points.Length; ++i)
			{
				_sellingRelics[i] = ResourcesManager.SpawnPrefab<SellingRelic>("SellingRelic", Points[i]);
				_sellingRelics[i].transform.localPosition = Vector3.zero;
				_sellingRelics[i].Index = i;
			}
		}

		private async void InitializeRelicsAsync()
		{
			// InitializeRelic runs only once XScene.IsChangeScene reads false; the polling loop
			// runs inside Task.Run rather than on the calling thread.
			await Task.Run(() =>
			{
				while (XScene.IsChangeScene)
				{
				}
			});

			InitializeRelic();
		}

		public void InitializeRelic()
		{
			if (CharacterInfo == null)
			{
				return;
			}

			// 등록된 판매하는 유물 목록이 있다면, 불러오기
			if (CharacterInfo.ItemCandidates.ContainsSellingRelics())
			{
				LoadSavedRelicCandidates();
			}
			else
			{
				// 상점이 비었다면, 새롭게 유물 후보들을 채우기
				PickAndSetRelicCandidates();
			}

			SetupPreviousCandidateNames();
		}

		private void LoadSavedRelicCandidates()
		{
			if (CharacterInfo == null)
			{
				return;
			}

			for (int i = 0; i < _sellingRelics.Length; ++i)
			{
				RelicNames relicName = CharacterInfo.ItemCandidates.FindSellingRelic(i);
				if (relicName != RelicNames.None)
				{
					Log.Info(LogTags.Relic, $"미리 등록된 ({i})번째 판매 유물 후보({relicName.ToLogString()})를 불러옵니다.");
					_sellingRelics[i].Setup(this, relicName);
				}
				else
				{
					_sellingRelics[i].Lock();
				}
			}
		}

		private void PickAndSetRelicCandidates()
		{
			int treasureClass = GetTreasureClass();

			// Asks for as many picks as there are slots, so picks skipped below can leave later
			// slots with nothing.
			RelicNames[] pickedRelics = VItemGenerator.PickRelicItems(DropSpawnerNames.RelicShop, treasureClass, _sellingRelics.Length);

			int pickCount = 0;
			for (int i = 0; i < _sellingRelics.Length; ++i)
			{
				// Once the picks are used up, each remaining slot is locked and saved as None; for
				// example, 3 slots with picks [A, None, B] fill slot 0 with A and slot 1 with B,
				// and lock slot 2.
				if (pickedRelics.Length <= pickCount)
				{
					// 등록 유뮬 없을 때,
					_sellingRelics[i].Lock();
					CharacterInfo.ItemCandidates.RegisterSellingRelic(i, RelicNames.None); // - 판매 아이템 삭제
					continue;
				}

				// None, or a relic already saved in another slot, is skipped, and the next pick is
				// tried for the same slot.
				if (pickedRelics[pickCount] == RelicNames.None || CharacterInfo.ItemCandidates.ContainsSellingRelic(pickedRelics[pickCount]))
				{
					pickCount++;
					--i;
					continue;
				}

				_sellingRelics[i].Setup(this, pickedRelics[pickCount]);
				pickCount++;

				// Every slot is saved, so the save always mirrors the display.
				CharacterInfo.ItemCandidates.RegisterSellingRelic(i, _sellingRelics[i].RelicName); // - 판매 아이템 등록
			}
		}

		private int GetTreasureClass()
		{
			VProfile profile = ProfileInfo;
			if (profile != null)
			{
				AreaAsset area = ScriptableDataManager.FindArea(profile.Stage.CurrentAreaName);
				if (area != null)
				{
					// The current area's treasure class is passed to the picker; with no profile
					// or an unknown area it falls back to DEFAULT_TREASURE_CLASS (1).
					return area.Data.TreasureClass;
				}
			}

			return DEFAULT_TREASURE_CLASS;
		}

		protected override void Reroll(int rerollPrice)
		{
			// When the camp's reroll count check passes, the NPC's warning line is shown instead
			// and nothing is charged.
			if (CharacterInfo.ItemCandidates.CheckMaxRelicRerollCountInCamp(MAX_REROLL_COUNT))
			{
				SpawnWarningDialoguePopup();
				return;
			}

			// A reroll goes ahead only while no other reroll is cooling down and TryUse passes for
			// the NPC's reroll currency and price.
			if (IsRerollingInProgress && ProfileInfo.Currency.TryUse(RerollNPC.Data.RerollCurrency, rerollPrice))
			{
				ProfileInfo.Currency.Use(RerollNPC.Data.RerollCurrency, rerollPrice);

				// Locked slots are cleared from the previous names before the new pick, so bought
				// or empty slots are not passed to RegisterCandidates.
				ApplyLockPreviousCandidateNames();

				// 유물을 장착하는 캐릭터 상점의 유물을 재입고합니다.
				PickAndSetRelicCandidates();
				// Runs after the pick, so the names registered are the ones shown before this
				// reroll; SetupPreviousCandidateNames then records the new display.
				RegisterPreviousCandidateNames();
				SetupPreviousCandidateNames();
				// Not awaited: the flag drops to false now and returns to true about 300 ms later
				// (0.3 s × 1000).
				ProcessWaitReroll();

				CharacterInfo.ItemCandidates.AddRelicRerollCountInCamp();

				GlobalEvent<NPCNames>.Send(GlobalEventType.ITEM_BUY_REROLL, RerollNPC.NPCName);
			}
		}

		private async void ProcessWaitReroll()
		{
            IsRerollingInProgress = false;
            await Task.Delay((int)(REROLL_DURATION * 1000));
            IsRerollingInProgress = true;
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

		// ........................................................................................

		private RelicNames[] _previousCandidateNames = new RelicNames[SELLING_ITEM_COUNT];

		private SellingRelic[] _sellingRelics;

		private const int SELLING_ITEM_COUNT = 3;

		private void ApplyLockPreviousCandidateNames()
		{
			for (int i = 0; i < _sellingRelics.Length; ++i)
			{
				if (_sellingRelics[i].IsLocked)
				{
					_previousCandidateNames[i] = RelicNames.None;
				}
			}
		}

		public void RegisterPreviousCandidateNames()
		{
			if (_previousCandidateNames != null)
			{
				if (_previousCandidateNames.IsValidArray())
				{
					Singleton<RelicCollectionManager>.Instance.RegisterCandidates(_previousCandidateNames);
				}
			}
		}

		private void SetupPreviousCandidateNames()
		{
			for (int i = 0; i < _sellingRelics.Length; ++i)
			{
				if (_sellingRelics[i].IsLocked)
				{
					_previousCandidateNames[i] = RelicNames.None;
				}
				else
				{
					_previousCandidateNames[i] = _sellingRelics[i].RelicName;
				}
			}
		}
	}
}
